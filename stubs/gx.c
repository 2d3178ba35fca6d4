/* A plain stand-in for the native number plate engine, which is not to be had; it reads no real
 * plates. The image is 8-bit, one byte a pixel, and each row holding a nonzero pixel is one plate:
 * its text is that row's nonzero pixel values in order, one character each. It measures no colour:
 * every result has background colour BKCOLOR (white), colour COLOR (black) and type TYPE.
 * Every block it hands out lies below 2 GiB, since cmAnpr.GetText reads the text pointer as a
 * 32-bit value. */
#include <stdint.h>
#include <string.h>
#include <unistd.h>
#include <sys/mman.h>

#define BKCOLOR 0xFFFFFF
#define COLOR 0
#define TYPE 1
#define LOW 0x10000000u
#define HIGH 0x80000000u

typedef struct { int handle; } gxHANDLE;
typedef struct { unsigned char *pixels; int width, height, rowsize; } gxIMAGE;
/* Laid out as cmAnpr's getters read it. */
typedef struct {
    char reserved[36];
    int bkcolor, color, type, confidence, ntips, reserved2, ncharacters, reserved3[2];
    uint32_t text;
} cmNP;
/* What a handle points to: the image FindFirst was given and the last row found. */
typedef struct { gxIMAGE image; int row; } reader;

static void *lowmap(size_t len)
{
    static uintptr_t hint = LOW;
    for (uintptr_t tried = 0; tried < HIGH - LOW; tried += len) {
        if (hint + len > HIGH)
            hint = LOW;
        void *p = mmap((void *)hint, len, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        hint += len;
        if (p == MAP_FAILED)
            continue;
        if ((uintptr_t)p + len <= HIGH)
            return p;
        munmap(p, len);
    }
    return NULL;
}

/* Each block is mapped on its own; its first 16 bytes hold the mapped length. */
int FreeMemory(void *p)
{
    if (p)
        munmap((char *)p - 16, *(size_t *)((char *)p - 16));
    return 1;
}

int ReallocMemory(void **p, int size)
{
    size_t page = (size_t)sysconf(_SC_PAGESIZE);
    size_t len = ((size_t)size + 16 + page - 1) / page * page;
    char *block = lowmap(len);
    if (!block)
        return 0;
    *(size_t *)block = len;
    if (*p) {
        size_t old = *(size_t *)((char *)*p - 16) - 16;
        memcpy(block + 16, *p, old < (size_t)size ? old : (size_t)size);
        FreeMemory(*p);
    }
    *p = block + 16;
    return 1;
}

unsigned int wcslen(const unsigned short *s)
{
    unsigned int n = 0;
    while (s[n])
        n++;
    return n;
}

int OpenModule(gxHANDLE *h, const unsigned short *name, const unsigned short *group)
{
    reader *r = NULL;
    if (!ReallocMemory((void **)&r, sizeof *r))
        return 0;
    r->row = -1;
    h->handle = (int)(uintptr_t)r;
    return 1;
}

static int find(reader *r, int row, cmNP **result)
{
    for (; r->image.pixels && row < r->image.height; row++) {
        unsigned char *px = r->image.pixels + (size_t)row * r->image.rowsize;
        int n = 0, alnum = 0, x;
        for (x = 0; x < r->image.width; x++)
            n += px[x] != 0;
        if (!n)
            continue;
        cmNP *np = NULL;
        if (!ReallocMemory((void **)&np, sizeof *np + 2 * (n + 1)))
            return 0;
        unsigned short *text = (unsigned short *)(np + 1);
        for (x = 0, n = 0; x < r->image.width; x++) {
            unsigned char c = px[x];
            if (c)
                text[n++] = c;
            alnum += (c >= '0' && c <= '9') || ((c | 32) >= 'a' && (c | 32) <= 'z');
        }
        text[n] = 0;
        np->bkcolor = BKCOLOR;
        np->color = COLOR;
        np->type = TYPE;
        np->confidence = 100 * alnum / n;
        np->ntips = np->ncharacters = n;
        np->text = (uint32_t)(uintptr_t)text;
        r->row = row;
        *result = np;
        return 1;
    }
    return 0;
}

int FindFirst(gxHANDLE h, gxIMAGE *image, cmNP **result)
{
    FreeMemory(*result);
    *result = NULL;
    if (!h.handle || !image)
        return 0;
    ((reader *)(uintptr_t)h.handle)->image = *image;
    return find((reader *)(uintptr_t)h.handle, 0, result);
}

int FindNext(gxHANDLE h, cmNP **result)
{
    FreeMemory(*result);
    *result = NULL;
    if (!h.handle)
        return 0;
    return find((reader *)(uintptr_t)h.handle, ((reader *)(uintptr_t)h.handle)->row + 1, result);
}
