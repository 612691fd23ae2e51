/* Stand-in for WtsApi32.dll, part of the Windows session, which can't be had here.
 * Built as libWtsApi32.so and found by Mono through LD_LIBRARY_PATH.
 * Each call prints one line naming itself and its arguments to standard error
 * and returns TRUE; nothing more. */
#include <stdio.h>

int WTSRegisterSessionNotification(void *hWnd, int dwFlags)
{
    fprintf(stderr, "WTSRegisterSessionNotification(%p, %d)\n", hWnd, dwFlags);
    return 1;
}

int WTSUnRegisterSessionNotification(void *hWnd)
{
    fprintf(stderr, "WTSUnRegisterSessionNotification(%p)\n", hWnd);
    return 1;
}
