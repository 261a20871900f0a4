/*
 * Stand-in for Windows' rasapi32.dll, used only where Windows is absent (Mono loads it as librasapi32.so).
 * One phonebook and its connections persist in rasphone.dat in the folder named by VPNSHIELD_WIN32_HOME (read at
 * each call; default: <temp dir>/vpnshield-win32), locked during each call so that processes share them:
 * entries keyed by name (case-insensitive), each with the GUID given on creation, its RASENTRYW properties and its
 * credentials (user name, password, domain, pre-shared key); connections made by RasDialW, each with its handle and
 * the time it was dialled. Nothing goes on the wire: a dialled entry stays connected until RasHangUpW.
 * Structures are Windows' own (ras.h packs them to 4 bytes; strings are UTF-16), and so are the error codes.
 */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/random.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t WCHAR;
typedef uint32_t DWORD;
typedef int BOOL;
typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INVALID_NAME 123
#define ERROR_ALREADY_EXISTS 183
#define ERROR_BUFFER_TOO_SMALL 603
#define ERROR_CANNOT_OPEN_PHONEBOOK 621
#define ERROR_CANNOT_FIND_PHONEBOOK_ENTRY 623
#define ERROR_INVALID_SIZE 632
#define ERROR_NO_CONNECTION 668

#define RAS_MaxEntryName 256
#define RAS_MaxDeviceType 16
#define RAS_MaxDeviceName 128
#define RAS_MaxPhoneNumber 128
#define MAX_PATH 260
#define UNLEN 256
#define PWLEN 256
#define DNLEN 15
#define RASCM_UserName 0x1
#define RASCM_Password 0x2
#define RASCM_Domain 0x4
#define RASCM_PreSharedKey 0x10
#define REN_AllUsers 0x1
#define RASCS_Connected 0x2000

#pragma pack(push, 4)
typedef struct { /* WINVER 0x501 */
    DWORD dwSize, dwfOptions, dwCountryID, dwCountryCode;
    WCHAR szAreaCode[11], szLocalPhoneNumber[RAS_MaxPhoneNumber + 1];
    DWORD dwAlternateOffset, ipaddr, ipaddrDns, ipaddrDnsAlt, ipaddrWins, ipaddrWinsAlt; /* RASIPADDR */
    DWORD dwFrameSize, dwfNetProtocols, dwFramingProtocol;
    WCHAR szScript[MAX_PATH], szAutodialDll[MAX_PATH], szAutodialFunc[MAX_PATH];
    WCHAR szDeviceType[RAS_MaxDeviceType + 1], szDeviceName[RAS_MaxDeviceName + 1];
    WCHAR szX25PadType[33], szX25Address[201], szX25Facilities[201], szX25UserData[201];
    DWORD dwChannels, dwReserved1, dwReserved2, dwSubEntries, dwDialMode, dwDialExtraPercent;
    DWORD dwDialExtraSampleSeconds, dwHangUpExtraPercent, dwHangUpExtraSampleSeconds, dwIdleDisconnectSeconds;
    DWORD dwType, dwEncryptionType, dwCustomAuthKey;
    GUID guidId;
    WCHAR szCustomDialDll[MAX_PATH];
    DWORD dwVpnStrategy, dwfOptions2, dwfOptions3;
    WCHAR szDnsSuffix[256];
    DWORD dwTcpWindowSize;
    WCHAR szPrerequisitePbk[MAX_PATH], szPrerequisiteEntry[RAS_MaxEntryName + 1];
    DWORD dwRedialCount, dwRedialPause;
} RASENTRYW;
typedef struct { /* WINVER 0x500 */
    DWORD dwSize;
    WCHAR szEntryName[RAS_MaxEntryName + 1];
    DWORD dwFlags;
    WCHAR szPhonebookPath[MAX_PATH + 1];
} RASENTRYNAMEW;
typedef struct { /* WINVER 0x500 */
    DWORD dwSize;
    void *hrasconn;
    WCHAR szEntryName[RAS_MaxEntryName + 1], szDeviceType[RAS_MaxDeviceType + 1], szDeviceName[RAS_MaxDeviceName + 1];
    WCHAR szPhonebook[MAX_PATH];
    DWORD dwSubEntry;
    GUID guidEntry;
} RASCONNW;
typedef struct { /* WINVER 0x601 */
    DWORD dwSize;
    WCHAR szEntryName[RAS_MaxEntryName + 1], szPhoneNumber[RAS_MaxPhoneNumber + 1], szCallbackNumber[RAS_MaxPhoneNumber + 1];
    WCHAR szUserName[UNLEN + 1], szPassword[PWLEN + 1], szDomain[DNLEN + 1];
    DWORD dwSubEntry;
    uintptr_t dwCallbackId;
    DWORD dwIfIndex;
} RASDIALPARAMSW;
typedef struct { DWORD dwSize, dwfOptions; void *hwndParent; uintptr_t reserved; } RASDIALEXTENSIONS; /* WINVER 0x400 */
typedef struct { /* WINVER 0x400 */
    DWORD dwSize, rasconnstate, dwError;
    WCHAR szDeviceType[RAS_MaxDeviceType + 1], szDeviceName[RAS_MaxDeviceName + 1];
} RASCONNSTATUSW;
typedef struct {
    DWORD dwSize, dwBytesXmited, dwBytesRcved, dwFramesXmited, dwFramesRcved, dwCrcErr, dwTimeoutErr, dwAlignmentErr;
    DWORD dwHardwareOverrunErr, dwFramingErr, dwBufferOverrunErr, dwCompressionRatioIn, dwCompressionRatioOut;
    DWORD dwBps, dwConnectDuration;
} RAS_STATS;
typedef struct { DWORD dwSize, dwMask; WCHAR szUserName[UNLEN + 1], szPassword[PWLEN + 1], szDomain[DNLEN + 1]; } RASCREDENTIALSW;
#pragma pack(pop)

