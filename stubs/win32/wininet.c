/*
 * Stand-in for Windows' wininet.dll, used only where Windows is absent (Mono loads it as libwininet.so).
 * InternetGetConnectedState reports a LAN connection (INTERNET_CONNECTION_LAN) when a network interface other than
 * loopback is up with an address, as Windows does for a configured LAN adapter; otherwise no connection (FALSE).
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <stdint.h>
#include <sys/socket.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(uint32_t *flags, uint32_t reserved)
{
    struct ifaddrs *list, *i;
    *flags = 0;
    if (getifaddrs(&list) != 0) return 0;
    for (i = list; i; i = i->ifa_next)
        if (i->ifa_addr && (i->ifa_addr->sa_family == AF_INET || i->ifa_addr->sa_family == AF_INET6)
            && (i->ifa_flags & IFF_UP) && !(i->ifa_flags & IFF_LOOPBACK))
            *flags = INTERNET_CONNECTION_LAN;
    freeifaddrs(list);
    return *flags != 0;
}
