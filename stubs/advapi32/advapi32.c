/*
 * Stand-in for the service manager calls of Windows' advapi32.dll, for programs run under Mono on
 * Linux: OpenSCManagerW, OpenService, QueryServiceConfig, ChangeServiceConfig (the start type) and
 * CloseServiceHandle.
 * The registered services are those of the service manager stand-in (stubs/ServiceManager): a file
 * named by the service in $SERVICE_MANAGER_DIR or /var/lib/service-manager, one line
 * "<state> <start type>". Only the start type is kept; the other settings are not.
 * OpenService and QueryServiceConfig take UTF-8 strings (CharSet.Auto under Mono outside Windows).
 * Built by advapi32.targets into libadvapi32.so and mapped with <dllmap dll="advapi32.dll" ...>.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SERVICE_NO_CHANGE 0xFFFFFFFFu

typedef struct {
    uint32_t serviceType, startType, errorControl;
    char *binaryPathName, *loadOrderGroup;
    uint32_t tagId;
    char *dependencies, *serviceStartName, *displayName;
} query_service_config_t;

typedef struct {
    char path[4096];
    const char *name;
} service_t;

static const char *folder(void)
{
    const char *dir = getenv("SERVICE_MANAGER_DIR");
    return dir ? dir : "/var/lib/service-manager";
}

static int read_service(service_t *s, char *state, unsigned *start)
{
    FILE *f = fopen(s->path, "r");
    if (!f)
        return 0;
    int n = fscanf(f, "%31s %u", state, start);
    fclose(f);
    if (n == 2)
        return 1;
    errno = EINVAL;
    return 0;
}

/* The handle of the service manager: no state of its own. */
static char manager;

void *OpenSCManagerW(const uint16_t *machineName, const uint16_t *databaseName, uint32_t access)
{
    return &manager;
}

void *OpenService(void *manager, const char *name, uint32_t access)
{
    service_t *s = calloc(1, sizeof *s);
    snprintf(s->path, sizeof s->path, "%s/%s", folder(), name);
    char state[32];
    unsigned start;
    if (!read_service(s, state, &start)) {
        free(s);
        return NULL;
    }
    s->name = strrchr(s->path, '/') + 1;
    return s;
}

int QueryServiceConfig(service_t *s, query_service_config_t *config, int size, int *needed)
{
    char state[32];
    unsigned start;
    if (!read_service(s, state, &start))
        return 0;
    *needed = (int)(sizeof *config + 1 + strlen(s->name) + 1);
    if (size < *needed) {
        errno = ENOMEM;
        return 0;
    }
    char *empty = (char *)(config + 1);
    *empty = 0;
    config->serviceType = 0x10; /* a service in its own process */
    config->startType = start;
    config->errorControl = 1;
    config->binaryPathName = config->loadOrderGroup = config->dependencies = config->serviceStartName = empty;
    config->tagId = 0;
    config->displayName = strcpy(empty + 1, s->name);
    return 1;
}

int ChangeServiceConfig(service_t *s, uint32_t serviceType, uint32_t startType, uint32_t errorControl,
                        const uint16_t *binaryPathName, const uint16_t *loadOrderGroup, uint32_t *tagId,
                        const uint16_t *dependencies, const uint16_t *serviceStartName,
                        const uint16_t *password, const uint16_t *displayName)
{
    char state[32];
    unsigned start;
    if (!read_service(s, state, &start))
        return 0;
    if (startType == SERVICE_NO_CHANGE)
        return 1;
    FILE *f = fopen(s->path, "w");
    if (!f)
        return 0;
    fprintf(f, "%s %u\n", state, startType);
    return fclose(f) == 0;
}

/* Frees a service handle; the service manager's handle has nothing to free. */
int CloseServiceHandle(void *handle)
{
    if (handle != &manager)
        free(handle);
    return 1;
}
