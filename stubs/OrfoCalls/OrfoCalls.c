/* OrfoCalls.c - a stand-in for the add-in's native engine OrfoCalls.dll, written for
 * running the add-in on Linux (mono loads it as libOrfoCalls.dll.so).  Its windows are
 * plain stand-ins that print one line; its hyphenator hands on to libhyphen; find and
 * replace read their fields from stdin; the auto-summary drives Word through the
 * callback table.  Strings are UTF-16 (uint16_t); whatever is printed goes to stdout
 * as UTF-8, flushed after each line. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <hyphen.h>
#include <iconv.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define SOFT 31     /* the break mark put into hyphenated words */
#define MAXW 256    /* longest word the hyphenator takes, in chars */
#define SENT 4096   /* sentence buffer of the auto-summary, in chars */

static void say(const char *fmt, ...)
{
    va_list a;
    va_start(a, fmt);
    vprintf(fmt, a);
    va_end(a);
    fflush(stdout);
}

/* Converts n bytes with glibc iconv; returns the bytes written, or -(written + 1) on failure. */
static int conv(const char *to, const char *from, const void *in, size_t n, void *out, size_t cap)
{
    iconv_t cd = iconv_open(to, from);
    char *ip = (char *)in, *op = out;
    size_t il = n, ol = cap, r;
    if (cd == (iconv_t)-1)
        return -1;
    r = iconv(cd, &ip, &il, &op, &ol);
    iconv_close(cd);
    return r == (size_t)-1 ? -(int)(cap - ol) - 1 : (int)(cap - ol);
}

static int ulen(const uint16_t *s, int max)
{
    int n = 0;
    while (s && n < max && s[n])
        n++;
    return n;
}

/* At most n chars of s (up to a '\0') as UTF-8 in b. */
static char *u8(const uint16_t *s, int n, char *b, int cap)
{
    int r = conv("UTF-8", "UTF-16LE", s, ulen(s, n) * 2, b, cap - 1);
    b[r < 0 ? -r - 1 : r] = 0;
    return b;
}

/* Case folding for Latin and Cyrillic (Ё, Є, І, Ї, Ґ too); typographic apostrophes become '. */
static uint16_t lc(uint16_t c)
{
    return c >= 'A' && c <= 'Z' ? c + 32 : c >= 0x410 && c <= 0x42F ? c + 32
         : c >= 0x400 && c <= 0x40F ? c + 80 : c == 0x490 ? 0x491
         : c == 0x2019 || c == 0x2BC ? '\'' : c;
}

static uint16_t up(uint16_t c)
{
    return c >= 'a' && c <= 'z' ? c - 32 : c >= 0x430 && c <= 0x44F ? c - 32
         : c >= 0x450 && c <= 0x45F ? c - 80 : c == 0x491 ? 0x490 : c;
}

static int cyr(uint16_t c) { return (c >= 0x430 && c <= 0x45F) || c == 0x491; }
static int letter(uint16_t c) { return (c >= 'a' && c <= 'z') || cyr(c); }
static int isup(uint16_t c) { return lc(c) != c && letter(lc(c)); }

/* ---- settings: ORFO_INF, else OrfoCalls.inf beside this library; read anew each call ---- */

static unsigned inf(const char *want, int base, unsigned def)
{
    char path[4096], line[512], key[64], val[64], *s;
    const char *env = getenv("ORFO_INF");
    Dl_info di;
    FILE *f;
    if (env && *env)
        snprintf(path, sizeof path, "%s", env);
    else if (dladdr((void *)inf, &di) && di.dli_fname) {
        snprintf(path, sizeof path, "%s", di.dli_fname);
        s = strrchr(path, '/');
        s = s ? s + 1 : path;
        snprintf(s, sizeof path - (s - path), "OrfoCalls.inf");
    } else
        return def;
    if (!(f = fopen(path, "r")))
        return def;
    while (fgets(line, sizeof line, f)) {
        if (sscanf(line, " %63[^= \t\r\n] = %63s", key, val) == 2 && !strcasecmp(key, want)) {
            def = strtoul(val, NULL, base);
            break;
        }
    }
    fclose(f);
    return def;
}

unsigned GetLidUIFromInf(void) { return inf("LidUI", 10, 1033); }
unsigned GetAttachedMask(void) { return inf("AttachedMask", 16, 0); }

/* ---- the engine's windows: one line each ---- */

unsigned RunOrfoSetup(void) { say("[OrfoSetup] settings window\n"); return 0; }
unsigned ShowAboutDialog(void) { say("[About] about window\n"); return 0; }
unsigned UserManual(void) { say("[Manual] user manual\n"); return 0; }
unsigned OrfoGram(void) { say("[Tutorial] grammar handbook\n"); return 0; }
unsigned ShowCompleteHelp(void) { say("[Help] help\n"); return 0; }

