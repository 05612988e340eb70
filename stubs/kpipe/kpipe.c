/* Stand-in for the host's native pipe client kpipe.dll, for Mono on Linux (mapped with
 * <dllmap dll="kpipe.dll" target="libkpipe.so"/>). The "pipe name" is a TCP endpoint of the
 * host on this machine: "port" or "host:port" (the host stand-in listens on 127.0.0.1).
 * Each message is the UTF-8 text followed by one NUL byte, in both directions.
 *   CltConnectServer(name)   -> client id (> 0), 0 when the host cannot be reached
 *   CltComunicate(id, text)  -> the host's reply, NUL-terminated, valid until the next call
 *   CltDisConnect(id)        -> closes the connection */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <netdb.h>
#include <sys/socket.h>

#define MAX_CLIENTS 64

static char *replies[MAX_CLIENTS];
static char empty_reply[1] = { 0 };

int CltConnectServer(const char *name)
{
    if (!name || !*name) return 0;
    char host[256] = "127.0.0.1", port[32];
    const char *colon = strrchr(name, ':');
    if (colon) {
        size_t n = (size_t)(colon - name) < sizeof host - 1 ? (size_t)(colon - name) : sizeof host - 1;
        memcpy(host, name, n);
        host[n] = 0;
        snprintf(port, sizeof port, "%s", colon + 1);
    } else {
        snprintf(port, sizeof port, "%s", name);
    }
    struct addrinfo hints, *res, *a;
    memset(&hints, 0, sizeof hints);
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &res) != 0) return 0;
    int fd = -1;
    for (a = res; a; a = a->ai_next) {
        fd = socket(a->ai_family, a->ai_socktype, a->ai_protocol);
        if (fd < 0) continue;
        if (connect(fd, a->ai_addr, a->ai_addrlen) == 0) break;
        close(fd);
        fd = -1;
    }
    freeaddrinfo(res);
    if (fd < 0 || fd >= MAX_CLIENTS) {
        if (fd >= 0) close(fd);
        return 0;
    }
    return fd;
}

void CltDisConnect(int client)
{
    if (client <= 0 || client >= MAX_CLIENTS) return;
    close(client);
    free(replies[client]);
    replies[client] = NULL;
}

const char *CltComunicate(int client, const char *text)
{
    if (client <= 0 || client >= MAX_CLIENTS || !text) return empty_reply;
    size_t len = strlen(text) + 1, sent = 0;
    while (sent < len) {
        ssize_t n = send(client, text + sent, len - sent, 0);
        if (n <= 0) return empty_reply;
        sent += (size_t)n;
    }
    size_t cap = 256, got = 0;
    char *buf = malloc(cap);
    for (;;) {
        char c;
        ssize_t n = recv(client, &c, 1, 0);
        if (n <= 0) { buf[got] = 0; break; }
        if (got + 1 >= cap) buf = realloc(buf, cap *= 2);
        buf[got++] = c;
        if (c == 0) break;
    }
    free(replies[client]);
    replies[client] = buf;
    return buf;
}
