/*
 * Stand-in for Windows' wlanapi.dll, used only where Windows is absent (Mono loads it as libwlanapi.so).
 * The Wi-Fi interfaces and the networks each one sees are read, at each call, from wlan.txt in the folder named by
 * VPNSHIELD_WIN32_HOME (default: <temp dir>/vpnshield-win32); without that file the machine has no Wi-Fi interface.
 * Its lines (UTF-8):
 *   interface <GUID> <description>
 *   network <secured: 0|1> <connected: 0|1> <SSID>      a network that the interface above it sees
 * An interface is connected while one of its networks is. Lists are allocated here and freed by WlanFreeMemory.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t WCHAR;
typedef uint32_t DWORD;
typedef int BOOL;
typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INVALID_PARAMETER 87
#define WLAN_MAX_NAME_LENGTH 256
#define MAX_INTERFACES 16
#define MAX_NETWORKS 64
#define HANDLE_MAGIC 0x4E414C57u

enum { wlan_interface_state_connected = 1, wlan_interface_state_disconnected = 4 };
enum { dot11_BSS_type_infrastructure = 1, DOT11_AUTH_ALGO_80211_OPEN = 1, DOT11_AUTH_ALGO_RSNA_PSK = 7 };
enum { DOT11_CIPHER_ALGO_NONE = 0, DOT11_CIPHER_ALGO_CCMP = 4 };
enum { WLAN_AVAILABLE_NETWORK_CONNECTED = 1, WLAN_AVAILABLE_NETWORK_HAS_PROFILE = 2 };

typedef struct { GUID InterfaceGuid; WCHAR strInterfaceDescription[WLAN_MAX_NAME_LENGTH]; int isState; } WLAN_INTERFACE_INFO;
typedef struct { DWORD dwNumberOfItems, dwIndex; WLAN_INTERFACE_INFO InterfaceInfo[]; } WLAN_INTERFACE_INFO_LIST;
typedef struct { DWORD uSSIDLength; uint8_t ucSSID[32]; } DOT11_SSID;
typedef struct {
    WCHAR strProfileName[WLAN_MAX_NAME_LENGTH];
    DOT11_SSID dot11Ssid;
    int dot11BssType;
    DWORD uNumberOfBssids;
    BOOL bNetworkConnectable;
    DWORD wlanNotConnectableReason, uNumberOfPhyTypes;
    int dot11PhyTypes[8];
    BOOL bMorePhyTypes;
    DWORD wlanSignalQuality;
    BOOL bSecurityEnabled;
    int dot11DefaultAuthAlgorithm, dot11DefaultCipherAlgorithm;
    DWORD dwFlags, dwReserved;
} WLAN_AVAILABLE_NETWORK;
typedef struct { DWORD dwNumberOfItems, dwIndex; WLAN_AVAILABLE_NETWORK Network[]; } WLAN_AVAILABLE_NETWORK_LIST;

typedef struct { int secured, connected; char ssid[33]; } NETWORK;
typedef struct { GUID id; char description[WLAN_MAX_NAME_LENGTH]; int count; NETWORK networks[MAX_NETWORKS]; } INTERFACE;
typedef struct { uint32_t magic; } CLIENT;

/* Writes UTF-8 text as UTF-16 (characters of the Basic Multilingual Plane) into a field of n chars. */
static void widen(WCHAR *dst, const char *src, size_t n)
{
    const unsigned char *s = (const unsigned char *)src;
    size_t i = 0;
    for (; *s && i + 1 < n; i++) {
        unsigned int c = *s++;
        if (c >= 0xE0 && s[0] && s[1]) { c = (c & 0x0F) << 12 | (s[0] & 0x3F) << 6 | (s[1] & 0x3F); s += 2; }
        else if (c >= 0xC0 && s[0]) { c = (c & 0x1F) << 6 | (s[0] & 0x3F); s++; }
        dst[i] = (WCHAR)c;
    }
    dst[i] = 0;
}

/* Reads wlan.txt into ifs (MAX_INTERFACES of them) and gives the number of interfaces. */
static int load(INTERFACE *ifs)
{
    const char *home = getenv("VPNSHIELD_WIN32_HOME"), *tmp = getenv("TMPDIR");
    char path[4096], line[512];
    int n = 0, secured, connected, at;
    if (home && *home) snprintf(path, sizeof path, "%s/wlan.txt", home);
    else snprintf(path, sizeof path, "%s/vpnshield-win32/wlan.txt", tmp && *tmp ? tmp : "/tmp");
    FILE *f = fopen(path, "r");
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        INTERFACE *i = &ifs[n];
        GUID *g = &i->id;
        if (n < MAX_INTERFACES &&
            sscanf(line, "interface %8x-%4hx-%4hx-%2hhx%2hhx-%2hhx%2hhx%2hhx%2hhx%2hhx%2hhx %n", &g->Data1, &g->Data2,
                   &g->Data3, &g->Data4[0], &g->Data4[1], &g->Data4[2], &g->Data4[3], &g->Data4[4], &g->Data4[5],
                   &g->Data4[6], &g->Data4[7], &at) == 11) {
            snprintf(i->description, sizeof i->description, "%s", line + at);
            i->count = 0;
            n++;
        } else if (n > 0 && ifs[n - 1].count < MAX_NETWORKS &&
                   sscanf(line, "network %d %d %n", &secured, &connected, &at) == 2 && line[at]) {
            NETWORK *w = &ifs[n - 1].networks[ifs[n - 1].count++];
            w->secured = secured;
            w->connected = connected;
            snprintf(w->ssid, sizeof w->ssid, "%s", line + at);
        }
    }
    fclose(f);
    return n;
}

