/* Stand-in for Windows' shell32.dll: SHFileOperation doing a real FO_COPY of one file from
   pFrom to pTo. Paths arrive as UTF-16 and "\" is read as "/". Returns 0 on success, non-zero
   on failure; other operations are refused. */
#include <stdio.h>
#include <stdint.h>

#define FO_COPY 2

typedef struct {
    void *hwnd;
    uint32_t wFunc;
    const uint16_t *pFrom;
    const uint16_t *pTo;
    uint16_t fFlags;
    int32_t fAnyOperationsAborted;
    void *hNameMappings;
    const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCT;

/* UTF-16 to UTF-8, turning "\" into "/". */
static int to_path(const uint16_t *in, char *out, size_t size)
{
    size_t n = 0;
    for (; *in; in++) {
        uint32_t c = *in;
        if (c >= 0xD800 && c < 0xDC00 && in[1] >= 0xDC00 && in[1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (in[1] - 0xDC00);
            in++;
        }
        if (c == '\\') c = '/';
        if (n + 4 >= size) return -1;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = 0xC0 | (c >> 6); out[n++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[n++] = 0xE0 | (c >> 12); out[n++] = 0x80 | ((c >> 6) & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xF0 | (c >> 18); out[n++] = 0x80 | ((c >> 12) & 0x3F); out[n++] = 0x80 | ((c >> 6) & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
    return 0;
}

int SHFileOperation(SHFILEOPSTRUCT *op)
{
    char from[4096], to[4096], buf[65536];
    FILE *in, *out;
    size_t n;
    int failed = 0;
    if (op == NULL || op->wFunc != FO_COPY || op->pFrom == NULL || op->pTo == NULL) return 1;
    if (to_path(op->pFrom, from, sizeof from) || to_path(op->pTo, to, sizeof to)) return 1;
    in = fopen(from, "rb");
    if (in == NULL) return 2;
    out = fopen(to, "wb");
    if (out == NULL) { fclose(in); return 3; }
    while ((n = fread(buf, 1, sizeof buf, in)) > 0) {
        if (fwrite(buf, 1, n, out) != n) { failed = 1; break; }
    }
    if (ferror(in)) failed = 1;
    fclose(in);
    if (fclose(out) != 0) failed = 1;
    op->fAnyOperationsAborted = failed;
    return failed ? 4 : 0;
}
