/*
 * Appends lines stamped with the local time to DwlConvert.log, in a pribero\DwlConvert folder
 * under AppData. The constructor creates that folder if it is missing, and Write reopens the file
 * on each call.
 */
using System;
using System.IO;


namespace DwlConverter
{
    class Logger
    {
        public string FilePath { get; private set; }
        
        public Logger()
        {
            string folder = Path.Combine(Environment.GetEnvironmentVariable("AppData"), "pribero");
            folder = Path.Combine(folder, "DwlConvert");           
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            FilePath = Path.Combine(folder, "DwlConvert.log");
        }

        public void Write(string message)
        {
            string logText = $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")} {message}{Environment.NewLine}";
            // AppendAllText creates the file when it does not exist yet.
            File.AppendAllText(FilePath, logText); 
        }
    }
}
