/* Stand-in for kernel32's MoveFileW, which this machine lacks: it turns the two UTF-16 Windows paths into
   this machine's paths (drive letter dropped, backslashes made slashes, so c:\temp\test.txt is
   /temp/test.txt) and renames with rename(2). Nonzero on success; on failure errno is left set. */
#include <stdint.h>
#include <stdio.h>

static void to_path(const uint16_t *w, char *out, size_t size)
{
    size_t n = 0;
    if (w[0] && w[1] == ':')
        w += 2;
    for (; *w && n + 4 < size; w++) {
        uint32_t c = *w;
        if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++w - 0xDC00);
        if (c == '\\')
            c = '/';
        if (c < 0x80) {
            out[n++] = (char)c;
        } else if (c < 0x800) {
            out[n++] = (char)(0xC0 | c >> 6);
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[n++] = (char)(0xE0 | c >> 12);
            out[n++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[n++] = (char)(0xF0 | c >> 18);
            out[n++] = (char)(0x80 | (c >> 12 & 0x3F));
            out[n++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[n] = 0;
}

int MoveFileW(const uint16_t *src, const uint16_t *dst)
{
    char from[4096], to[4096];
    to_path(src, from, sizeof from);
    to_path(dst, to, sizeof to);
    return rename(from, to) == 0;
}
