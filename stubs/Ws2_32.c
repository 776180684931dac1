/* Stand-in for Windows' Ws2_32.dll: only inet_addr, which GetNetCardInfo calls. */
#include <arpa/inet.h>

/* The dotted IPv4 address in network byte order; INADDR_NONE when the text is not one. */
in_addr_t inet_addr(const char *cp)
{
    struct in_addr addr;
    return inet_aton(cp, &addr) ? addr.s_addr : INADDR_NONE;
}
