/* Stand-in for the vendor's native WSUtilities.dll (customization file reader and URL opener),
 * for Mono on Linux (mapped with <dllmap dll="WSUtilities.dll" target="libWSUtilities.so"/>).
 * Strings arrive as UTF-8 (Mono marshals LPTStr that way on Linux).
 *
 * The customization file is plain XML; items outside a <Language> apply to every language, items
 * inside one override them for that language:
 *   <Customize>
 *     <Setting Name="PID">1234</Setting>
 *     <Language Name="ENG">
 *       <URL Name="OrderPage">https://shop.example/buy</URL>
 *       <Setting Name="EnableUpdate">true</Setting>
 *     </Language>
 *   </Customize>
 * WSOpenURLW hands the link to the desktop's opener (xdg-open, found on PATH); mode 1 (hidden)
 * discards the opener's output. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <fcntl.h>
#include <spawn.h>
#include <sys/wait.h>

extern char **environ;

typedef struct { char *lang, *kind, *name, *value; } item_t;

static item_t *items;
static int item_count;

typedef struct { int type; char *kind; char *lang; int next; } enumerator_t;

static void clear_items(void)
{
    for (int i = 0; i < item_count; i++) {
        free(items[i].lang); free(items[i].kind); free(items[i].name); free(items[i].value);
    }
    free(items);
    items = NULL;
    item_count = 0;
}

static char *dup_n(const char *s, size_t n)
{
    char *r = malloc(n + 1);
    memcpy(r, s, n);
    r[n] = 0;
    return r;
}

/* Decodes the five XML entities and numeric ASCII references in place and trims white space. */
static char *decode(char *s)
{
    static const char *ent[] = { "&amp;", "&", "&lt;", "<", "&gt;", ">", "&quot;", "\"", "&apos;", "'" };
    char *w = s;
    for (char *r = s; *r;) {
        int done = 0;
        if (*r == '&') {
            for (int i = 0; i < 10; i += 2) {
                size_t n = strlen(ent[i]);
                if (strncmp(r, ent[i], n) == 0) { *w++ = ent[i + 1][0]; r += n; done = 1; break; }
            }
            if (!done && r[1] == '#') {
                char *e;
                long c = r[2] == 'x' ? strtol(r + 3, &e, 16) : strtol(r + 2, &e, 10);
                if (*e == ';' && c > 0 && c < 128) { *w++ = (char)c; r = e + 1; done = 1; }
            }
        }
        if (!done) *w++ = *r++;
    }
    *w = 0;
    char *b = s;
    while (*b == ' ' || *b == '\t' || *b == '\r' || *b == '\n') b++;
    size_t n = strlen(b);
    while (n && (b[n - 1] == ' ' || b[n - 1] == '\t' || b[n - 1] == '\r' || b[n - 1] == '\n')) n--;
    memmove(s, b, n);
    s[n] = 0;
    return s;
}

/* Value of attribute Name="..." in a start tag s[0..n), or NULL. */
static char *name_attr(const char *s, size_t n)
{
    for (size_t i = 0; i + 5 < n; i++) {
        if (strncasecmp(s + i, "Name", 4) == 0 && (s[i - 1] == ' ' || s[i - 1] == '\t' || s[i - 1] == '\n')) {
            size_t j = i + 4;
            while (j < n && (s[j] == ' ' || s[j] == '=')) j++;
            if (j < n && (s[j] == '"' || s[j] == '\'')) {
                char q = s[j];
                const char *e = memchr(s + j + 1, q, n - j - 1);
                if (e) return decode(dup_n(s + j + 1, e - s - j - 1));
            }
        }
    }
    return NULL;
}

int LoadCustomizeXMLFileW(const char *fileName)
{
    if (!fileName) return 0;
    FILE *f = fopen(fileName, "rb");
    if (!f) return 0;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(size + 1);
    size_t got = fread(text, 1, size, f);
    fclose(f);
    text[got] = 0;
    if (!strstr(text, "<Customize")) { free(text); return 0; }

    clear_items();
    char *lang = NULL;
    for (char *p = strchr(text, '<'); p; p = strchr(p, '<')) {
        if (strncmp(p, "<!--", 4) == 0) { char *e = strstr(p, "-->"); p = e ? e + 3 : p + 4; continue; }
        char *end = strchr(p, '>');
        if (!end) break;
        size_t n = end - p;
        if (p[1] == '/') {
            if (strncasecmp(p + 2, "Language", 8) == 0) { free(lang); lang = NULL; }
        } else if (strncasecmp(p + 1, "Language", 8) == 0) {
            free(lang);
            lang = name_attr(p, n);
        } else if (strncasecmp(p + 1, "URL", 3) == 0 || strncasecmp(p + 1, "Setting", 7) == 0) {
            char *kind = dup_n(p + 1, p[1] == 'U' || p[1] == 'u' ? 3 : 7);
            char *name = name_attr(p, n);
            char *value;
            if (end[-1] == '/') {
                value = strdup("");
            } else {
                char *close = strchr(end + 1, '<');
                value = decode(dup_n(end + 1, close ? (size_t)(close - end - 1) : strlen(end + 1)));
            }
            if (name) {
                items = realloc(items, (item_count + 1) * sizeof(item_t));
                items[item_count].lang = lang ? strdup(lang) : NULL;
                items[item_count].kind = kind;
                items[item_count].name = name;
                items[item_count].value = value;
                item_count++;
            } else {
                free(kind); free(value);
            }
        }
        p = end + 1;
    }
    free(lang);
    free(text);
    return 1;
}