/* What rasphone.dat holds: a header, then the entries, then the connections. */
typedef struct { uint32_t entries, connections; uint64_t nextHandle; } HEADER;
typedef struct {
    WCHAR name[RAS_MaxEntryName + 1];
    RASENTRYW props;
    WCHAR user[UNLEN + 1], password[PWLEN + 1], domain[DNLEN + 1], psk[PWLEN + 1];
} ENTRY;
typedef struct { uint64_t handle; WCHAR name[RAS_MaxEntryName + 1]; GUID guid; int64_t dialledMs; } CONNECTION;
typedef struct { FILE *f; HEADER h; ENTRY *e; CONNECTION *c; char path[4096]; } BOOK;

static int lower(WCHAR c) { return c >= 'A' && c <= 'Z' ? c + 32 : c; }

static int same_name(const WCHAR *a, const WCHAR *b)
{
    for (; *a && lower(*a) == lower(*b); a++, b++);
    return lower(*a) == lower(*b);
}

/* Copies a string into a field of n chars, cutting it if need be; NULL copies as empty. */
static void wcopy(WCHAR *dst, const WCHAR *src, size_t n)
{
    size_t i = 0;
    for (; src && src[i] && i + 1 < n; i++) dst[i] = src[i];
    dst[i] = 0;
}

static int64_t now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_REALTIME, &t);
    return (int64_t)t.tv_sec * 1000 + t.tv_nsec / 1000000;
}

