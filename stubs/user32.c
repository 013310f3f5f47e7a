/* Stand-in for Windows' user32.dll: SendMessage only. There is no native window redraw to
   suspend under Mono's WinForms, so every message is accepted and nothing is done. */
#include <stdint.h>

int SendMessage(void *hwnd, int wMsg, int wParam, void *lParam)
{
    (void)hwnd; (void)wMsg; (void)wParam; (void)lParam;
    return 0;
}