static int interface_state(const INTERFACE *i)
{
    for (int k = 0; k < i->count; k++)
        if (i->networks[k].connected) return wlan_interface_state_connected;
    return wlan_interface_state_disconnected;
}

static int valid_client(const CLIENT *client) { return client && client->magic == HANDLE_MAGIC; }

DWORD WlanOpenHandle(DWORD clientVersion, void *reserved, DWORD *negotiatedVersion, CLIENT **client)
{
    if (reserved || !negotiatedVersion || !client || !clientVersion) return ERROR_INVALID_PARAMETER;
    if (!(*client = malloc(sizeof **client))) return ERROR_NOT_ENOUGH_MEMORY;
    (*client)->magic = HANDLE_MAGIC;
    *negotiatedVersion = clientVersion < 2 ? clientVersion : 2;
    return 0;
}

DWORD WlanCloseHandle(CLIENT *client, void *reserved)
{
    if (!client || reserved) return ERROR_INVALID_PARAMETER;
    if (!valid_client(client)) return ERROR_INVALID_HANDLE;
    client->magic = 0;
    free(client);
    return 0;
}

DWORD WlanEnumInterfaces(CLIENT *client, void *reserved, WLAN_INTERFACE_INFO_LIST **list)
{
    if (!client || reserved || !list) return ERROR_INVALID_PARAMETER;
    if (!valid_client(client)) return ERROR_INVALID_HANDLE;
    INTERFACE *ifs = calloc(MAX_INTERFACES, sizeof *ifs);
    int n = ifs ? load(ifs) : 0;
    *list = calloc(1, sizeof **list + n * sizeof(WLAN_INTERFACE_INFO));
    if (!ifs || !*list) { free(ifs); return ERROR_NOT_ENOUGH_MEMORY; }
    (*list)->dwNumberOfItems = n;
    for (int k = 0; k < n; k++) {
        WLAN_INTERFACE_INFO *info = &(*list)->InterfaceInfo[k];
        info->InterfaceGuid = ifs[k].id;
        widen(info->strInterfaceDescription, ifs[k].description, WLAN_MAX_NAME_LENGTH);
        info->isState = interface_state(&ifs[k]);
    }
    free(ifs);
    return 0;
}

DWORD WlanGetAvailableNetworkList(CLIENT *client, const GUID *id, DWORD flags, void *reserved,
                                  WLAN_AVAILABLE_NETWORK_LIST **list)
{
    if (!client || !id || reserved || !list) return ERROR_INVALID_PARAMETER;
    if (!valid_client(client)) return ERROR_INVALID_HANDLE;
    INTERFACE *ifs = calloc(MAX_INTERFACES, sizeof *ifs), *i = NULL;
    if (!ifs) return ERROR_NOT_ENOUGH_MEMORY;
    for (int k = load(ifs) - 1; k >= 0; k--)
        if (!memcmp(&ifs[k].id, id, sizeof *id)) i = &ifs[k];
    if (!i) { free(ifs); return ERROR_INVALID_PARAMETER; }
    if (!(*list = calloc(1, sizeof **list + i->count * sizeof(WLAN_AVAILABLE_NETWORK)))) {
        free(ifs);
        return ERROR_NOT_ENOUGH_MEMORY;
    }
    (*list)->dwNumberOfItems = i->count;
    for (int k = 0; k < i->count; k++) {
        const NETWORK *w = &i->networks[k];
        WLAN_AVAILABLE_NETWORK *a = &(*list)->Network[k];
        a->dot11Ssid.uSSIDLength = strlen(w->ssid);
        memcpy(a->dot11Ssid.ucSSID, w->ssid, a->dot11Ssid.uSSIDLength);
        if (w->connected) widen(a->strProfileName, w->ssid, WLAN_MAX_NAME_LENGTH);
        a->dot11BssType = dot11_BSS_type_infrastructure;
        a->uNumberOfBssids = 1;
        a->bNetworkConnectable = 1;
        a->bSecurityEnabled = w->secured != 0;
        a->dot11DefaultAuthAlgorithm = w->secured ? DOT11_AUTH_ALGO_RSNA_PSK : DOT11_AUTH_ALGO_80211_OPEN;
        a->dot11DefaultCipherAlgorithm = w->secured ? DOT11_CIPHER_ALGO_CCMP : DOT11_CIPHER_ALGO_NONE;
        a->dwFlags = w->connected ? WLAN_AVAILABLE_NETWORK_CONNECTED | WLAN_AVAILABLE_NETWORK_HAS_PROFILE : 0;
    }
    free(ifs);
    return 0;
}

void WlanFreeMemory(void *memory)
{
    free(memory);
}
