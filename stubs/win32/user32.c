/*
 * Stand-in for Windows' user32.dll (window calls), used only where Windows is absent (Mono loads it as libuser32.so).
 * There is no Win32 window list here: Mono's own windows are X11 windows that this library cannot see, and no other
 * program's windows exist. So every call answers as Windows does for a window it does not know: FindWindow finds
 * nothing (0), ShowWindow and SetForegroundWindow return FALSE, PostMessage fails with ERROR_INVALID_WINDOW_HANDLE
 * and SendMessage returns 0.
 */
#include <errno.h>
#include <stdint.h>

#define ERROR_INVALID_WINDOW_HANDLE 1400

int FindWindowA(const char *className, const char *windowName)
{
    return 0;
}

int ShowWindow(intptr_t hWnd, int cmdShow)
{
    return 0;
}

int SetForegroundWindow(intptr_t hWnd)
{
    return 0;
}

int PostMessageA(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return 0;
}

intptr_t SendMessageA(intptr_t hWnd, uint32_t msg, intptr_t wParam, void *lParam)
{
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return 0;
}
