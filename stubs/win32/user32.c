/*
 * Stand-in for user32.dll on Linux, loaded by Mono as libuser32.so.
 * ExitWindowsEx: records the shutdown request instead of powering off, as a line
 *   "date flags=N reason=N" appended to $XDG_DATA_HOME/User32StandIn/exitwindows.log.
 * SendInput: reports the given inputs as sent.
 */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

/* Creates dir and its missing parents, like mkdir -p. */
static void make_dirs(char *dir)
{
    for (char *p = dir + 1; *p; p++) {
        if (*p == '/') {
            *p = '\0';
            mkdir(dir, 0755);
            *p = '/';
        }
    }
    mkdir(dir, 0755);
}

int ExitWindowsEx(unsigned int flags, int reason)
{
    const char *base = getenv("XDG_DATA_HOME");
    char dir[4096], file[4200], when[64];
    if (base && *base)
        snprintf(dir, sizeof dir, "%s/User32StandIn", base);
    else
        snprintf(dir, sizeof dir, "%s/.local/share/User32StandIn", getenv("HOME") ? getenv("HOME") : "");
    make_dirs(dir);
    snprintf(file, sizeof file, "%s/exitwindows.log", dir);

    FILE *f = fopen(file, "a");
    if (!f)
        return 0;
    time_t now = time(NULL);
    strftime(when, sizeof when, "%Y-%m-%dT%H:%M:%S", localtime(&now));
    fprintf(f, "%s flags=%u reason=%d\n", when, flags, reason);
    fclose(f);
    return 1;
}

unsigned int SendInput(unsigned int nInputs, void *inputs, int cbSize)
{
    (void)inputs;
    (void)cbSize;
    return nInputs;
}
