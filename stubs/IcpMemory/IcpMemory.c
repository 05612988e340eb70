/*
 * Stand-in for the native inter-process library "IcpMemory.dll" (not in the repo), for programs
 * run under Mono on Linux. The real library passes messages between a host window and a worker
 * through shared memory; this stand-in passes them over TCP on 127.0.0.1:
 *   Icp_ConnectClient(n)   connects to the host listening on 127.0.0.1, port n
 *   Icp_MultRecvClient()   reads newline-ended messages and hands each to the callback given to
 *                          Icp_InitClient, until the host closes the connection
 *   Icp_SendClient(s)      sends s and a newline; with no host connected the message is written
 *                          to standard output instead
 * Built by IcpMemory.targets into libIcpMemory.so and mapped with <dllmap dll="IcpMemory.dll" ...>.
 */
#include <arpa/inet.h>
#include <errno.h>
#include <netinet/in.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

typedef void (*icp_callback)(const char *buff, int32_t len);

static icp_callback callback = NULL;
static int sock = -1;
static int last_error = 0;

void Icp_InitClient(icp_callback cb)
{
    callback = cb;
}

void Icp_ConnectClient(int32_t cursor)
{
    if (cursor <= 0 || cursor > 65535)
        return;
    int s = socket(AF_INET, SOCK_STREAM, 0);
    if (s < 0) {
        last_error = errno;
        return;
    }
    struct sockaddr_in addr;
    memset(&addr, 0, sizeof addr);
    addr.sin_family = AF_INET;
    addr.sin_port = htons((uint16_t)cursor);
    addr.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    if (connect(s, (struct sockaddr *)&addr, sizeof addr) != 0) {
        last_error = errno;
        close(s);
        return;
    }
    sock = s;
}

int32_t Icp_OffsetClient(uint32_t offset)
{
    (void)offset;
    return 1;
}

/* Reads one message and hands it to the callback; returns its length, or -1 when the host is gone. */
int32_t Icp_RecvClient(void)
{
    if (sock < 0)
        return -1;
    size_t cap = 256, len = 0;
    char *buf = malloc(cap);
    for (;;) {
        char c;
        ssize_t n = recv(sock, &c, 1, 0);
        if (n <= 0) {
            last_error = n < 0 ? errno : 0;
            free(buf);
            return -1;
        }
        if (c == '\n')
            break;
        if (c == '\r')
            continue;
        if (len + 1 >= cap)
            buf = realloc(buf, cap *= 2);
        buf[len++] = c;
    }
    buf[len] = 0;
    if (callback)
        callback(buf, (int32_t)len);
    free(buf);
    return (int32_t)len;
}

int32_t Icp_MultRecvClient(void)
{
    int32_t count = 0;
    while (Icp_RecvClient() >= 0)
        count++;
    return count;
}

int32_t Icp_SendClient(const char *message)
{
    if (!message)
        return 0;
    if (sock < 0) {
        printf("%s\n", message);
        fflush(stdout);
        return 1;
    }
    size_t len = strlen(message);
    char *line = malloc(len + 1);
    memcpy(line, message, len);
    line[len] = '\n';
    size_t sent = 0;
    while (sent < len + 1) {
        ssize_t n = send(sock, line + sent, len + 1 - sent, MSG_NOSIGNAL);
        if (n <= 0) {
            last_error = errno;
            free(line);
            return 0;
        }
        sent += (size_t)n;
    }
    free(line);
    return 1;
}

int32_t Icp_ClearBuffClient(void)
{
    return 1;
}

void Icp_ReleaseClient(void)
{
    if (sock >= 0) {
        shutdown(sock, SHUT_RDWR);
        close(sock);
    }
    sock = -1;
}

int32_t Icp_GetErrorClient(void)
{
    return last_error;
}