unsigned RunHeritage(const uint16_t *word, int nLengthBytes)
{
    char b[1024];
    say("[Heritage] Russian collection for \"%s\"\n", u8(word, nLengthBytes / 2, b, sizeof b));
    return 0;
}

unsigned RunParadigmDialog(const uint16_t *word, int nLengthBytes, uint16_t lidWord, uint16_t lidUI)
{
    char b[1024];
    say("[WordForms] word forms of \"%s\", language %u, interface %u\n",
        u8(word, nLengthBytes / 2, b, sizeof b), lidWord, lidUI);
    return 0;
}

unsigned ShowEndOfSomethingDialog(int code)
{
    static const char *what[] = { "end of document", "end of selection",
                                  "end of whole document", "stopped by the user" };
    if (code < 1 || code > 8)
        say("[EndDialog] %d: unknown\n", code);
    else
        say("[EndDialog] %d: %s: %s\n", code, code <= 4 ? "hyphenation" : "hyphen removal",
            what[(code - 1) % 4]);
    return 0;
}

/* ---- hyphenation through libhyphen ---- */

static HyphenDict *dict;

unsigned PrepareHyphenator(uint16_t lid, unsigned bPrepare)
{
    char path[1024];
    const char *dir = getenv("HYPH_DIR");
    if (dict)
        hnj_hyphen_free(dict);
    dict = NULL;
    if (!bPrepare || (lid != 1049 && lid != 1058))
        return 0;
    snprintf(path, sizeof path, "%s/hyph_%s.dic", dir && *dir ? dir : "/usr/share/hyphen",
             lid == 1049 ? "ru_RU" : "uk_UA");
    dict = hnj_hyphen_load(path);
    return dict ? (SOFT << 16) | lid : 0;
}

/* The word is nArrayLengthBytes / 2 chars in a buffer of four times as many; it is written
 * back in its own case with SOFT at each break, or left as it is when the dictionary can't
 * take it (a char that is not a Cyrillic letter or an apostrophe, or not in its charset). */
unsigned HyphenateWord(uint16_t *word, int nArrayLengthBytes, int *pnRetStrLen)
{
    uint16_t orig[MAXW], low[MAXW];
    char enc[MAXW * 4 + 1], hy[MAXW * 4 + 5], **rep = NULL;
    int n = nArrayLengthBytes / 2, m = 0, i, k, r = -1, *pos = NULL, *cut = NULL;
    int ok = dict && word && n > 0 && n <= MAXW;
    for (i = 0; ok && i < n; i++)
        if (word[i] != SOFT) {
            orig[m] = word[i];
            low[m] = lc(word[i]);
            ok = cyr(low[m]) || low[m] == '\'';
            m++;
        }
    if (ok && m > 0 && (r = conv(dict->cset, "UTF-16LE", low, m * 2, enc, sizeof enc - 1)) > 0) {
        for (i = k = 0; i < r; i++)   /* one dictionary char per word char */
            k += !dict->utf8 || (enc[i] & 0xC0) != 0x80;
        ok = k == m;
    } else
        ok = 0;
    if (!ok) {
        if (pnRetStrLen)
            *pnRetStrLen = n < 0 ? 0 : n;
        return 0;
    }
    enc[r] = 0;
    memset(hy, 0, sizeof hy);
    hnj_hyphen_hyphenate3(dict, enc, r, hy, NULL, &rep, &pos, &cut,
                          dict->lhmin, dict->rhmin, dict->clhmin, dict->crhmin);
    for (i = k = 0; i < m; i++) {
        word[k++] = orig[i];
        if (i < m - 1 && (hy[i] & 1))
            word[k++] = SOFT;
    }
    if (rep) {
        for (i = 0; i < r; i++)
            free(rep[i]);
        free(rep);
    }
    free(pos);
    free(cut);
    if (pnRetStrLen)
        *pnRetStrLen = k;
    return 0;
}

unsigned UnHyphenatePrepare(uint16_t lid) { (void)lid; return SOFT; }

/* The caller deletes every char equal to nSymbol itself. */
unsigned UnHyphenateWord(uint16_t *word, int nArrayLengthBytes, int nSymbol)
{
    (void)word;
    (void)nSymbol;
    return nArrayLengthBytes > 0 ? nArrayLengthBytes / 2 : 0;
}

/* ---- find and replace: the fields come from stdin ---- */

