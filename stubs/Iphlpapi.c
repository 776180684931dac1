/* Stand-in for Windows' Iphlpapi.dll: only SendARP, which GetNetCardInfo calls,
   answered from this machine's ARP table, /proc/net/arp. */
#include <arpa/inet.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

#define ERROR_BAD_NET_NAME 67

/* Copies the hardware address of a complete entry for dest into mac; 1 when found. */
static int lookup(unsigned dest, unsigned char *mac)
{
    char line[256], ip[64], hw[64];
    unsigned type, flags;
    struct in_addr addr;
    int found = 0;
    FILE *arp = fopen("/proc/net/arp", "r");
    if (arp == NULL)
        return 0;
    while (!found && fgets(line, sizeof line, arp))
        found = sscanf(line, "%63s %x %x %63s", ip, &type, &flags, hw) == 4 && (flags & 2)
            && inet_aton(ip, &addr) && addr.s_addr == dest
            && sscanf(hw, "%hhx:%hhx:%hhx:%hhx:%hhx:%hhx", &mac[0], &mac[1], &mac[2], &mac[3], &mac[4], &mac[5]) == 6;
    fclose(arp);
    return found;
}

/* src is not used. When dest is not in the table, one empty datagram to its port 9 makes the
   kernel resolve it, and the table is read again for about a second. */
unsigned SendARP(unsigned dest, unsigned src, void *mac, unsigned *len)
{
    unsigned char hw[6];
    int found = lookup(dest, hw);
    if (!found)
    {
        struct sockaddr_in to = { .sin_family = AF_INET, .sin_port = htons(9), .sin_addr.s_addr = dest };
        int s = socket(AF_INET, SOCK_DGRAM, 0);
        if (s >= 0)
        {
            sendto(s, "", 0, 0, (struct sockaddr *)&to, sizeof to);
            close(s);
        }
        for (int i = 0; i < 20 && !found; i++)
        {
            usleep(50000);
            found = lookup(dest, hw);
        }
    }
    if (!found)
    {
        *len = 0;
        return ERROR_BAD_NET_NAME;
    }
    memcpy(mac, hw, 6);
    *len = 6;
    return 0;
}
