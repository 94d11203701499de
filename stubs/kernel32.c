/*
 * Stand-in for the two INI functions of Windows' kernel32 that Options calls, for Mono on Linux:
 * built into libkernel32.so, which [DllImport("kernel32")] finds beside the calling assembly.
 * A file holds "[section]" and "key=value" lines; section and key names match without regard to
 * case, and a backslash in a path is a folder separator.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define MAX_PATH_LEN 4096

/* Copies path into file with every backslash turned into a slash. */
static void unix_path(const char *path, char *file)
{
    snprintf(file, MAX_PATH_LEN, "%s", path);
    for (char *p = file; *p; p++)
        if (*p == '\\')
            *p = '/';
}

/* Creates every missing folder on the way to file. */
static void make_parent_dirs(char *file)
{
    for (char *p = file + 1; *p; p++)
        if (*p == '/')
        {
            *p = '\0';
            mkdir(file, 0755);
            *p = '/';
        }
}

/* Reads a whole file into a NUL-terminated buffer; NULL when it cannot be read. */
static char *read_all(const char *file)
{
    FILE *f = fopen(file, "rb");
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(n + 1);
    text[fread(text, 1, n, f)] = '\0';
    fclose(f);
    return text;
}

/* Length of the line at p, without its line ending. */
static size_t line_len(const char *p)
{
    return strcspn(p, "\r\n");
}

/* Start of the line after the one at p. */
static const char *next_line(const char *p)
{
    p += line_len(p);
    if (*p == '\r')
        p++;
    if (*p == '\n')
        p++;
    return p;
}

static int same_name(const char *s, size_t len, const char *name)
{
    return strlen(name) == len && strncasecmp(s, name, len) == 0;
}

/*
 * Looks up key in section. Returns 1 and points *value at the key's value when it is there.
 * *section_end points just past the section's last line, or is NULL when there is no section.
 */
static int find_key(const char *text, const char *section, const char *key,
                    const char **value, const char **section_end)
{
    int in_section = 0;
    *section_end = NULL;
    for (const char *p = text; *p; p = next_line(p))
    {
        size_t len = line_len(p);
        if (len >= 2 && p[0] == '[' && p[len - 1] == ']')
        {
            in_section = same_name(p + 1, len - 2, section);
            if (in_section)
                *section_end = next_line(p);
            continue;
        }
        if (!in_section)
            continue;
        *section_end = next_line(p);
        const char *eq = memchr(p, '=', len);
        if (eq && same_name(p, eq - p, key))
        {
            *value = eq + 1;
            return 1;
        }
    }
    return 0;
}

/*
 * Copies the key's value, or def where the file, section or key is missing, into ret, cut to
 * size - 1 characters. Returns the number of characters copied.
 */
int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char file[MAX_PATH_LEN];
    unix_path(path, file);
    char *text = read_all(file);
    const char *value = def, *section_end;
    size_t len = strlen(def);
    if (text && find_key(text, section, key, &value, &section_end))
        len = line_len(value);
    if (len > (size_t)size - 1)
        len = size - 1;
    memcpy(ret, value, len);
    ret[len] = '\0';
    free(text);
    return (int)len;
}

/*
 * Replaces the key's value, or adds the key at the end of its section, or adds the section and
 * the key at the end of the file; creates the file and its folders. Returns 0 when the file
 * cannot be written.
 */
long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *path)
{
    char file[MAX_PATH_LEN];
    unix_path(path, file);
    make_parent_dirs(file);
    char *text = read_all(file);
    if (!text)
        text = calloc(1, 1);
    const char *value, *section_end;
    int found = find_key(text, section, key, &value, &section_end);
    FILE *f = fopen(file, "wb");
    if (!f)
    {
        free(text);
        return 0;
    }
    if (found)
    {
        fwrite(text, 1, value - text, f);
        fputs(val, f);
        fputs(value + line_len(value), f);
    }
    else if (section_end)
    {
        fwrite(text, 1, section_end - text, f);
        if (section_end[-1] != '\n')
            fputc('\n', f);
        fprintf(f, "%s=%s\n", key, val);
        fputs(section_end, f);
    }
    else
    {
        fputs(text, f);
        if (*text && text[strlen(text) - 1] != '\n')
            fputc('\n', f);
        fprintf(f, "[%s]\n%s=%s\n", section, key, val);
    }
    fclose(f);
    free(text);
    return 1;
}
