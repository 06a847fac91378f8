/*
 * Stand-in for the Windows shell's shell32.dll: only SHAddToRecentDocs, the call ShellLib makes.
 * The recent-documents list is kept as a text file, one path a line, in
 * $HOME/.recent-documents.txt. SHARD_PATHW (3) appends the UTF-16 path, a null item clears the
 * list; other flags are ignored.
 */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

#define SHARD_PATHW 3

static int list_path(char *buf, size_t size)
{
    const char *home = getenv("HOME");
    return snprintf(buf, size, "%s/.recent-documents.txt", home ? home : ".") < (int)size;
}

/* writes a null-terminated UTF-16 string as UTF-8 */
static void put_utf8(FILE *f, const uint16_t *s)
{
    for (; *s; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00);
            s++;
        }
        if (c < 0x80) {
            fputc((int)c, f);
        } else if (c < 0x800) {
            fputc(0xC0 | (c >> 6), f);
            fputc(0x80 | (c & 0x3F), f);
        } else if (c < 0x10000) {
            fputc(0xE0 | (c >> 12), f);
            fputc(0x80 | ((c >> 6) & 0x3F), f);
            fputc(0x80 | (c & 0x3F), f);
        } else {
            fputc(0xF0 | (c >> 18), f);
            fputc(0x80 | ((c >> 12) & 0x3F), f);
            fputc(0x80 | ((c >> 6) & 0x3F), f);
            fputc(0x80 | (c & 0x3F), f);
        }
    }
}

void SHAddToRecentDocs(unsigned int flags, const void *pv)
{
    char path[4096];
    FILE *f;

    if (!list_path(path, sizeof path))
        return;
    if (pv == NULL) {
        f = fopen(path, "w");
        if (f)
            fclose(f);
        return;
    }
    if (flags != SHARD_PATHW)
        return;
    f = fopen(path, "a");
    if (!f)
        return;
    put_utf8(f, (const uint16_t *)pv);
    fputc('\n', f);
    fclose(f);
}
