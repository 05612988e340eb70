/*
 * Stand-in for the private-profile (INI file) calls of Windows' kernel32.dll, for programs run
 * under Mono on Linux: GetPrivateProfileString, GetPrivateProfileInt and WritePrivateProfileString, with kernel32's
 * rules (section and key names match without regard to case and surrounding blanks; values are
 * trimmed and lose one pair of enclosing quotes; a NULL section or key lists the names; writing a
 * NULL value deletes the key, a NULL key the section; lines are written with CRLF).
 * Built by kernel32.targets into libkernel32.so and mapped with <dllmap dll="kernel32" ...>.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct {
    char **lines;
    int count;
} ini_t;

static void ini_free(ini_t *ini)
{
    for (int i = 0; i < ini->count; i++)
        free(ini->lines[i]);
    free(ini->lines);
    ini->lines = NULL;
    ini->count = 0;
}

static void ini_insert(ini_t *ini, int at, const char *text)
{
    ini->lines = realloc(ini->lines, sizeof(char *) * (ini->count + 1));
    memmove(ini->lines + at + 1, ini->lines + at, sizeof(char *) * (ini->count - at));
    ini->lines[at] = strdup(text);
    ini->count++;
}

static void ini_remove(ini_t *ini, int at)
{
    free(ini->lines[at]);
    memmove(ini->lines + at, ini->lines + at + 1, sizeof(char *) * (ini->count - at - 1));
    ini->count--;
}

/* Reads the file as lines without their CR/LF; a missing file gives no lines. */
static int ini_load(const char *path, ini_t *ini)
{
    ini->lines = NULL;
    ini->count = 0;
    FILE *f = fopen(path, "rb");
    if (!f)
        return 0;
    char *buf = NULL;
    size_t len = 0, cap = 0;
    int c;
    for (;;) {
        c = fgetc(f);
        if (c == EOF || c == '\n') {
            if (c == EOF && len == 0)
                break;
            if (len > 0 && buf[len - 1] == '\r')
                len--;
            if (len + 1 > cap)
                buf = realloc(buf, cap = len + 1);
            buf[len] = 0;
            /* a UTF-8 byte order mark on the first line is not part of the text */
            ini_insert(ini, ini->count, (ini->count == 0 && len >= 3 && memcmp(buf, "\xEF\xBB\xBF", 3) == 0) ? buf + 3 : buf);
            len = 0;
            if (c == EOF)
                break;
            continue;
        }
        if (len + 1 >= cap)
            buf = realloc(buf, cap = cap ? cap * 2 : 128);
        buf[len++] = (char)c;
    }
    free(buf);
    fclose(f);
    return 1;
}

static int ini_save(const char *path, ini_t *ini)
{
    FILE *f = fopen(path, "wb");
    if (!f)
        return 0;
    for (int i = 0; i < ini->count; i++)
        fprintf(f, "%s\r\n", ini->lines[i]);
    return fclose(f) == 0;
}

/* Copies s[0..n) without leading and trailing blanks into a new string. */
static char *trimmed(const char *s, size_t n)
{
    while (n > 0 && isspace((unsigned char)*s)) {
        s++;
        n--;
    }
    while (n > 0 && isspace((unsigned char)s[n - 1]))
        n--;
    char *r = malloc(n + 1);
    memcpy(r, s, n);
    r[n] = 0;
    return r;
}

/* Section name of a "[name]" line (caller frees), or NULL. */
static char *section_of(const char *line)
{
    const char *p = line;
    while (isspace((unsigned char)*p))
        p++;
    if (*p != '[')
        return NULL;
    const char *end = strchr(p, ']');
    if (!end)
        return NULL;
    return trimmed(p + 1, (size_t)(end - p - 1));
}

/* Key of a "key=value" line (caller frees), or NULL for blank, comment and section lines. */
static char *key_of(const char *line, const char **value)
{
    const char *p = line;
    while (isspace((unsigned char)*p))
        p++;
    if (*p == 0 || *p == ';' || *p == '[')
        return NULL;
    const char *eq = strchr(p, '=');
    if (value)
        *value = eq ? eq + 1 : p + strlen(p);
    return trimmed(p, eq ? (size_t)(eq - p) : strlen(p));
}

static int name_equals(const char *a, const char *b)
{
    char *ta = trimmed(a, strlen(a)), *tb = trimmed(b, strlen(b));
    int r = strcasecmp(ta, tb) == 0;
    free(ta);
    free(tb);
    return r;
}

/* Index of the "[section]" line, or -1. */
static int find_section(ini_t *ini, const char *section)
{
    for (int i = 0; i < ini->count; i++) {
        char *s = section_of(ini->lines[i]);
        int hit = s && name_equals(s, section);
        free(s);
        if (hit)
            return i;
    }
    return -1;
}

