/*
 * Stand-in for Windows' advapi32.dll, used only where Windows is absent (Mono loads it as libadvapi32.so).
 * Event log: RegisterEventSourceW gives a handle for a source, ReportEventW appends one line per message
 * ("time<TAB>level<TAB>source<TAB>message", line breaks written as \n) to eventlog.txt in the folder named by
 * VPNSHIELD_WIN32_HOME (read at each call; default: <temp dir>/vpnshield-win32), DeregisterEventSource frees it.
 * GetTokenInformation answers TokenUser with the SID S-1-22-1-<uid> ("Unix user"); on Mono a token is the uid.
 */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t WCHAR;
typedef int BOOL;

#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define TOKEN_USER_CLASS 1

typedef struct { void *Sid; uint32_t Attributes; } TOKEN_USER;
typedef struct { uint8_t Revision, SubAuthorityCount, IdentifierAuthority[6]; uint32_t SubAuthority[2]; } UNIX_USER_SID;
typedef struct { char *source; } EVENT_SOURCE;

/* Writes UTF-16 text as UTF-8 to f; line breaks become \n so that a message stays on one line. */
static void put_utf16(FILE *f, const WCHAR *s)
{
    for (; s && *s; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c == '\r') continue;
        if (c == '\n') fputs("\\n", f);
        else if (c < 0x80) fputc((int)c, f);
        else if (c < 0x800) fprintf(f, "%c%c", 0xC0 | c >> 6, 0x80 | (c & 0x3F));
        else if (c < 0x10000) fprintf(f, "%c%c%c", 0xE0 | c >> 12, 0x80 | (c >> 6 & 0x3F), 0x80 | (c & 0x3F));
        else fprintf(f, "%c%c%c%c", 0xF0 | c >> 18, 0x80 | (c >> 12 & 0x3F), 0x80 | (c >> 6 & 0x3F), 0x80 | (c & 0x3F));
    }
}

/* Opens eventlog.txt for appending in the state folder, creating the folder. */
static int open_log(void)
{
    const char *home = getenv("VPNSHIELD_WIN32_HOME"), *tmp = getenv("TMPDIR");
    char path[4096];
    if (home && *home) snprintf(path, sizeof path, "%s/", home);
    else snprintf(path, sizeof path, "%s/vpnshield-win32/", tmp && *tmp ? tmp : "/tmp");
    for (char *p = strchr(path + 1, '/'); p; p = strchr(p + 1, '/')) {
        *p = 0;
        mkdir(path, 0777);
        *p = '/';
    }
    strncat(path, "eventlog.txt", sizeof path - strlen(path) - 1);
    return open(path, O_WRONLY | O_APPEND | O_CREAT, 0666);
}

void *RegisterEventSourceW(const WCHAR *server, const WCHAR *source)
{
    EVENT_SOURCE *h = calloc(1, sizeof *h);
    size_t size;
    FILE *f = open_memstream(&h->source, &size);
    put_utf16(f, source);
    fclose(f);
    return h;
}

BOOL DeregisterEventSource(EVENT_SOURCE *h)
{
    if (!h) { errno = ERROR_INVALID_HANDLE; return 0; }
    free(h->source);
    free(h);
    return 1;
}

BOOL GetTokenInformation(intptr_t token, int cls, void *info, uint32_t length, uint32_t *returnLength)
{
    uint32_t need = sizeof(TOKEN_USER) + sizeof(UNIX_USER_SID);
    if (cls != TOKEN_USER_CLASS) { errno = ERROR_INVALID_PARAMETER; return 0; }
    *returnLength = need;
    if (!info || length < need) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    TOKEN_USER *user = info;
    UNIX_USER_SID *sid = (UNIX_USER_SID *)(user + 1);
    *sid = (UNIX_USER_SID){ 1, 2, { 0, 0, 0, 0, 0, 22 }, { 1, (uint32_t)token } };
    user->Sid = sid;
    user->Attributes = 0;
    return 1;
}

BOOL ReportEventW(EVENT_SOURCE *h, uint16_t type, uint16_t category, uint32_t eventId, void *sid,
                  uint16_t numStrings, uint32_t dataSize, const WCHAR **strings, void *rawData)
{
    if (!h) { errno = ERROR_INVALID_HANDLE; return 0; }
    const char *level = type == 1 ? "Error" : type == 2 ? "Warning" : "Information";
    char stamp[32], *line;
    size_t size;
    time_t now = time(NULL);
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
    FILE *f = open_memstream(&line, &size);
    fprintf(f, "%s\t%s\t%s\t", stamp, level, h->source);
    for (int i = 0; i < numStrings; i++) {
        if (i) fputc(' ', f);
        put_utf16(f, strings[i]);
    }
    fputc('\n', f);
    fclose(f);
    int fd = open_log();
    BOOL ok = fd >= 0 && write(fd, line, size) == (ssize_t)size;
    if (fd >= 0) close(fd);
    free(line);
    return ok;
}
