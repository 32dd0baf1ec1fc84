/*
 * Stands in for Windows' kernel32 private-profile (INI) functions under Mono: GetPrivateProfileStringW,
 * WritePrivateProfileStringW and GetPrivateProfileIntW, with UTF-16 strings as Mono marshals them.
 * Files are UTF-8 (a BOM is skipped): [section] lines, key=value lines, ; comments; names compared
 * without case.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t wc;

/* One line of the file: kind 0 blank, 1 [section], 2 key=value, 3 anything else */
typedef struct { const char *p, *e, *ls, *nx, *n, *v; int kind, nl, vl; } Line;

static int sp(char c) { return c == ' ' || c == '\t' || c == '\r'; }

static void span(const char *s, const char *e, const char **o, int *ol)
{
    while (s < e && sp(*s)) s++;
    while (e > s && sp(e[-1])) e--;
    *o = s;
    *ol = (int)(e - s);
}

static int next(Line *l)
{
    const char *s = l->p, *e, *c;
    if (s >= l->e) return 0;
    e = memchr(s, '\n', l->e - s);
    l->ls = s;
    l->nx = l->p = e ? e + 1 : l->e;
    span(s, e ? e : l->e, &s, &l->nl);
    e = s + l->nl;
    l->kind = s == e ? 0 : 3;
    if (s < e && *s == '[' && (c = memchr(s, ']', e - s)))
    {
        l->kind = 1;
        span(s + 1, c, &l->n, &l->nl);
    }
    else if (s < e && *s != ';' && (c = memchr(s, '=', e - s)))
    {
        l->kind = 2;
        span(s, c, &l->n, &l->nl);
        span(c + 1, e, &l->v, &l->vl);
    }
    return 1;
}

static int eq(const char *a, int al, const char *b) { return (int)strlen(b) == al && !strncasecmp(a, b, al); }

static char *u8(const wc *s)
{
    size_t n = 0, i;
    char *o, *d;
    if (!s) return NULL;
    while (s[n]) n++;
    d = o = malloc(n * 3 + 1);
    for (i = 0; i < n; i++)
    {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *d++ = c;
        else
        {
            int m = c < 0x800 ? 1 : c < 0x10000 ? 2 : 3;
            *d++ = ((0xFF80 >> m) | (c >> 6 * m)) & 0xFF;
            while (m--) *d++ = 0x80 | ((c >> 6 * m) & 63);
        }
    }
    *d = 0;
    return o;
}

static int u16(wc *o, const char *s, int n)
{
    int i = 0, k = 0;
    while (i < n)
    {
        unsigned char c = s[i++];
        int m = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        uint32_t u = m ? c & (0x3F >> m) : c;
        while (m-- && i < n) u = u << 6 | (s[i++] & 63);
        if (u >= 0x10000)
        {
            u -= 0x10000;
            o[k++] = 0xD800 | u >> 10;
            u = 0xDC00 | (u & 0x3FF);
        }
        o[k++] = u;
    }
    return k;
}

static char *load(const char *path, long *n)
{
    FILE *f = path ? fopen(path, "rb") : NULL;
    char *b;
    *n = 0;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    *n = ftell(f);
    b = malloc(*n + 1);
    rewind(f);
    *n = (long)fread(b, 1, *n, f);
    fclose(f);
    return b;
}

static long bom(const char *b, long n) { return n >= 3 && !memcmp(b, "\xEF\xBB\xBF", 3) ? 3 : 0; }

int GetPrivateProfileStringW(const wc *sec, const wc *key, const wc *def, wc *out, int size, const wc *file)
{
    char *s, *k, *f, *b;
    int t = 0, dl = 0, list = !sec || !key, in = 0, found = 0;
    long n;
    wc *tmp;
    Line l;
    if (!out || size <= 0) return 0;
    s = u8(sec), k = u8(key), f = u8(file), b = load(f, &n);
    while (def && def[dl]) dl++;
    tmp = malloc((n * 2 + dl + 2) * sizeof(wc));
    l.p = b + bom(b, n);
    l.e = b + n;
    while (b && !found && next(&l))
    {
        if (l.kind == 1)
        {
            in = s && eq(l.n, l.nl, s);
            if (!s) { t += u16(tmp + t, l.n, l.nl); tmp[t++] = 0; }
        }
        else if (l.kind == 2 && in)
        {
            if (!k) { t += u16(tmp + t, l.n, l.nl); tmp[t++] = 0; }
            else if (eq(l.n, l.nl, k)) { t = u16(tmp, l.v, l.vl); found = 1; }
        }
    }
    if (!list && !found)
        for (t = 0; t < dl; t++) tmp[t] = def[t];
    if (t >= size) t = list && size > 1 ? size - 2 : size - 1;
    memcpy(out, tmp, t * sizeof(wc));
    out[t] = 0;
    if (list && t + 1 < size) out[t + 1] = 0;
    free(s); free(k); free(f); free(b); free(tmp);
    return t;
}

int WritePrivateProfileStringW(const wc *sec, const wc *key, const wc *val, const wc *file)
{
    char *s = u8(sec), *k = u8(key), *v = u8(val), *f = u8(file), *b = NULL, *txt = NULL;
    const char *nl;
    long n, body, hs = -1, he, ins = 0, ks = -1, ke = 0, a, z, r = 0;
    FILE *o;
    Line l;
    if (!s || !f) goto end;
    if (!(b = load(f, &n))) b = malloc(1);
    nl = memchr(b, '\r', n) ? "\r\n" : "\n";
    l.p = b + (body = bom(b, n));
    l.e = b + (he = n);
    while (next(&l))
    {
        if (l.kind == 1 && hs >= 0) { he = l.ls - b; break; }
        if (l.kind == 1 && eq(l.n, l.nl, s)) { hs = l.ls - b; ins = l.nx - b; }
        else if (hs >= 0 && l.kind)
        {
            ins = l.nx - b;
            if (k && ks < 0 && l.kind == 2 && eq(l.n, l.nl, k)) { ks = l.ls - b; ke = l.nx - b; }
        }
    }
    txt = malloc(strlen(s) + (k ? strlen(k) : 0) + (v ? strlen(v) : 0) + 16);
    txt[0] = 0;
    if (!k) { a = hs; z = he; }
    else if (ks >= 0) { a = ks; z = ke; }
    else { a = z = hs >= 0 ? ins : n; }
    if (a < 0 || (k && ks < 0 && !v)) { r = 1; goto end; }
    if (k && v)
    {
        if (a > body && b[a - 1] != '\n') strcat(txt, nl);
        if (hs < 0) sprintf(txt + strlen(txt), "[%s]%s", s, nl);
        sprintf(txt + strlen(txt), "%s=%s%s", k, v, nl);
    }
    if (!(o = fopen(f, "wb"))) goto end;
    fwrite(b, 1, a, o);
    fputs(txt, o);
    fwrite(b + z, 1, n - z, o);
    r = !fclose(o);
end:
    free(s); free(k); free(v); free(f); free(b); free(txt);
    return r;
}

int GetPrivateProfileIntW(const wc *sec, const wc *key, int def, const wc *file)
{
    wc w[64];
    char a[64], *e;
    int i;
    long v;
    if (!sec || !key || !GetPrivateProfileStringW(sec, key, NULL, w, 64, file)) return def;
    for (i = 0; w[i]; i++) a[i] = w[i] < 128 ? (char)w[i] : '?';
    a[i] = 0;
    v = strtol(a, &e, 10);
    return e == a ? def : (int)v;
}
