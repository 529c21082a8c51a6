/*
 * STAND-IN for msi.dll, the Windows Installer engine. This is NOT the real thing.
 *
 * It lets the installer custom actions (004_PMInstall) run under mono on Linux. The DTF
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
 * plus one extra export for the caller that plays the installer:
 *
 *   int MsiStandInCreateSession(void)   a new, empty session handle (no properties, no modes)
 *
 * Properties and record fields are kept in memory as UTF-16 (mono marshals LPWStr as UTF-16
 * on Linux). Property names are case-sensitive; setting a property to "" removes it and an
 * unknown property reads as "", as in Windows Installer. Handles are small positive ints
 * (the high bit stays clear, DTF treats it as "remote").
 *
 * Build:   make -C stubs/msi          (gives stubs/msi/libmsi.so; do not commit the .so)
 * Wiring:  copy libmsi.so and Microsoft.Deployment.WindowsInstaller.dll.config (a mono
 *          <dllmap dll="msi.dll" target="libmsi.so"/>) into the folder that holds
 *          Microsoft.Deployment.WindowsInstaller.dll. Mono reads <assembly>.config beside an
 *          assembly and looks for the target in that assembly's folder first.
 *          A caller that P/Invokes MsiStandInCreateSession itself needs the same dllmap in its
 *          own <assembly>.config (or DllImport("libmsi.so") directly).
 *          Example:
 *            [DllImport("msi.dll")] static extern int MsiStandInCreateSession();
 *            using (Session s = Session.FromHandle((IntPtr)MsiStandInCreateSession(), true)) { ... }
 *          Session.SetMode(InstallRunMode.RebootAtEnd, true) sets the mode RebootRequired reads.
 */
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
#define ERROR_MORE_DATA 234u
#define INSTALLMESSAGE_INFO 0x04000000u
#define IDOK 1

enum kind { KIND_FREE = 0, KIND_SESSION, KIND_RECORD };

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

EXPORT int MsiCreateRecord(unsigned cParams)
{
    int h;
    if (cParams > 65535)
        return 0;
    pthread_mutex_lock(&lock);
    h = alloc_handle(KIND_RECORD);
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
