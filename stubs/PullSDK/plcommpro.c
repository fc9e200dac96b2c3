/*
 * Stand-in for the access-control panel's native pull SDK library "plcommpro" (plcommpro.dll on
 * Windows; built here as libplcommpro.so, which Mono finds from DevServer's DllImport).
 * It is a plain device that keeps every table in this process's memory: nothing goes over a
 * network or serial line, and any parameter string that names a protocol gives a handle.
 * SetDeviceData stores rows sent as CRLF lines of tab-separated Key=Value pairs. GetDeviceData
 * zero-fills the buffer and writes a header line of the field names (those asked for, or with
 * "*" every field the table's rows have had since it was last empty), then one comma-separated
 * line per row (CRLF, whole rows while they fit), and returns the row count. A filter or a
 * condition is Key=Value pairs (tab or comma separated) that must all match. DeleteDeviceData
 * takes one condition per line; an empty condition deletes every row. Results below 0 are errors.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { int n; char **keys, **vals; } Row;
typedef struct Table { char *name; int nfields, nrows; char **fields; Row *rows; struct Table *next; } Table;

static Table *tables;
static intptr_t connections;

/* Splits s at any of seps into its non-empty pieces; returns their count. */
static int split(const char *s, const char *seps, char ***out)
{
    int n = 0;
    *out = NULL;
    while (s && *s) {
        size_t len = strcspn(s, seps);
        if (len > 0) {
            *out = realloc(*out, (n + 1) * sizeof(char *));
            (*out)[n++] = strndup(s, len);
        }
        s += len;
        if (*s) s++;
    }
    return n;
}

static void freelist(char **list, int n)
{
    for (int i = 0; i < n; i++) free(list[i]);
    free(list);
}

static Table *find(const char *name, int create)
{
    Table *t;
    for (t = tables; t; t = t->next)
        if (strcasecmp(t->name, name) == 0) return t;
    if (!create) return NULL;
    t = calloc(1, sizeof(Table));
    t->name = strdup(name);
    t->next = tables;
    return tables = t;
}

static const char *get(const Row *r, const char *key, size_t keylen)
{
    for (int i = 0; i < r->n; i++)
        if (strlen(r->keys[i]) == keylen && strncasecmp(r->keys[i], key, keylen) == 0) return r->vals[i];
    return NULL;
}

/* True when the row holds every Key=Value condition. */
static int match(const Row *r, char **conds, int n)
{
    for (int i = 0; i < n; i++) {
        const char *eq = strchr(conds[i], '='), *v;
        if (!eq || !(v = get(r, conds[i], eq - conds[i])) || strcmp(v, eq + 1) != 0) return 0;
    }
    return 1;
}

static int put(char **p, const char *end, const char *s)
{
    size_t len = strlen(s);
    if (*p + len > end) return 0;
    memcpy(*p, s, len);
    *p += len;
    return 1;
}

/* Writes the header (r NULL) or a row as one CRLF line; writes nothing when it does not fit. */
static int writeline(char **p, const char *end, const Row *r, char **fields, int nfields)
{
    char *start = *p;
    int ok = 1;
    for (int j = 0; j < nfields && ok; j++) {
        const char *v = r ? get(r, fields[j], strlen(fields[j])) : fields[j];
        ok = (j == 0 || put(p, end, ",")) && put(p, end, v ? v : "");
    }
    if (ok && put(p, end, "\r\n")) return 1;
    memset(start, 0, *p - start);
    *p = start;
    return 0;
}

void *Connect(const char *parameters)
{
    return parameters && strstr(parameters, "protocol=") ? (void *)++connections : NULL;
}

void Disconnect(void *h)
{
    (void)h;
}

