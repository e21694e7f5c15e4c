// A stand-in for Converter\lilliput.exe, the controller maker's file converter, which BaseAdapter
// runs with "-t:type -s:source -d:destination -l:1" (and "-v:vv2" for .dev files).
// Rule: the destination gets the little-endian form of the source: byte 1 set to 2 and each
// following 16-bit word byte-swapped, exit 1 (SuccessfulConversion); a source whose byte 1 already
// is 2 is copied as it is, exit 100 (FileAlreadyLittleEndian). Failures exit with the negative
// DiagnosticCode (on Linux its low 8 bits): -9 no -s/-d, -8 -v file missing, -11 source unreadable,
// -103 source shorter than 2 bytes, -104 destination not written.
using System;
using System.IO;

static class Program
{
    static int Main(string[] args)
    {
        string source = null, destination = null, vv2 = null;
        foreach (var arg in args)
        {
            if (arg.StartsWith("-s:")) source = arg.Substring(3);
            else if (arg.StartsWith("-d:")) destination = arg.Substring(3);
            else if (arg.StartsWith("-v:")) vv2 = arg.Substring(3);
        }
        if (source == null || destination == null) return -9;
        if (vv2 != null && !File.Exists(vv2)) return -8;
        byte[] data;
        try { data = File.ReadAllBytes(source); }
        catch (Exception) { return -11; }
        if (data.Length < 2) return -103;
        int result = 100;
        if (data[1] != 2)
        {
            result = 1;
            data[1] = 2;
            for (int i = 2; i + 1 < data.Length; i += 2)
            {
                var b = data[i];
                data[i] = data[i + 1];
                data[i + 1] = b;
            }
        }
        try { File.WriteAllBytes(destination, data); }
        catch (Exception) { return -104; }
        return result;
    }
}
