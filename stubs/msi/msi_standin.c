/*
 * STAND-IN for msi.dll, the Windows Installer engine. This is NOT the real thing.
 *
 * It lets the installer custom actions (PMInstall) run under mono on Linux. The DTF
 * assembly Microsoft.Deployment.WindowsInstaller.dll (NuGet package `wix` 3.14.1,
 * tools/sdk/) P/Invokes "msi.dll"; this library answers exactly the calls that DTF's
 * Session makes for the members the custom actions use:
 *
 *   session[name] get/set      -> MsiGetPropertyW / MsiSetPropertyW (exported as MsiGetProperty,
 *                                 MsiSetProperty: DTF declares CharSet.Unicode without ExactSpelling,
 *                                 and mono tries the plain name first)
 *   session.Log(...)           -> MsiCreateRecord, MsiRecordGetFieldCount, MsiRecordSetString,
 *                                 MsiProcessMessage (INSTALLMESSAGE_INFO: field 0 is written to
 *                                 stdout as one line, verbatim; no [property] formatting)
 *   session.GetMode/SetMode    -> MsiGetMode / MsiSetMode (any mode bit 0..31 can be set)
 *   handle disposal            -> MsiCloseHandle
 *
 * and the database calls of the library's MSIHelpers.SetMSIProperty, handed on to Debian's libmsi
 * (libmsi-1.0, the library of msitools), which reads and writes the .msi file:
 *
 *   MsiOpenDatabase            -> libmsi_database_new(path, LIBMSI_DB_FLAGS_TRANSACT); only MSIDBOPEN_DIRECT
 *   MsiDatabaseOpenView        -> libmsi_query_new
 *   MsiViewExecute             -> libmsi_query_execute, the parameters (a record of
 *                                 MsiCreateRecord/MsiRecordSetString) passed as string fields
 *   MsiViewFetch               -> libmsi_query_fetch; the row becomes a record as above, so
 *                                 MsiRecordSetString changes it
 *   MsiViewModify              -> only MSIMODIFY_UPDATE. libmsi has no view-modify call: the view's
 *                                 query "SELECT <columns> FROM <table> [WHERE <condition>]" becomes
 *                                 "UPDATE <table> SET <column> = ?, ... [WHERE <condition>]", run with
 *                                 the record's fields followed by the view's own parameters
 *   MsiDatabaseCommit          -> libmsi_database_commit (without it nothing is written)
 *   MsiCloseHandle             -> also for database and view handles
 *
 * plus one extra export for the caller that plays the installer:
 *
 *   int MsiStandInCreateSession(void)   a new, empty session handle (no properties, no modes)
 *
 * Properties and record fields are kept in memory as UTF-16 (mono marshals LPWStr as UTF-16
 * on Linux). Property names are case-sensitive; setting a property to "" removes it and an
 * unknown property reads as "", as in Windows Installer. Handles are small positive ints
 * (the high bit stays clear, DTF treats it as "remote").
 *
 * Build:   make -C stubs/msi          (gives stubs/msi/libmsi.so; do not commit the .so; needs
 *          libmsi-dev, libglib2.0-dev and pkg-config)
 * Wiring:  copy libmsi.so and Microsoft.Deployment.WindowsInstaller.dll.config (a mono
 *          <dllmap dll="msi.dll" target="libmsi.so"/>) into the folder that holds
 *          Microsoft.Deployment.WindowsInstaller.dll. Mono reads <assembly>.config beside an
 *          assembly and looks for the target in that assembly's folder first.
 *          A caller that P/Invokes MsiStandInCreateSession itself needs the same dllmap in its
 *          own <assembly>.config (or DllImport("libmsi.so") directly); so does the library
 *          (PrintManager.dll.config, for MSIHelpers).
 *          Example:
 *            [DllImport("msi.dll")] static extern int MsiStandInCreateSession();
 *            using (Session s = Session.FromHandle((IntPtr)MsiStandInCreateSession(), true)) { ... }
 *          Session.SetMode(InstallRunMode.RebootAtEnd, true) sets the mode RebootRequired reads.
 */