typedef void (*FindCb)(const uint16_t *, int, uint16_t *, int *, unsigned, int *, int *);
typedef void (*SelCb)(unsigned, unsigned, int *, int *);
typedef void (*SvcCb)(int, int *, uint16_t *, int);

/* Prompts for one field; returns its length in chars (0 when empty or missing). */
static int field(const char *prompt, uint16_t *w, int cap)
{
    char line[1024];
    int r;
    say("%s", prompt);
    if (!fgets(line, sizeof line, stdin))
        line[0] = 0;
    line[strcspn(line, "\r\n")] = 0;
    r = conv("UTF-16LE", "UTF-8", line, strlen(line), w, cap * 2);
    r = r < 0 ? -r - 1 : r;
    return r > 0 ? r / 2 : 0;
}

static unsigned find(void *cbFind, void *cbSel, void *cbService, int repl)
{
    uint16_t what[1024], with[1024], tpl[1030], found[256], sel[256], r[1300], *src;
    char b1[1024], b2[4096];
    int wn, rn = 0, tn = 0, wild, s = 0, e = 0, ret, ws, we, got, rc, rl, fl, i, n = 0, it;
    wn = field("Find: ", what, 1024);
    if (repl)
        rn = field("Replace with: ", with, 1024);
    if (wn == 0) {
        say("Nothing to find.\n");
        return 0;
    }
    for (i = 0, wild = 0; i < wn; i++)
        wild |= what[i] == '[' || what[i] == '<' || what[i] == '*';
    if (!wild)   /* all forms: the words that begin with the typed word */
        tpl[tn++] = '<';
    for (i = 0; i < wn; i++)
        tpl[tn++] = what[i];
    if (!wild)
        tpl[tn++] = '*';
    tpl[tn] = 0;
    ((SelCb)cbSel)(1, 1, &s, &e);
    for (it = 0; it < 10000; it++) {
        found[0] = 0;
        ret = 1;
        ws = we = 0;
        ((FindCb)cbFind)(tpl, tn, found, &ret, 1, &ws, &we);
        if (ret != 0)
            break;
        found[255] = 0;
        n++;
        if (!repl) {
            say("found \"%s\" at %d-%d\n", u8(found, 256, b1, sizeof b1), ws, we);
            continue;
        }
        sel[0] = 0;
        got = 0;
        ((SvcCb)cbService)(9, &got, sel, 256);
        sel[got < 0 ? 0 : got > 255 ? 255 : got] = 0;
        src = sel[0] ? sel : found;
        fl = ulen(src, 256);
        memcpy(r, with, rn * 2);
        rl = rn;
        for (i = wild ? fl : wn; i < fl; i++)   /* keep the found word's ending */
            r[rl++] = src[i];
        if (rl && isup(src[0]))
            r[0] = up(r[0]);
        r[rl] = 0;
        rc = 0;
        ((SvcCb)cbService)(8, &rc, r, rl);
        say("replaced \"%s\" with \"%s\" at %d-%d\n", u8(src, 256, b1, sizeof b1),
            u8(r, rl, b2, sizeof b2), ws, we);
    }
    ((SelCb)cbSel)(0, 1, &s, &e);
    say("%d %s.\n", n, repl ? "replaced" : "found");
    return 0;
}

unsigned OrfoFind(void *cbFind, void *cbSel, void *cbService) { return find(cbFind, cbSel, cbService, 0); }
unsigned OrfoFindReplace(void *cbFind, void *cbSel, void *cbService) { return find(cbFind, cbSel, cbService, 1); }

/* ---- auto-summary: marks the best quarter of the sentences and sets the keywords ---- */

typedef void (*Fp)(int *);
typedef void (*Fi)(int);
typedef void (*Fii)(int, int);
typedef void (*Fv)(void);
typedef void (*Fs)(uint16_t *, int);
typedef void (*Fsum)(uint16_t *, int, uint16_t *, int);

typedef struct { int s, e, off, len, mark; long sc; } Snt;
typedef struct { int off, len, cnt, seq; } Wd;

static uint16_t *pool;   /* the sentences, case folded, each followed by a 0 */
static Wd *tab;          /* open-addressing table of the words, tabn a power of two */
static int tabn, nseq;

static Wd *lookup(const uint16_t *p, int n)
{
    unsigned h = 2166136261u;
    int i;
    for (i = 0; i < n; i++)
        h = (h ^ p[i]) * 16777619u;
    for (h &= tabn - 1; tab[h].len; h = (h + 1) & (tabn - 1))
        if (tab[h].len == n && !memcmp(pool + tab[h].off, p, n * 2))
            return &tab[h];
    tab[h].off = p - pool;
    tab[h].len = n;
    tab[h].seq = nseq++;
    return &tab[h];
}

