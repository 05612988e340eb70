/* Stand-in for InternetGetConnectedState of Windows' wininet.dll, for Mono on Linux (mapped with
 * <dllmap dll="wininet.dll" target="libwininet.so"/>). The machine counts as connected when a
 * network interface other than loopback is up, running and has an address; the flags then say
 * INTERNET_CONNECTION_LAN, otherwise INTERNET_CONNECTION_OFFLINE. */
#include <ifaddrs.h>
#include <net/if.h>
#include <sys/socket.h>
#include <stddef.h>

#define INTERNET_CONNECTION_LAN     0x02
#define INTERNET_CONNECTION_OFFLINE 0x20

int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *a;
    int connected = 0;
    (void)reserved;
    if (getifaddrs(&list) == 0) {
        for (a = list; a; a = a->ifa_next) {
            if (!a->ifa_addr || (a->ifa_flags & IFF_LOOPBACK)) continue;
            if (!(a->ifa_flags & IFF_UP) || !(a->ifa_flags & IFF_RUNNING)) continue;
            if (a->ifa_addr->sa_family == AF_INET || a->ifa_addr->sa_family == AF_INET6) { connected = 1; break; }
        }
        freeifaddrs(list);
    }
    if (flags) *flags = connected ? INTERNET_CONNECTION_LAN : INTERNET_CONNECTION_OFFLINE;
    return connected;
}