/* Opens and locks rasphone.dat in the state folder (creating both) and reads it. */
static DWORD book_open(BOOK *b)
{
    const char *home = getenv("VPNSHIELD_WIN32_HOME"), *tmp = getenv("TMPDIR");
    memset(b, 0, sizeof *b);
    if (home && *home) snprintf(b->path, sizeof b->path, "%s/", home);
    else snprintf(b->path, sizeof b->path, "%s/vpnshield-win32/", tmp && *tmp ? tmp : "/tmp");
    for (char *p = strchr(b->path + 1, '/'); p; p = strchr(p + 1, '/')) {
        *p = 0;
        mkdir(b->path, 0777);
        *p = '/';
    }
    strncat(b->path, "rasphone.dat", sizeof b->path - strlen(b->path) - 1);
    int fd = open(b->path, O_RDWR | O_CREAT, 0666);
    if (fd < 0) return ERROR_CANNOT_OPEN_PHONEBOOK;
    if (flock(fd, LOCK_EX) || !(b->f = fdopen(fd, "r+"))) { close(fd); return ERROR_CANNOT_OPEN_PHONEBOOK; }
    if (fread(&b->h, sizeof b->h, 1, b->f) != 1) memset(&b->h, 0, sizeof b->h);
    b->e = calloc(b->h.entries + 1, sizeof *b->e);
    b->c = calloc(b->h.connections + 1, sizeof *b->c);
    if (fread(b->e, sizeof *b->e, b->h.entries, b->f) != b->h.entries ||
        fread(b->c, sizeof *b->c, b->h.connections, b->f) != b->h.connections)
        b->h.entries = b->h.connections = 0;
    if (!b->h.nextHandle) b->h.nextHandle = 0x10000;
    return 0;
}

/* Writes the book back if save, unlocks it and gives back result. */
static DWORD book_close(BOOK *b, int save, DWORD result)
{
    if (save) {
        rewind(b->f);
        fwrite(&b->h, sizeof b->h, 1, b->f);
        fwrite(b->e, sizeof *b->e, b->h.entries, b->f);
        fwrite(b->c, sizeof *b->c, b->h.connections, b->f);
        fflush(b->f);
        if (ftruncate(fileno(b->f), ftell(b->f))) result = ERROR_CANNOT_OPEN_PHONEBOOK;
    }
    fclose(b->f);
    free(b->e);
    free(b->c);
    return result;
}

static ENTRY *find_entry(BOOK *b, const WCHAR *name)
{
    for (uint32_t i = 0; name && i < b->h.entries; i++)
        if (same_name(b->e[i].name, name)) return &b->e[i];
    return NULL;
}

static ENTRY *find_entry_by_id(BOOK *b, const GUID *id)
{
    for (uint32_t i = 0; i < b->h.entries; i++)
        if (!memcmp(&b->e[i].props.guidId, id, sizeof *id)) return &b->e[i];
    return NULL;
}

static CONNECTION *find_connection(BOOK *b, void *handle)
{
    for (uint32_t i = 0; i < b->h.connections; i++)
        if (b->c[i].handle == (uint64_t)(uintptr_t)handle) return &b->c[i];
    return NULL;
}

/* Windows refuses an empty name, one over RAS_MaxEntryName and one that starts with a period. */
static int valid_name(const WCHAR *name)
{
    size_t n = 0;
    while (name && name[n]) n++;
    return n > 0 && n <= RAS_MaxEntryName && name[0] != '.';
}

DWORD RasValidateEntryNameW(const WCHAR *phonebook, const WCHAR *name)
{
    BOOK b;
    DWORD r;
    if (!valid_name(name)) return ERROR_INVALID_NAME;
    if ((r = book_open(&b))) return r;
    return book_close(&b, 0, find_entry(&b, name) ? ERROR_ALREADY_EXISTS : 0);
}

DWORD RasGetEntryPropertiesW(const WCHAR *phonebook, const WCHAR *name, RASENTRYW *entry, DWORD *size,
                             void *deviceInfo, DWORD *deviceInfoSize)
{
    BOOK b;
    DWORD r;
    if (!size) return ERROR_INVALID_PARAMETER;
    if (deviceInfoSize) *deviceInfoSize = 0;
    if (entry && entry->dwSize != sizeof *entry) return ERROR_INVALID_SIZE;
    if (!entry || *size < sizeof *entry) { *size = sizeof *entry; return ERROR_BUFFER_TOO_SMALL; }
    if ((r = book_open(&b))) return r;
    ENTRY *e = find_entry(&b, name);
    if (!e) return book_close(&b, 0, ERROR_CANNOT_FIND_PHONEBOOK_ENTRY);
    *entry = e->props;
    return book_close(&b, 0, 0);
}