#include <libmsi.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

typedef uint16_t WCHAR;

#define ERROR_SUCCESS 0u
#define ERROR_INVALID_HANDLE 6u
#define ERROR_INVALID_PARAMETER 87u
#define ERROR_OPEN_FAILED 110u
#define ERROR_MORE_DATA 234u
#define ERROR_NO_MORE_ITEMS 259u
#define ERROR_BAD_QUERY_SYNTAX 1615u
#define ERROR_FUNCTION_FAILED 1627u
#define MSIDBOPEN_DIRECT 2
#define MSIMODIFY_UPDATE 2
#define INSTALLMESSAGE_INFO 0x04000000u
#define IDOK 1

enum kind { KIND_FREE = 0, KIND_SESSION, KIND_RECORD, KIND_DATABASE, KIND_VIEW };

struct prop {
    WCHAR *name;
    WCHAR *value;
};

struct handle {
    enum kind kind;
    unsigned mode;        /* session: one bit per InstallRunMode */
    struct prop *props;   /* session */
    size_t nprops;
    WCHAR **fields;       /* record: fields[0..nfields], NULL = empty */
    unsigned nfields;
    LibmsiDatabase *db;   /* database, view */
    LibmsiQuery *query;   /* view */
    LibmsiRecord *params; /* view: the parameters of its last execute, NULL = none */
    char *sql;            /* view: its query, UTF-8 */
};

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static struct handle *table;
static size_t ntable;

static size_t wlen(const WCHAR *s)
{
    size_t n = 0;
    while (s[n])
        n++;
    return n;
}

static WCHAR *wdup(const WCHAR *s)
{
    size_t n = wlen(s) + 1;
    WCHAR *d = malloc(n * sizeof(WCHAR));
    if (d)
        memcpy(d, s, n * sizeof(WCHAR));
    return d;
}

static int weq(const WCHAR *a, const WCHAR *b)
{
    while (*a && *a == *b) {
        a++;
        b++;
    }
    return *a == *b;
}

/* Caller holds the lock. Returns the entry for a live handle of the given kind, else NULL. */
static struct handle *get(int h, enum kind kind)
{
    if (h <= 0 || (size_t)h > ntable || table[h - 1].kind != kind)
        return NULL;
    return &table[h - 1];
}

/* Caller holds the lock. Returns a new zeroed handle number, or 0 when out of memory. */
static int alloc_handle(enum kind kind)
{
    size_t i;
    for (i = 0; i < ntable; i++)
        if (table[i].kind == KIND_FREE)
            break;
    if (i == ntable) {
        size_t n = ntable ? ntable * 2 : 16;
        struct handle *t;
        if (n > 0x7fffffff)
            return 0;
        t = realloc(table, n * sizeof(*t));
        if (!t)
            return 0;
        memset(t + ntable, 0, (n - ntable) * sizeof(*t));
        table = t;
        ntable = n;
    }
    memset(&table[i], 0, sizeof(table[i]));
    table[i].kind = kind;
    return (int)(i + 1);
}

static void free_handle(struct handle *e)
{
    size_t i;
    for (i = 0; i < e->nprops; i++) {
        free(e->props[i].name);
        free(e->props[i].value);
    }
    free(e->props);
    if (e->fields)
        for (i = 0; i <= e->nfields; i++)
            free(e->fields[i]);
    free(e->fields);
    if (e->db)
        g_object_unref(e->db);
    if (e->query)
        g_object_unref(e->query);
    if (e->params)
        g_object_unref(e->params);
    g_free(e->sql);
    memset(e, 0, sizeof(*e));
}

