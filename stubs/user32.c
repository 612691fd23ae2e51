/* Stand-in for user32.dll, part of the Windows session, which can't be had here.
 * Built as libuser32.so and found by Mono through LD_LIBRARY_PATH.
 * Each call prints one line naming itself and its arguments to standard error
 * and returns TRUE; nothing more. */
#include <stdio.h>

int LockWorkStation(void)
{
    fprintf(stderr, "LockWorkStation()\n");
    return 1;
}

int ExitWindowsEx(unsigned int uFlags, int dwReason)
{
    fprintf(stderr, "ExitWindowsEx(%u, %d)\n", uFlags, dwReason);
    return 1;
}
