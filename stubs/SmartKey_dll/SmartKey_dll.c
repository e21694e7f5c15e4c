/*
 * A stand-in for SmartKey_dll.dll, the controller maker's native verify library (built to
 * libSmartKey_dll.so, which [DllImport("SmartKey_dll.dll")] finds beside the calling assembly).
 * Rule: KEY_Verify_file(path, file_type, pco_type, core_type) reads the path as the UTF-16 text
 * the wrapper passes (a BSTR), with '\' read as '/', and returns 0 when the file's first two
 * bytes are file_type and core_type, else a nonzero code (1: file unreadable, 2: header differs).
 * pco_type is not checked. DLL_GetResult gives the last verification's result code with
 * progress 100.
 */
#include <stdio.h>

static unsigned short last_result;

unsigned short KEY_Verify_file(const unsigned short *file_path, unsigned short file_type,
                               unsigned short pco_type, unsigned char core_type)
{
    char path[4096];
    size_t n = 0;
    unsigned char head[2];
    FILE *f;
    (void)pco_type;
    /* UTF-16 to UTF-8, '\' as '/' */
    for (; *file_path && n < sizeof path - 5; file_path++) {
        unsigned int c = *file_path;
        if (c >= 0xD800 && c < 0xDC00 && file_path[1] >= 0xDC00 && file_path[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++file_path - 0xDC00);
        if (c == '\\') c = '/';
        if (c < 0x80) path[n++] = (char)c;
        else if (c < 0x800) { path[n++] = (char)(0xC0 | c >> 6); path[n++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { path[n++] = (char)(0xE0 | c >> 12); path[n++] = (char)(0x80 | (c >> 6 & 0x3F)); path[n++] = (char)(0x80 | (c & 0x3F)); }
        else { path[n++] = (char)(0xF0 | c >> 18); path[n++] = (char)(0x80 | (c >> 12 & 0x3F)); path[n++] = (char)(0x80 | (c >> 6 & 0x3F)); path[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    path[n] = 0;
    f = fopen(path, "rb");
    if (!f)
        return last_result = 1;
    n = fread(head, 1, 2, f);
    fclose(f);
    last_result = (n == 2 && head[0] == file_type && head[1] == core_type) ? 0 : 2;
    return last_result;
}

unsigned short DLL_GetResult(unsigned short *result_code, unsigned short *progress_global, unsigned short *action)
{
    *result_code = last_result;
    *progress_global = 100;
    *action = 0;
    return 0;
}