/* One past the last line of the section that starts at line `start`. */
static int section_end(ini_t *ini, int start)
{
    int i = start + 1;
    while (i < ini->count) {
        char *s = section_of(ini->lines[i]);
        free(s);
        if (s)
            break;
        i++;
    }
    return i;
}

/* Appends a double-NUL-terminated list entry, truncating as kernel32 does; returns new length. */
static size_t list_add(char *out, size_t size, size_t used, const char *name, int *full)
{
    size_t n = strlen(name);
    if (*full || size < 2)
        return used;
    if (used + n + 2 > size) {
        n = size - used - 2;
        *full = 1;
    }
    memcpy(out + used, name, n);
    used += n;
    out[used++] = 0;
    return used;
}

uint32_t GetPrivateProfileString(const char *section, const char *key, const char *def,
                                 char *out, uint32_t size, const char *path)
{
    if (!out || size == 0)
        return 0;
    ini_t ini;
    ini_load(path, &ini);

    if (!section || !key) {
        size_t used = 0;
        int full = 0;
        if (!section) {
            for (int i = 0; i < ini.count; i++) {
                char *s = section_of(ini.lines[i]);
                if (s)
                    used = list_add(out, size, used, s, &full);
                free(s);
            }
        } else {
            int at = find_section(&ini, section);
            if (at >= 0) {
                int end = section_end(&ini, at);
                for (int i = at + 1; i < end; i++) {
                    char *k = key_of(ini.lines[i], NULL);
                    if (k)
                        used = list_add(out, size, used, k, &full);
                    free(k);
                }
            }
        }
        ini_free(&ini);
        if (used == 0) {
            out[0] = 0;
            if (size > 1)
                out[1] = 0;
            return 0;
        }
        out[used < size ? used : size - 1] = 0;
        return full ? size - 2 : (uint32_t)(used);
    }

    char *value = NULL;
    int at = find_section(&ini, section);
    if (at >= 0) {
        int end = section_end(&ini, at);
        for (int i = at + 1; i < end && !value; i++) {
            const char *v;
            char *k = key_of(ini.lines[i], &v);
            if (k && name_equals(k, key)) {
                value = trimmed(v, strlen(v));
                size_t n = strlen(value);
                if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) {
                    memmove(value, value + 1, n - 2);
                    value[n - 2] = 0;
                }
            }
            free(k);
        }
    }
    ini_free(&ini);
    if (!value) {
        /* the default loses its trailing blanks */
        const char *d = def ? def : "";
        size_t n = strlen(d);
        while (n > 0 && d[n - 1] == ' ')
            n--;
        value = malloc(n + 1);
        memcpy(value, d, n);
        value[n] = 0;
    }
    size_t n = strlen(value);
    if (n > size - 1)
        n = size - 1;
    memcpy(out, value, n);
    out[n] = 0;
    free(value);
    return (uint32_t)n;
}

int64_t WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    if (!section)
        return 0;
    ini_t ini;
    ini_load(path, &ini);
    int at = find_section(&ini, section);

    if (!key) {
        if (at >= 0) {
            int end = section_end(&ini, at);
            while (end-- > at)
                ini_remove(&ini, at);
        }
    } else if (at < 0) {
        if (value) {
            size_t n = strlen(section) + 3;
            char *line = malloc(n);
            snprintf(line, n, "[%s]", section);
            ini_insert(&ini, ini.count, line);
            free(line);
            n = strlen(key) + strlen(value) + 2;
            line = malloc(n);
            snprintf(line, n, "%s=%s", key, value);
            ini_insert(&ini, ini.count, line);
            free(line);
        }
    } else {
        int end = section_end(&ini, at), found = -1, last = at;
        for (int i = at + 1; i < end; i++) {
            char *k = key_of(ini.lines[i], NULL);
            if (k) {
                last = i;
                if (found < 0 && name_equals(k, key))
                    found = i;
            }
            free(k);
        }
        if (found >= 0)
            ini_remove(&ini, found);
        if (value) {
            size_t n = strlen(key) + strlen(value) + 2;
            char *line = malloc(n);
            snprintf(line, n, "%s=%s", key, value);
            ini_insert(&ini, found >= 0 ? found : last + 1, line);
            free(line);
        }
    }
    int ok = ini_save(path, &ini);
    ini_free(&ini);
    return ok;
}

/* GetPrivateProfileInt: the value's leading decimal digits (an optional '-' first); the default
 * when the key is missing, 0 when the value does not start with a number. */
uint32_t GetPrivateProfileInt(const char *section, const char *key, int32_t def, const char *path)
{
    char buf[64];
    if (!section || !key)
        return (uint32_t)def;
    uint32_t n = GetPrivateProfileString(section, key, "\x01", buf, sizeof buf, path);
    if (n == 1 && buf[0] == '\x01')
        return (uint32_t)def;
    return (uint32_t)strtol(buf, NULL, 10);
}