/* Updates the entry, or creates it with a new GUID. */
DWORD RasSetEntryPropertiesW(const WCHAR *phonebook, const WCHAR *name, const RASENTRYW *entry, DWORD size,
                             const void *deviceInfo, DWORD deviceInfoSize)
{
    BOOK b;
    DWORD r;
    if (!entry || size < sizeof *entry || entry->dwSize != sizeof *entry) return ERROR_INVALID_SIZE;
    if (!valid_name(name)) return ERROR_INVALID_NAME;
    if ((r = book_open(&b))) return r;
    ENTRY *e = find_entry(&b, name);
    GUID id;
    if (e) id = e->props.guidId;
    else {
        e = &b.e[b.h.entries++];
        wcopy(e->name, name, RAS_MaxEntryName + 1);
        if (getrandom(&id, sizeof id, 0) != sizeof id) return book_close(&b, 0, ERROR_CANNOT_OPEN_PHONEBOOK);
        id.Data3 = (id.Data3 & 0x0FFF) | 0x4000;
        id.Data4[0] = (id.Data4[0] & 0x3F) | 0x80;
    }
    e->props = *entry;
    e->props.guidId = id;
    return book_close(&b, 1, 0);
}

DWORD RasDeleteEntryW(const WCHAR *phonebook, const WCHAR *name)
{
    BOOK b;
    DWORD r;
    if ((r = book_open(&b))) return r;
    ENTRY *e = find_entry(&b, name);
    if (!e) return book_close(&b, 0, ERROR_CANNOT_FIND_PHONEBOOK_ENTRY);
    memmove(e, e + 1, (char *)&b.e[--b.h.entries] - (char *)e);
    return book_close(&b, 1, 0);
}

DWORD RasEnumEntriesW(const WCHAR *reserved, const WCHAR *phonebook, RASENTRYNAMEW *names, DWORD *size, DWORD *count)
{
    BOOK b;
    DWORD r;
    if (reserved || !size || !count) return ERROR_INVALID_PARAMETER;
    if (names && names->dwSize != sizeof *names) return ERROR_INVALID_SIZE;
    if ((r = book_open(&b))) return r;
    DWORD need = b.h.entries * sizeof *names;
    *count = b.h.entries;
    if (*size < need || (need && !names)) { *size = need; return book_close(&b, 0, ERROR_BUFFER_TOO_SMALL); }
    *size = need;
    for (uint32_t i = 0; i < b.h.entries; i++) {
        RASENTRYNAMEW *n = &names[i];
        memset(n, 0, sizeof *n);
        n->dwSize = sizeof *n;
        n->dwFlags = REN_AllUsers;
        wcopy(n->szEntryName, b.e[i].name, RAS_MaxEntryName + 1);
        for (size_t j = 0; b.path[j] && j < MAX_PATH; j++) n->szPhonebookPath[j] = (unsigned char)b.path[j];
    }
    return book_close(&b, 0, 0);
}

DWORD RasEnumConnectionsW(RASCONNW *connections, DWORD *size, DWORD *count)
{
    BOOK b;
    DWORD r;
    if (!size || !count) return ERROR_INVALID_PARAMETER;
    if (connections && connections->dwSize != sizeof *connections) return ERROR_INVALID_SIZE;
    if ((r = book_open(&b))) return r;
    DWORD need = b.h.connections * sizeof *connections;
    *count = b.h.connections;
    if (*size < need || (need && !connections)) { *size = need; return book_close(&b, 0, ERROR_BUFFER_TOO_SMALL); }
    *size = need;
    for (uint32_t i = 0; i < b.h.connections; i++) {
        RASCONNW *c = &connections[i];
        ENTRY *e = find_entry_by_id(&b, &b.c[i].guid);
        memset(c, 0, sizeof *c);
        c->dwSize = sizeof *c;
        c->hrasconn = (void *)(uintptr_t)b.c[i].handle;
        c->guidEntry = b.c[i].guid;
        wcopy(c->szEntryName, b.c[i].name, RAS_MaxEntryName + 1);
        if (e) wcopy(c->szDeviceType, e->props.szDeviceType, RAS_MaxDeviceType + 1);
        if (e) wcopy(c->szDeviceName, e->props.szDeviceName, RAS_MaxDeviceName + 1);
        for (size_t j = 0; b.path[j] && j + 1 < MAX_PATH; j++) c->szPhonebook[j] = (unsigned char)b.path[j];
    }
    return book_close(&b, 0, 0);
}