/* The item for the language, else the one for every language. */
static item_t *find(const char *name, const char *language)
{
    item_t *common = NULL;
    for (int i = 0; name && i < item_count; i++) {
        if (strcmp(items[i].name, name) != 0) continue;
        if (!items[i].lang) common = &items[i];
        else if (language && strcasecmp(items[i].lang, language) == 0) return &items[i];
    }
    return common;
}

static void copy_out(char *buf, int64_t size, const char *s)
{
    if (!buf || size <= 0) return;
    size_t n = strlen(s);
    if ((int64_t)n >= size) n = size - 1;
    memcpy(buf, s, n);
    buf[n] = 0;
}

int ReadCustomizeInfoW(const char *name, const char *language, char *value, int64_t valueSize,
                       char *type, int64_t typeSize)
{
    item_t *it = find(name, language);
    if (!it) return 0;
    copy_out(value, valueSize, it->value);
    copy_out(type, typeSize, it->kind);
    return 1;
}

int ReadCustomizeBoolInfoW(const char *name, const char *language)
{
    item_t *it = find(name, language);
    if (!it) return 0;
    return strcasecmp(it->value, "true") == 0 || strcmp(it->value, "1") == 0 || strcasecmp(it->value, "yes") == 0;
}

/* type 0: language names; 1: setting names; 2: URL names (valueType, if given, filters by kind). */
void *CustomizeNameEnumeratorW(int type, const char *valueType, const char *language)
{
    enumerator_t *e = calloc(1, sizeof *e);
    e->type = type;
    e->kind = strdup(type == 1 ? "Setting" : type == 2 ? "URL" : (valueType ? valueType : ""));
    e->lang = language ? strdup(language) : NULL;
    return e;
}

int EnumerateCustomizeNameW(void *handle, char *value, int64_t valueSize)
{
    enumerator_t *e = handle;
    if (!e) return 0;
    for (; e->next < item_count; e->next++) {
        item_t *it = &items[e->next];
        const char *out = NULL;
        int seen = 0;
        if (e->type == 0) {
            if (!it->lang) continue;
            for (int j = 0; j < e->next && !seen; j++) seen = items[j].lang && strcasecmp(items[j].lang, it->lang) == 0;
            out = it->lang;
        } else {
            if (strcasecmp(it->kind, e->kind) != 0) continue;
            if (it->lang && (!e->lang || strcasecmp(it->lang, e->lang) != 0)) continue;
            for (int j = 0; j < e->next && !seen; j++)
                seen = strcmp(items[j].name, it->name) == 0 && strcasecmp(items[j].kind, e->kind) == 0 &&
                       (!items[j].lang || (e->lang && strcasecmp(items[j].lang, e->lang) == 0));
            out = it->name;
        }
        if (seen) continue;
        copy_out(value, valueSize, out);
        e->next++;
        return 1;
    }
    return 0;
}

void ReleaseCustomizeNameEnumerator(void *handle)
{
    enumerator_t *e = handle;
    if (!e) return;
    free(e->kind);
    free(e->lang);
    free(e);
}

int WSOpenURLW(const char *url, int openMode)
{
    if (!url || !*url) return 0;
    posix_spawn_file_actions_t fa;
    posix_spawn_file_actions_init(&fa);
    if (openMode == 1) {
        posix_spawn_file_actions_addopen(&fa, 1, "/dev/null", O_WRONLY, 0);
        posix_spawn_file_actions_addopen(&fa, 2, "/dev/null", O_WRONLY, 0);
    }
    char *argv[] = { "xdg-open", (char *)url, NULL };
    pid_t pid;
    int rc = posix_spawnp(&pid, "xdg-open", &fa, NULL, argv, environ);
    posix_spawn_file_actions_destroy(&fa);
    if (rc != 0) return 0;
    int status = 0;
    if (waitpid(pid, &status, 0) < 0) return 0;
    return WIFEXITED(status) && WEXITSTATUS(status) == 0;
}
