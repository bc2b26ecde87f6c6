/*
 * Stand-in for the user32 entry points that ValviDor's own code declares: EnumWindows, GetWindowText and
 * IsWindowVisible (AppProcessHelper, used when a second instance starts) and SendMessageA (FileSystemListView,
 * LVM_SETITEM and LVM_SETBKIMAGE to the native list view). No Windows windows and no native list-view
 * control exist here, so each answers as Windows does when there is nothing to act on.
 */
#include <stdint.h>

typedef int (*EnumWindowsProc)(void *hWnd, int lParam);

/* No top-level windows: the callback is never called and the enumeration succeeds. */
int EnumWindows(EnumWindowsProc lpEnumFunc, int lParam)
{
	(void)lpEnumFunc;
	(void)lParam;
	return 1;
}

/* A window without a title: an empty, terminated string and a length of 0. */
int GetWindowText(void *hWnd, char *lpString, int nMaxCount)
{
	(void)hWnd;
	if (lpString != 0 && nMaxCount > 0)
	{
		lpString[0] = 0;
		if (nMaxCount > 1)
			lpString[1] = 0;
	}
	return 0;
}

/* Not a visible window. */
int IsWindowVisible(void *hWnd)
{
	(void)hWnd;
	return 0;
}

/* No native control receives the message: the call fails and returns 0 (FALSE for LVM_SETITEM). */
intptr_t SendMessageA(void *hWnd, int wMsg, int wParam, void *lParam)
{
	(void)hWnd;
	(void)wMsg;
	(void)wParam;
	(void)lParam;
	return 0;
}