/* Dials synchronously (the notifier is not called): the entry is connected at once; dialling it again gives the
 * handle of its connection. */
DWORD RasDialW(const RASDIALEXTENSIONS *extensions, const WCHAR *phonebook, const RASDIALPARAMSW *params,
               DWORD notifierType, void *notifier, void **handle)
{
    BOOK b;
    DWORD r;
    if (!params || !handle) return ERROR_INVALID_PARAMETER;
    *handle = NULL;
    if ((extensions && extensions->dwSize != sizeof *extensions) || params->dwSize != sizeof *params)
        return ERROR_INVALID_SIZE;
    if ((r = book_open(&b))) return r;
    ENTRY *e = find_entry(&b, params->szEntryName);
    if (!e) return book_close(&b, 0, ERROR_CANNOT_FIND_PHONEBOOK_ENTRY);
    for (uint32_t i = 0; i < b.h.connections; i++)
        if (!memcmp(&b.c[i].guid, &e->props.guidId, sizeof(GUID))) {
            *handle = (void *)(uintptr_t)b.c[i].handle;
            return book_close(&b, 0, 0);
        }
    CONNECTION *c = &b.c[b.h.connections++];
    c->handle = b.h.nextHandle++;
    c->guid = e->props.guidId;
    c->dialledMs = now_ms();
    wcopy(c->name, e->name, RAS_MaxEntryName + 1);
    *handle = (void *)(uintptr_t)c->handle;
    return book_close(&b, 1, 0);
}

DWORD RasHangUpW(void *handle)
{
    BOOK b;
    DWORD r;
    if ((r = book_open(&b))) return r;
    CONNECTION *c = find_connection(&b, handle);
    if (!c) return book_close(&b, 0, ERROR_INVALID_HANDLE);
    memmove(c, c + 1, (char *)&b.c[--b.h.connections] - (char *)c);
    return book_close(&b, 1, 0);
}

DWORD RasGetConnectStatusW(void *handle, RASCONNSTATUSW *status)
{
    BOOK b;
    DWORD r;
    if (!status || status->dwSize != sizeof *status) return ERROR_INVALID_SIZE;
    if ((r = book_open(&b))) return r;
    CONNECTION *c = find_connection(&b, handle);
    if (!c) return book_close(&b, 0, ERROR_INVALID_HANDLE);
    ENTRY *e = find_entry_by_id(&b, &c->guid);
    memset(status, 0, sizeof *status);
    status->dwSize = sizeof *status;
    status->rasconnstate = RASCS_Connected;
    if (e) wcopy(status->szDeviceType, e->props.szDeviceType, RAS_MaxDeviceType + 1);
    if (e) wcopy(status->szDeviceName, e->props.szDeviceName, RAS_MaxDeviceName + 1);
    return book_close(&b, 0, 0);
}

/* Nothing is sent, so only the duration since the dial is counted. */
DWORD RasGetConnectionStatistics(void *handle, RAS_STATS *statistics)
{
    BOOK b;
    DWORD r;
    if (!statistics || statistics->dwSize != sizeof *statistics) return ERROR_INVALID_SIZE;
    if ((r = book_open(&b))) return r;
    CONNECTION *c = find_connection(&b, handle);
    if (!c) return book_close(&b, 0, ERROR_INVALID_HANDLE);
    memset(statistics, 0, sizeof *statistics);
    statistics->dwSize = sizeof *statistics;
    statistics->dwConnectDuration = (DWORD)(now_ms() - c->dialledMs);
    return book_close(&b, 0, 0);
}

