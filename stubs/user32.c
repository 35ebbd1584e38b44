/*
 * Stand-in for Windows' user32 (a host these machines lack), built into libuser32.so beside
 * the exe so that Mono's DllImport("user32.dll") finds it. It holds only the calls FrmMain
 * makes: GetScrollPos, SetScrollPos and PostMessageA. It keeps, per window handle and bar,
 * the position it is given and returns it; the message is accepted and not sent anywhere.
 */
#include <stdint.h>

#define SLOTS 256

static struct { uint32_t hwnd; int bar; int pos; int used; } positions[SLOTS];

/* Windows handles are 32-bit values; FrmMain passes them as int or as IntPtr. */
static int find(uint32_t hwnd, int bar, int create)
{
    int i, free_slot = -1;
    for (i = 0; i < SLOTS; i++) {
        if (positions[i].used && positions[i].hwnd == hwnd && positions[i].bar == bar) return i;
        if (!positions[i].used && free_slot < 0) free_slot = i;
    }
    if (!create) return -1;
    if (free_slot < 0) free_slot = (int)(hwnd % SLOTS);
    positions[free_slot].used = 1;
    positions[free_slot].hwnd = hwnd;
    positions[free_slot].bar = bar;
    positions[free_slot].pos = 0;
    return free_slot;
}

int GetScrollPos(int hWnd, int nBar)
{
    int i = find((uint32_t)hWnd, nBar, 0);
    return i < 0 ? 0 : positions[i].pos;
}

int SetScrollPos(intptr_t hWnd, int nBar, int nPos, int bRedraw)
{
    int i = find((uint32_t)hWnd, nBar, 1);
    int previous = positions[i].pos;
    (void)bRedraw;
    positions[i].pos = nPos;
    return previous;
}

int PostMessageA(intptr_t hWnd, int msg, int wParam, int lParam)
{
    (void)hWnd; (void)msg; (void)wParam; (void)lParam;
    return 1;
}
