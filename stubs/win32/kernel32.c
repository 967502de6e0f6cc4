/*
 * Stand-in for kernel32.dll on Linux, loaded by Mono as libkernel32.so.
 * GetDiskFreeSpaceExW (also exported as GetDiskFreeSpaceEx): takes the path as UTF-16,
 * as Mono passes a CharSet.Unicode string, and fills the three byte counts from statvfs.
 */
#include <stdint.h>
#include <stdlib.h>
#include <sys/statvfs.h>

typedef uint16_t wchar16;

/* UTF-16 to UTF-8, with "\" turned into "/". Returns a malloc'd string. */
static char *path_from_utf16(const wchar16 *s)
{
    size_t n = 0;
    while (s[n])
        n++;
    char *out = malloc(n * 3 + 1), *o = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        }
        if (c == '\\')
            c = '/';
        if (c < 0x80) {
            *o++ = (char)c;
        } else if (c < 0x800) {
            *o++ = (char)(0xC0 | (c >> 6));
            *o++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *o++ = (char)(0xE0 | (c >> 12));
            *o++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *o++ = (char)(0x80 | (c & 0x3F));
        } else {
            *o++ = (char)(0xF0 | (c >> 18));
            *o++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *o++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *o++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *o = '\0';
    return out;
}

int GetDiskFreeSpaceExW(const wchar16 *directory, uint64_t *freeBytesAvailable,
                        uint64_t *totalNumberOfBytes, uint64_t *totalNumberOfFreeBytes)
{
    struct statvfs st;
    char *path = path_from_utf16(directory);
    int rc = statvfs(path, &st);
    free(path);
    if (rc != 0)
        return 0;
    if (freeBytesAvailable)
        *freeBytesAvailable = (uint64_t)st.f_bavail * st.f_frsize;
    if (totalNumberOfBytes)
        *totalNumberOfBytes = (uint64_t)st.f_blocks * st.f_frsize;
    if (totalNumberOfFreeBytes)
        *totalNumberOfFreeBytes = (uint64_t)st.f_bfree * st.f_frsize;
    return 1;
}

int GetDiskFreeSpaceEx(const wchar16 *directory, uint64_t *freeBytesAvailable,
                       uint64_t *totalNumberOfBytes, uint64_t *totalNumberOfFreeBytes)
{
    return GetDiskFreeSpaceExW(directory, freeBytesAvailable, totalNumberOfBytes,
                               totalNumberOfFreeBytes);
}
