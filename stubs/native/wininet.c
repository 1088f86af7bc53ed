/*
 * Stand-in for Windows' wininet.dll under Mono: InternetGetConnectedState only, in the form
 * HttpRequstHelper calls it. Connected while a network interface other than loopback is up.
 */
#include <stddef.h>
#include <ifaddrs.h>
#include <net/if.h>

int InternetGetConnectedState(int description, int reserved)
{
    struct ifaddrs *list, *it;
    int connected = 0;

    if (getifaddrs(&list) != 0)
        return 0;
    for (it = list; it != NULL; it = it->ifa_next)
        if ((it->ifa_flags & IFF_UP) && (it->ifa_flags & IFF_RUNNING) && !(it->ifa_flags & IFF_LOOPBACK))
            connected = 1;
    freeifaddrs(list);
    return connected;
}
