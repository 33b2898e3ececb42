/*
 * Stand-in for the user32.dll calls that Elvalia.Forms.Win32API.User32 declares, for running the
 * library under Mono on X11, where Windows' user32.dll does not exist. Mono resolves a P/Invoke
 * of "user32.dll" to this libuser32.so in the assembly's folder. Not used on Windows.
 *
 * Under Mono a device context is a libgdiplus graphics, so GetWindowDC creates one on the X
 * window that holds the control's client window: the whole window, non-client band included.
 * libX11 and libgdiplus are opened with dlopen, so no development package is needed.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    unsigned int cbSize;
    unsigned int fMask;
    int nMin;
    int nMax;
    unsigned int nPage;
    int nPos;
    int nTrackPos;
} SCROLLINFO;

typedef void *(*XOpenDisplayFn)(const char *);
typedef int (*XQueryTreeFn)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned int *);
typedef int (*XFreeFn)(void *);
typedef int (*XFlushFn)(void *);
typedef int (*CreateFromXDrawableFn)(unsigned long, void *, void **);
typedef int (*DeleteGraphicsFn)(void *);

static void *display;
static XQueryTreeFn query_tree;
static XFreeFn x_free;
static XFlushFn x_flush;
static CreateFromXDrawableFn create_graphics;
static DeleteGraphicsFn delete_graphics;

#define MAX_DCS 64
static void *dcs[MAX_DCS];

#define MAX_SCROLLS 256
static struct { uintptr_t hwnd; int bar; SCROLLINFO info; } scrolls[MAX_SCROLLS];
static int scroll_count;

static void *captured;

static int open_libraries(void)
{
    if (display)
        return 1;
    void *x11 = dlopen("libX11.so.6", RTLD_NOW | RTLD_GLOBAL);
    void *gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW | RTLD_GLOBAL);
    if (!x11 || !gdiplus)
        return 0;
    XOpenDisplayFn open_display = (XOpenDisplayFn)dlsym(x11, "XOpenDisplay");
    query_tree = (XQueryTreeFn)dlsym(x11, "XQueryTree");
    x_free = (XFreeFn)dlsym(x11, "XFree");
    x_flush = (XFlushFn)dlsym(x11, "XFlush");
    create_graphics = (CreateFromXDrawableFn)dlsym(gdiplus, "GdipCreateFromXDrawable_linux");
    delete_graphics = (DeleteGraphicsFn)dlsym(gdiplus, "GdipDeleteGraphics");
    if (!open_display || !query_tree || !x_free || !x_flush || !create_graphics || !delete_graphics)
        return 0;
    display = open_display(NULL);
    return display != NULL;
}

void *GetWindowDC(void *hwnd)
{
    unsigned long root, parent, *children = NULL;
    unsigned int count;
    void *graphics = NULL;
    if (!hwnd || !open_libraries())
        return NULL;
    if (!query_tree(display, (unsigned long)(uintptr_t)hwnd, &root, &parent, &children, &count))
        return NULL;
    if (children)
        x_free(children);
    if (create_graphics(parent, display, &graphics) != 0)
        return NULL;
    for (int i = 0; i < MAX_DCS; i++) {
        if (!dcs[i]) {
            dcs[i] = graphics;
            return graphics;
        }
    }
    delete_graphics(graphics);
    return NULL;
}

/* The callers pass the handles as ints, so the context is found by its low 32 bits. */
int ReleaseDC(int hwnd, int hdc)
{
    (void)hwnd;
    for (int i = 0; i < MAX_DCS; i++) {
        if (dcs[i] && (uint32_t)(uintptr_t)dcs[i] == (uint32_t)hdc) {
            delete_graphics(dcs[i]);
            dcs[i] = NULL;
            x_flush(display);
            return 1;
        }
    }
    return 0;
}

void *SetCapture(void *hwnd)
{
    void *previous = captured;
    captured = hwnd;
    return previous;
}

int ReleaseCapture(void)
{
    captured = NULL;
    return 1;
}

static int find_scroll(void *hwnd, int bar)
{
    for (int i = 0; i < scroll_count; i++)
        if (scrolls[i].hwnd == (uintptr_t)hwnd && scrolls[i].bar == bar)
            return i;
    return -1;
}

int SetScrollInfo(void *hwnd, int bar, SCROLLINFO *info, int redraw)
{
    (void)redraw;
    int i = find_scroll(hwnd, bar);
    if (i < 0) {
        if (scroll_count == MAX_SCROLLS)
            return 0;
        i = scroll_count++;
        scrolls[i].hwnd = (uintptr_t)hwnd;
        scrolls[i].bar = bar;
    }
    scrolls[i].info = *info;
    return info->nPos;
}

int GetScrollInfo(void *hwnd, int bar, SCROLLINFO *info)
{
    int i = find_scroll(hwnd, bar);
    if (i < 0)
        return 0;
    *info = scrolls[i].info;
    return 1;
}

/* Mono has no native window procedure to deliver to, and its ScrollableControl ignores WM_VSCROLL. */
void *SendMessage(void *hwnd, unsigned int msg, void *wparam, int lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return NULL;
}