int SetDeviceData(void *h, const char *table, const char *data, const char *options)
{
    char **lines, **pairs;
    int nlines, npairs, i, j, f;
    Table *t;
    if (!h || !table) return -1;
    t = find(table, 1);
    nlines = split(data, "\r\n", &lines);
    for (i = 0; i < nlines; i++) {
        Row r = { 0, NULL, NULL };
        npairs = split(lines[i], "\t", &pairs);
        r.keys = calloc(npairs, sizeof(char *));
        r.vals = calloc(npairs, sizeof(char *));
        for (j = 0; j < npairs; j++) {
            char *eq = strchr(pairs[j], '=');
            if (!eq) continue;
            r.keys[r.n] = strndup(pairs[j], eq - pairs[j]);
            r.vals[r.n] = strdup(eq + 1);
            for (f = 0; f < t->nfields && strcasecmp(t->fields[f], r.keys[r.n]) != 0; f++);
            if (f == t->nfields) {
                t->fields = realloc(t->fields, (t->nfields + 1) * sizeof(char *));
                t->fields[t->nfields++] = strdup(r.keys[r.n]);
            }
            r.n++;
        }
        freelist(pairs, npairs);
        t->rows = realloc(t->rows, (t->nrows + 1) * sizeof(Row));
        t->rows[t->nrows++] = r;
    }
    freelist(lines, nlines);
    return 0;
}

int GetDeviceData(void *h, char *buffer, int size, const char *table, const char *fieldnames,
                  const char *filter, const char *options)
{
    Table *t;
    char **fields, **conds, *p = buffer;
    int nfields, nconds, count = 0, own, i;
    if (!h || !buffer || size <= 0 || !table) return -1;
    memset(buffer, 0, size);
    if (!(t = find(table, 0))) return 0;
    own = fieldnames && *fieldnames && strcmp(fieldnames, "*") != 0;
    if (own) nfields = split(fieldnames, "\t,", &fields);
    else { fields = t->fields; nfields = t->nfields; }
    nconds = split(filter, "\t,", &conds);
    /* size - 1 keeps at least one zero after the text. */
    if (writeline(&p, buffer + size - 1, NULL, fields, nfields))
        for (i = 0; i < t->nrows; i++)
            if (match(&t->rows[i], conds, nconds)) {
                if (!writeline(&p, buffer + size - 1, &t->rows[i], fields, nfields)) break;
                count++;
            }
    if (own) freelist(fields, nfields);
    freelist(conds, nconds);
    return count;
}

int GetDeviceDataCount(void *h, const char *table, const char *filter, const char *options)
{
    Table *t;
    char **conds;
    int nconds, count = 0, i;
    if (!h || !table) return -1;
    if (!(t = find(table, 0))) return 0;
    nconds = split(filter, "\t,", &conds);
    for (i = 0; i < t->nrows; i++) count += match(&t->rows[i], conds, nconds);
    freelist(conds, nconds);
    return count;
}

int DeleteDeviceData(void *h, const char *table, const char *data, const char *options)
{
    Table *t;
    char **lines, ***conds;
    int nlines, *nconds, i, j, kept = 0, hit;
    if (!h || !table) return -1;
    if (!(t = find(table, 0))) return 0;
    nlines = split(data, "\r\n", &lines);
    conds = calloc(nlines + 1, sizeof(char **));
    nconds = calloc(nlines + 1, sizeof(int));
    for (j = 0; j < nlines; j++) nconds[j] = split(lines[j], "\t,", &conds[j]);
    for (i = 0; i < t->nrows; i++) {
        hit = nlines == 0;
        for (j = 0; j < nlines && !hit; j++) hit = match(&t->rows[i], conds[j], nconds[j]);
        if (hit) {
            freelist(t->rows[i].keys, t->rows[i].n);
            freelist(t->rows[i].vals, t->rows[i].n);
        } else {
            t->rows[kept++] = t->rows[i];
        }
    }
    if ((t->nrows = kept) == 0) {
        freelist(t->fields, t->nfields);
        t->fields = NULL;
        t->nfields = 0;
    }
    for (j = 0; j < nlines; j++) freelist(conds[j], nconds[j]);
    free(conds);
    free(nconds);
    freelist(lines, nlines);
    return 0;
}
