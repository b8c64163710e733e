/* Stand-in for the Windows API on Linux: the two profile functions of kernel32.dll that CommINI
   imports, GetPrivateProfileString and WritePrivateProfileString, over a plain INI file.
   DorvoTra.Common builds it with gcc into kernel32.dll.so, the name .NET probes for "kernel32.dll". */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define LINE 4096

/* The whole file as a string; "" when there is no file. */
static char *read_all(const char *file)
{
    FILE *f = fopen(file, "rb");
    long size = 0;
    char *text;
    if (f) { fseek(f, 0, SEEK_END); size = ftell(f); rewind(f); }
    text = malloc(size + 1);
    if (f) { size = (long)fread(text, 1, size, f); fclose(f); }
    text[size] = '\0';
    return text;
}

/* Copies s[0..n) into out without the spaces around it, cut to LINE-1 characters. */
static void trim_copy(const char *s, size_t n, char *out)
{
    while (n > 0 && isspace((unsigned char)*s)) { s++; n--; }
    while (n > 0 && isspace((unsigned char)s[n - 1])) n--;
    if (n > LINE - 1) n = LINE - 1;
    memmove(out, s, n);
    out[n] = '\0';
}

/* 1 for a [section] line, 2 for a key=value line, else 0; name and value come trimmed. */
static int parse_line(const char *line, size_t len, char *name, char *value)
{
    const char *eq = memchr(line, '=', len);
    char *close;
    trim_copy(line, len, name);
    if (name[0] == '[' && (close = strchr(name, ']')) != NULL) {
        trim_copy(name + 1, close - name - 1, name);
        return 1;
    }
    if (!eq) return 0;
    trim_copy(line, eq - line, name);
    trim_copy(eq + 1, len - (eq + 1 - line), value);
    return 2;
}

/* Looks for key in section app. Found: 1, with the key's line in *at and *len and its value.
   Else 0, with *at where a new key of the section goes, or NULL when there is no such section. */
static int find_key(const char *text, const char *app, const char *key,
                    const char **at, size_t *len, char *value)
{
    char name[LINE], val[LINE];
    const char *line = text;
    int insec = 0;
    *at = NULL;
    while (*line) {
        const char *end = strchr(line, '\n');
        size_t n = end ? (size_t)(end - line + 1) : strlen(line);
        switch (parse_line(line, n, name, val)) {
        case 1:
            if (insec) return 0;
            insec = strcasecmp(name, app) == 0;
            if (insec) *at = line + n;
            break;
        case 2:
            if (insec && strcasecmp(name, key) == 0) {
                *at = line; *len = n; strcpy(value, val);
                return 1;
            }
            if (insec) *at = line + n;
            break;
        }
        line += n;
    }
    return 0;
}

long GetPrivateProfileString(const char *app, const char *key, const char *def,
                             char *ret, int size, const char *file)
{
    char *text = read_all(file), value[LINE];
    const char *at;
    size_t len, n;
    const char *src = find_key(text, app, key, &at, &len, value) ? value : def;
    if (size <= 0) { free(text); return 0; }
    n = strlen(src);
    if (n > (size_t)size - 1) n = size - 1;
    memcpy(ret, src, n);
    ret[n] = '\0';
    free(text);
    return (long)n;
}

long WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    char *text = read_all(file), old[LINE];
    const char *at;
    size_t len = 0;
    int found = find_key(text, app, key, &at, &len, old);
    FILE *out = fopen(file, "w");
    if (!out) { free(text); return 0; }
    if (!at) {
        fputs(text, out);
        if (*text && text[strlen(text) - 1] != '\n') fputc('\n', out);
        fprintf(out, "[%s]\n%s=%s\n", app, key, value);
    } else {
        fwrite(text, 1, at - text, out);
        if (at > text && at[-1] != '\n') fputc('\n', out);
        fprintf(out, "%s=%s\n", key, value);
        fputs(at + (found ? len : 0), out);
    }
    fclose(out);
    free(text);
    return 1;
}