/* RASCM_PreSharedKey asks for the key alone, which comes back in szPassword; dwMask tells what was found. */
DWORD RasGetCredentialsW(const WCHAR *phonebook, const WCHAR *name, RASCREDENTIALSW *credentials)
{
    BOOK b;
    DWORD r;
    if (!credentials || credentials->dwSize != sizeof *credentials) return ERROR_INVALID_SIZE;
    if ((r = book_open(&b))) return r;
    ENTRY *e = find_entry(&b, name);
    if (!e) return book_close(&b, 0, ERROR_CANNOT_FIND_PHONEBOOK_ENTRY);
    DWORD mask = credentials->dwMask;
    memset(credentials, 0, sizeof *credentials);
    credentials->dwSize = sizeof *credentials;
    if (mask & RASCM_PreSharedKey) {
        wcopy(credentials->szPassword, e->psk, PWLEN + 1);
        if (*e->psk) credentials->dwMask = RASCM_PreSharedKey;
        return book_close(&b, 0, 0);
    }
    wcopy(credentials->szUserName, mask & RASCM_UserName ? e->user : NULL, UNLEN + 1);
    wcopy(credentials->szPassword, mask & RASCM_Password ? e->password : NULL, PWLEN + 1);
    wcopy(credentials->szDomain, mask & RASCM_Domain ? e->domain : NULL, DNLEN + 1);
    credentials->dwMask = (*credentials->szUserName ? RASCM_UserName : 0) |
                          (*credentials->szPassword ? RASCM_Password : 0) | (*credentials->szDomain ? RASCM_Domain : 0);
    return book_close(&b, 0, 0);
}

/* Sets, or with clear erases, the credentials that dwMask names; RASCM_PreSharedKey takes the key from szPassword. */
DWORD RasSetCredentialsW(const WCHAR *phonebook, const WCHAR *name, const RASCREDENTIALSW *credentials, BOOL clear)
{
    BOOK b;
    DWORD r;
    if (!credentials || credentials->dwSize != sizeof *credentials) return ERROR_INVALID_SIZE;
    if ((r = book_open(&b))) return r;
    ENTRY *e = find_entry(&b, name);
    if (!e) return book_close(&b, 0, ERROR_CANNOT_FIND_PHONEBOOK_ENTRY);
    DWORD mask = credentials->dwMask;
    if (mask & RASCM_UserName) wcopy(e->user, clear ? NULL : credentials->szUserName, UNLEN + 1);
    if (mask & RASCM_Password) wcopy(e->password, clear ? NULL : credentials->szPassword, PWLEN + 1);
    if (mask & RASCM_Domain) wcopy(e->domain, clear ? NULL : credentials->szDomain, DNLEN + 1);
    if (mask & RASCM_PreSharedKey) wcopy(e->psk, clear ? NULL : credentials->szPassword, PWLEN + 1);
    return book_close(&b, 1, 0);
}

/* Windows' text for the RAS errors this library gives; other codes are not RAS errors. */
DWORD RasGetErrorStringW(unsigned int code, WCHAR *text, DWORD size)
{
    static const struct { unsigned int code; const char *text; } texts[] = {
        { ERROR_BUFFER_TOO_SMALL, "The buffer is too small." },
        { ERROR_CANNOT_OPEN_PHONEBOOK, "The system could not open the phone book file." },
        { ERROR_CANNOT_FIND_PHONEBOOK_ENTRY, "The system could not find the phone book entry for this connection." },
        { ERROR_INVALID_SIZE, "The structure size is incorrect." },
        { ERROR_NO_CONNECTION, "The connection was terminated." },
    };
    for (size_t i = 0; i < sizeof texts / sizeof *texts; i++) {
        if (texts[i].code != code) continue;
        size_t n = strlen(texts[i].text);
        if (!text || size <= n) return ERROR_BUFFER_TOO_SMALL;
        for (size_t j = 0; j <= n; j++) text[j] = (unsigned char)texts[i].text[j];
        return 0;
    }
    return ERROR_INVALID_PARAMETER;
}