/* Writes UTF-16 text to stdout as UTF-8, followed by a newline. */
static void print_utf8_line(const WCHAR *s)
{
    size_t i, n = s ? wlen(s) : 0;
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c <= 0xDBFF && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] <= 0xDFFF) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        } else if (c >= 0xD800 && c <= 0xDFFF) {
            c = 0xFFFD;
        }
        if (c < 0x80) {
            putchar((int)c);
        } else if (c < 0x800) {
            putchar(0xC0 | (c >> 6));
            putchar(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            putchar(0xE0 | (c >> 12));
            putchar(0x80 | ((c >> 6) & 0x3F));
            putchar(0x80 | (c & 0x3F));
        } else {
            putchar(0xF0 | (c >> 18));
            putchar(0x80 | ((c >> 12) & 0x3F));
            putchar(0x80 | ((c >> 6) & 0x3F));
            putchar(0x80 | (c & 0x3F));
        }
    }
    putchar('\n');
    fflush(stdout);
}

EXPORT int MsiStandInCreateSession(void)
{
    int h;
    pthread_mutex_lock(&lock);
    h = alloc_handle(KIND_SESSION);
    pthread_mutex_unlock(&lock);
    return h;
}

EXPORT unsigned MsiCloseHandle(int hAny)
{
    unsigned rc = ERROR_SUCCESS;
    if (hAny == 0)
        return ERROR_SUCCESS;
    pthread_mutex_lock(&lock);
    if (hAny < 0 || (size_t)hAny > ntable || table[hAny - 1].kind == KIND_FREE)
        rc = ERROR_INVALID_HANDLE;
    else
        free_handle(&table[hAny - 1]);
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT unsigned MsiGetProperty(int hInstall, const WCHAR *szName, WCHAR *szValueBuf, unsigned *pcchValueBuf)
{
    static const WCHAR empty[1] = { 0 };
    const WCHAR *value = empty;
    struct handle *s;
    unsigned rc = ERROR_SUCCESS;
    size_t i, len;

    if (!szName || (szValueBuf && !pcchValueBuf))
        return ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&lock);
    s = get(hInstall, KIND_SESSION);
    if (!s) {
        pthread_mutex_unlock(&lock);
        return ERROR_INVALID_HANDLE;
    }
    for (i = 0; i < s->nprops; i++)
        if (weq(s->props[i].name, szName))
            value = s->props[i].value;
    len = wlen(value);
    /* Buffer size in characters including the terminating null; on return, the length without it. */
    if (szValueBuf) {
        if (*pcchValueBuf > len) {
            memcpy(szValueBuf, value, (len + 1) * sizeof(WCHAR));
        } else {
            if (*pcchValueBuf > 0) {
                memcpy(szValueBuf, value, (*pcchValueBuf - 1) * sizeof(WCHAR));
                szValueBuf[*pcchValueBuf - 1] = 0;
            }
            rc = ERROR_MORE_DATA;
        }
    }
    if (pcchValueBuf)
        *pcchValueBuf = (unsigned)len;
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT unsigned MsiSetProperty(int hInstall, const WCHAR *szName, const WCHAR *szValue)
{
    struct handle *s;
    size_t i;
    unsigned rc = ERROR_SUCCESS;

    if (!szName || !szName[0])
        return ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&lock);
    s = get(hInstall, KIND_SESSION);
    if (!s) {
        pthread_mutex_unlock(&lock);
        return ERROR_INVALID_HANDLE;
    }
    for (i = 0; i < s->nprops; i++)
        if (weq(s->props[i].name, szName))
            break;
    if (!szValue || !szValue[0]) {
        /* An empty value removes the property. */
        if (i < s->nprops) {
            free(s->props[i].name);
            free(s->props[i].value);
            s->props[i] = s->props[--s->nprops];
        }
    } else if (i < s->nprops) {
        WCHAR *v = wdup(szValue);
        if (v) {
            free(s->props[i].value);
            s->props[i].value = v;
        } else {
            rc = ERROR_INVALID_PARAMETER;
        }
    } else {
        struct prop *p = realloc(s->props, (s->nprops + 1) * sizeof(*p));
        WCHAR *n = wdup(szName), *v = wdup(szValue);
        if (p)
            s->props = p;
        if (p && n && v) {
            s->props[s->nprops].name = n;
            s->props[s->nprops].value = v;
            s->nprops++;
        } else {
            free(n);
            free(v);
            rc = ERROR_INVALID_PARAMETER;
        }
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

/* Caller holds the lock. Returns a new record handle with cParams empty fields, or 0. */
static int new_record(unsigned cParams)
{
    int h = alloc_handle(KIND_RECORD);
    if (h) {
        struct handle *r = &table[h - 1];
        r->fields = calloc(cParams + 1, sizeof(WCHAR *));
        if (r->fields) {
            r->nfields = cParams;
        } else {
            free_handle(r);
            h = 0;
        }
    }
    return h;
}

/* Copies the non-empty fields 1..count of a record into rec, from field `first` on. */
static void put_fields(LibmsiRecord *rec, unsigned first, const struct handle *r, unsigned count)
{
    unsigned i;
    for (i = 1; i <= count && i <= r->nfields; i++)
        if (r->fields[i]) {
            char *s = g_utf16_to_utf8(r->fields[i], -1, NULL, NULL, NULL);
            libmsi_record_set_string(rec, first + i - 1, s);
            g_free(s);
        }
}

EXPORT int MsiCreateRecord(unsigned cParams)
{
    int h;
    if (cParams > 65535)
        return 0;
    pthread_mutex_lock(&lock);
    h = new_record(cParams);
    pthread_mutex_unlock(&lock);
    return h;
}

EXPORT unsigned MsiRecordGetFieldCount(int hRecord)
{
    struct handle *r;
    unsigned n;
    pthread_mutex_lock(&lock);
    r = get(hRecord, KIND_RECORD);
    n = r ? r->nfields : (unsigned)-1;
    pthread_mutex_unlock(&lock);
    return n;
}

EXPORT unsigned MsiRecordSetString(int hRecord, unsigned iField, const WCHAR *szValue)
{
    struct handle *r;
    unsigned rc = ERROR_SUCCESS;
    pthread_mutex_lock(&lock);
    r = get(hRecord, KIND_RECORD);
    if (!r) {
        rc = ERROR_INVALID_HANDLE;
    } else if (iField > r->nfields) {
        rc = ERROR_INVALID_PARAMETER;
    } else {
        WCHAR *v = (szValue && szValue[0]) ? wdup(szValue) : NULL;
        free(r->fields[iField]);
        r->fields[iField] = v;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT int MsiProcessMessage(int hInstall, unsigned eMessageType, int hRecord)
{
    struct handle *r;
    int rc = 0;
    pthread_mutex_lock(&lock);
    r = get(hRecord, KIND_RECORD);
    if (!get(hInstall, KIND_SESSION) || !r) {
        rc = -1;
    } else if ((eMessageType & 0xFF000000u) == INSTALLMESSAGE_INFO) {
        print_utf8_line(r->fields[0]);
        rc = IDOK;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

/* Returns a Win32 BOOL (4 bytes), as DTF marshals it. */
EXPORT int MsiGetMode(int hInstall, unsigned eRunMode)
{
    struct handle *s;
    int on;
    pthread_mutex_lock(&lock);
    s = get(hInstall, KIND_SESSION);
    on = s && eRunMode < 32 && (s->mode & (1u << eRunMode)) != 0;
    pthread_mutex_unlock(&lock);
    return on;
}

EXPORT unsigned MsiSetMode(int hInstall, unsigned eRunMode, int fState)
{
    struct handle *s;
    unsigned rc = ERROR_SUCCESS;
    pthread_mutex_lock(&lock);
    s = get(hInstall, KIND_SESSION);
    if (!s)
        rc = ERROR_INVALID_HANDLE;
    else if (eRunMode >= 32)
        rc = ERROR_INVALID_PARAMETER;
    else if (fState)
        s->mode |= 1u << eRunMode;
    else
        s->mode &= ~(1u << eRunMode);
    pthread_mutex_unlock(&lock);
    return rc;
}

/* The library passes handles and the persist mode as IntPtr: the handles out are written pointer-wide. */
EXPORT unsigned MsiOpenDatabase(const WCHAR *szDatabasePath, intptr_t szPersist, intptr_t *phDatabase)
{
    LibmsiDatabase *db;
    char *path;
    int h;

    if (!szDatabasePath || !phDatabase || szPersist != MSIDBOPEN_DIRECT)
        return ERROR_INVALID_PARAMETER;
    path = g_utf16_to_utf8(szDatabasePath, -1, NULL, NULL, NULL);
    db = path ? libmsi_database_new(path, LIBMSI_DB_FLAGS_TRANSACT, NULL, NULL) : NULL;
    g_free(path);
    if (!db)
        return ERROR_OPEN_FAILED;
    pthread_mutex_lock(&lock);
    h = alloc_handle(KIND_DATABASE);
    if (h)
        table[h - 1].db = db;
    pthread_mutex_unlock(&lock);
    if (!h) {
        g_object_unref(db);
        return ERROR_FUNCTION_FAILED;
    }
    *phDatabase = h;
    return ERROR_SUCCESS;
}

EXPORT unsigned MsiDatabaseOpenView(int hDatabase, const WCHAR *szQuery, intptr_t *phView)
{
    struct handle *d;
    LibmsiDatabase *db;
    LibmsiQuery *query;
    char *sql;
    int h = 0;
    unsigned rc = ERROR_SUCCESS;

    if (!szQuery || !phView)
        return ERROR_INVALID_PARAMETER;
    sql = g_utf16_to_utf8(szQuery, -1, NULL, NULL, NULL);
    pthread_mutex_lock(&lock);
    d = get(hDatabase, KIND_DATABASE);
    if (!d) {
        rc = ERROR_INVALID_HANDLE;
    } else if (!sql || !(query = libmsi_query_new(db = d->db, sql, NULL))) {
        rc = ERROR_BAD_QUERY_SYNTAX;
    } else if (!(h = alloc_handle(KIND_VIEW))) {
        g_object_unref(query);
        rc = ERROR_FUNCTION_FAILED;
    } else {
        table[h - 1].db = g_object_ref(db);
        table[h - 1].query = query;
        table[h - 1].sql = sql;
        sql = NULL;
        *phView = h;
    }
    pthread_mutex_unlock(&lock);
    g_free(sql);
    return rc;
}

EXPORT unsigned MsiViewExecute(int hView, int hRecord)
{
    struct handle *v, *r;
    unsigned rc = ERROR_SUCCESS;

    pthread_mutex_lock(&lock);
    v = get(hView, KIND_VIEW);
    r = hRecord ? get(hRecord, KIND_RECORD) : NULL;
    if (!v || (hRecord && !r)) {
        rc = ERROR_INVALID_HANDLE;
    } else {
        if (v->params)
            g_object_unref(v->params);
        v->params = NULL;
        if (r) {
            v->params = libmsi_record_new(r->nfields);
            put_fields(v->params, 1, r, r->nfields);
        }
        if (!libmsi_query_execute(v->query, v->params, NULL))
            rc = ERROR_FUNCTION_FAILED;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT unsigned MsiViewFetch(int hView, intptr_t *phRecord)
{
    struct handle *v;
    LibmsiRecord *row;
    GError *error = NULL;
    unsigned rc = ERROR_SUCCESS, i, n;
    int h;

    if (!phRecord)
        return ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&lock);
    v = get(hView, KIND_VIEW);
    if (!v) {
        rc = ERROR_INVALID_HANDLE;
    } else if (!(row = libmsi_query_fetch(v->query, &error))) {
        rc = error ? ERROR_FUNCTION_FAILED : ERROR_NO_MORE_ITEMS;
        g_clear_error(&error);
    } else {
        n = libmsi_record_get_field_count(row);
        h = new_record(n);
        if (!h) {
            rc = ERROR_FUNCTION_FAILED;
        } else {
            for (i = 1; i <= n; i++)
                if (!libmsi_record_is_null(row, i)) {
                    char *s = libmsi_record_get_string(row, i);
                    table[h - 1].fields[i] = s ? g_utf8_to_utf16(s, -1, NULL, NULL, NULL) : NULL;
                    g_free(s);
                }
            *phRecord = h;
        }
        g_object_unref(row);
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT unsigned MsiViewModify(int hView, int eModifyMode, int hRecord)
{
    struct handle *v, *r;
    GRegex *from;
    GMatchInfo *match = NULL;
    unsigned rc = ERROR_SUCCESS, i, ncols, nparams;

    if (eModifyMode != MSIMODIFY_UPDATE)
        return ERROR_INVALID_PARAMETER;
    from = g_regex_new("\\bFROM\\s+(.+?)(\\s+WHERE\\s+.*)?$", G_REGEX_CASELESS | G_REGEX_DOTALL, 0, NULL);
    pthread_mutex_lock(&lock);
    v = get(hView, KIND_VIEW);
    r = get(hRecord, KIND_RECORD);
    if (!v || !r) {
        rc = ERROR_INVALID_HANDLE;
    } else if (!g_regex_match(from, v->sql, 0, &match)) {
        rc = ERROR_FUNCTION_FAILED;
    } else {
        /* UPDATE <table> SET `<column>` = ?, ... <the view's WHERE, if any> */
        LibmsiRecord *names = libmsi_query_get_column_info(v->query, LIBMSI_COL_INFO_NAMES, NULL);
        LibmsiRecord *values;
        LibmsiQuery *update;
        char *table_name = g_match_info_fetch(match, 1), *where = g_match_info_fetch(match, 2);
        GString *sql = g_string_new(NULL);

        ncols = names ? libmsi_record_get_field_count(names) : 0;
        g_string_printf(sql, "UPDATE %s SET ", table_name);
        for (i = 1; i <= ncols; i++) {
            char *name = libmsi_record_get_string(names, i);
            g_string_append_printf(sql, "%s`%s` = ?", i > 1 ? ", " : "", name);
            g_free(name);
        }
        g_string_append(sql, where);
        nparams = v->params ? libmsi_record_get_field_count(v->params) : 0;
        values = libmsi_record_new(ncols + nparams);
        put_fields(values, 1, r, ncols);
        for (i = 1; i <= nparams; i++)
            if (!libmsi_record_is_null(v->params, i)) {
                char *s = libmsi_record_get_string(v->params, i);
                libmsi_record_set_string(values, ncols + i, s);
                g_free(s);
            }
        update = libmsi_query_new(v->db, sql->str, NULL);
        if (!ncols || !update || !libmsi_query_execute(update, values, NULL))
            rc = ERROR_FUNCTION_FAILED;
        if (update)
            g_object_unref(update);
        g_object_unref(values);
        if (names)
            g_object_unref(names);
        g_string_free(sql, TRUE);
        g_free(table_name);
        g_free(where);
    }
    pthread_mutex_unlock(&lock);
    g_match_info_free(match);
    g_regex_unref(from);
    return rc;
}

EXPORT unsigned MsiDatabaseCommit(int hDatabase)
{
    struct handle *d;
    unsigned rc = ERROR_SUCCESS;
    pthread_mutex_lock(&lock);
    d = get(hDatabase, KIND_DATABASE);
    if (!d)
        rc = ERROR_INVALID_HANDLE;
    else if (!libmsi_database_commit(d->db, NULL))
        rc = ERROR_FUNCTION_FAILED;
    pthread_mutex_unlock(&lock);
    return rc;
}