/* Counts the sentence's words (add) or sums their document frequencies. */
static long scan(const Snt *st, int add)
{
    const uint16_t *p = pool + st->off;
    long sc = 0;
    int i, j;
    for (i = 0; i < st->len; i = j + 1) {
        for (j = i; j < st->len && letter(p[j]); j++)
            ;
        if (j - i >= 4) {
            Wd *w = lookup(p + i, j - i);
            w->cnt += add;
            sc += w->cnt;
        }
    }
    return sc;
}

unsigned Annotation(void **t, int count)
{
    uint16_t buf[SENT], kw[3 * SENT + 8], msg[128], none[1] = { 0 }, *np;
    char m8[160];
    int lang = 0, s0 = 0, e0 = 0, upd = 1, n = 0, plen = 0, prev = -1, s, e, end, len, i, j, k, kl;
    Snt *sn = NULL, *ns;
    Wd *top[3] = { NULL, NULL, NULL };
    if (count != 62 || !t)
        return 1;
    ((Fp)t[0])(&lang);
    ((Fp)t[34])(&s0);
    ((Fp)t[35])(&e0);
    ((Fp)t[33])(&upd);
    ((Fi)t[48])(0);
    ((Fi)t[55])(0);
    for (;;) {
        ((Fv)t[49])();
        s = e = 0;
        ((Fp)t[34])(&s);
        ((Fp)t[35])(&e);
        if (e <= prev)
            break;
        buf[0] = 0;
        ((Fs)t[51])(buf, SENT);
        buf[SENT - 1] = 0;
        len = ulen(buf, SENT);
        ns = realloc(sn, (n + 1) * sizeof *sn);
        np = realloc(pool, (plen + len + 1) * sizeof *pool);
        if (ns)
            sn = ns;
        if (np)
            pool = np;
        if (!ns || !np)
            break;
        for (i = 0; i < len; i++)
            pool[plen + i] = lc(buf[i]);
        pool[plen + len] = 0;
        sn[n++] = (Snt){ s, e, plen, len, 0, 0 };
        plen += len + 1;
        prev = e;
        ((Fii)t[53])(e, e);
        end = 0;
        ((Fp)t[6])(&end);
        if (end)
            break;
    }
    for (tabn = 16; tabn < plen / 2 + 2; tabn <<= 1)
        ;
    nseq = 0;
    tab = calloc(tabn, sizeof *tab);
    k = n / 4 > 0 ? n / 4 : n > 0;
    if (!tab)
        n = k = 0;
    for (i = 0; i < n; i++)
        scan(&sn[i], 1);
    for (i = 0; i < n; i++)
        sn[i].sc = scan(&sn[i], 0);
    for (j = 0; j < k; j++) {   /* the best k, an earlier sentence first on a tie */
        int b = -1;
        for (i = 0; i < n; i++)
            if (!sn[i].mark && (b < 0 || sn[i].sc > sn[b].sc))
                b = i;
        sn[b].mark = 1;
    }
    for (i = 0; i < n; i++)
        if (sn[i].mark) {
            ((Fii)t[53])(sn[i].s, sn[i].e);
            ((Fi)t[7])(7);
        }
    for (i = 0; i < (tab ? tabn : 0); i++)   /* the three most frequent, first seen on a tie */
        for (j = 0; tab[i].len && j < 3; j++)
            if (!top[j] || tab[i].cnt > top[j]->cnt || (tab[i].cnt == top[j]->cnt && tab[i].seq < top[j]->seq)) {
                memmove(top + j + 1, top + j, (2 - j) * sizeof *top);
                top[j] = &tab[i];
                break;
            }
    for (j = kl = 0; j < 3 && top[j]; j++) {
        if (j)
            kw[kl++] = ',', kw[kl++] = ' ';
        memcpy(kw + kl, pool + top[j]->off, top[j]->len * 2);
        kl += top[j]->len;
    }
    if (kl)
        ((Fsum)t[29])(none, 0, kw, kl);
    ((Fii)t[53])(s0, e0);
    ((Fi)t[48])(upd);
    snprintf(m8, sizeof m8, lang == 1049 ? "Автореферат: отмечено предложений: %d из %d"
                                         : "AutoSummarize: %d of %d sentences marked", k, n);
    i = conv("UTF-16LE", "UTF-8", m8, strlen(m8), msg, sizeof msg);
    ((Fs)t[45])(msg, (i < 0 ? -i - 1 : i) / 2);
    free(tab);
    free(sn);
    free(pool);
    tab = NULL;
    sn = NULL;
    pool = NULL;
    return 0;
}
