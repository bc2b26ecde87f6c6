/*
 * Stand-in for the Windows entry points that LANLALOR.Utility's Win32 class declares:
 *   user32   SendMessage, PostMessage, FindWindow, SetForegroundWindow, ShowWindowAsync, ClientToScreen,
 *            GetSystemMenu, GetForegroundWindow, GetWindowThreadProcessId, AttachThreadInput, MessageBeep;
 *   kernel32 GetCurrentThreadId, GlobalMemoryStatusEx (figures from /proc/meminfo);
 *   ole32    CoInitialize, CoUninitialize (a per-thread count, as COM keeps);
 *   mpr      WNetConnectionDialog, WNetDisconnectDialog;
 *   shell32  SHQueryRecycleBin (counts the freedesktop Trash, $XDG_DATA_HOME or ~/.local/share/Trash/files),
 *            SHObjectProperties;
 *   shlwapi  SHAutoComplete;
 *   msvcrt   _controlfp (the exception mask bits, through fenv).
 * There are no Windows windows, menus, network providers or shell property sheets here: those calls answer as
 * Windows does when there is nothing to act on (0, FALSE, E_FAIL, ERROR_NO_NETWORK); with no sound device, a beep
 * sounds nothing.
 * InsertMenu is shellext.c's; VirtualAlloc and VirtualFree are fileapi.c's.
 * Every entry point here is weak, so a fuller one in another file of this library wins.
 */
#define _GNU_SOURCE
#include <fenv.h>
#include <ftw.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <dirent.h>
#include <sys/stat.h>
#include <sys/syscall.h>
#include <unistd.h>

#define WEAK __attribute__((weak))
#define E_FAIL ((int32_t)0x80004005)
#define ERROR_NO_NETWORK 1222

/* ---- user32: no Windows windows exist ---- */
WEAK intptr_t SendMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
WEAK int PostMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
WEAK intptr_t FindWindow(const char *className, const char *windowName) { return 0; }
WEAK int SetForegroundWindow(intptr_t hWnd) { return 0; }
WEAK int ShowWindowAsync(intptr_t hWnd, int nCmdShow) { return 0; }
WEAK int ClientToScreen(intptr_t hWnd, void *point) { return 0; }
WEAK intptr_t GetSystemMenu(intptr_t hWnd, int revert) { return 0; }
WEAK intptr_t GetForegroundWindow(void) { return 0; }
WEAK uint32_t GetWindowThreadProcessId(intptr_t hWnd, uint32_t *processId) { return 0; }
WEAK int AttachThreadInput(uint32_t idAttach, uint32_t idAttachTo, int attach) { return 0; }
WEAK int MessageBeep(uint32_t type) { return 1; }

/* ---- kernel32 ---- */
WEAK uint32_t GetCurrentThreadId(void) { return (uint32_t)syscall(SYS_gettid); }

typedef struct {
	uint32_t dwLength, dwMemoryLoad;
	uint64_t ullTotalPhys, ullAvailPhys, ullTotalPageFile, ullAvailPageFile;
	uint64_t ullTotalVirtual, ullAvailVirtual, ullAvailExtendedVirtual;
} MEMORYSTATUSEX;

WEAK int GlobalMemoryStatusEx(MEMORYSTATUSEX *st)
{
	uint64_t total = 0, avail = 0, swapTotal = 0, swapFree = 0, kb;
	char line[256], key[64];
	FILE *f = fopen("/proc/meminfo", "r");
	if (!f)
		return 0;
	while (fgets(line, sizeof line, f)) {
		if (sscanf(line, "%63[^:]: %lu", key, &kb) != 2)
			continue;
		if (!strcmp(key, "MemTotal")) total = kb * 1024;
		else if (!strcmp(key, "MemAvailable")) avail = kb * 1024;
		else if (!strcmp(key, "SwapTotal")) swapTotal = kb * 1024;
		else if (!strcmp(key, "SwapFree")) swapFree = kb * 1024;
	}
	fclose(f);
	st->ullTotalPhys = total;
	st->ullAvailPhys = avail;
	st->dwMemoryLoad = total ? (uint32_t)(100 - avail * 100 / total) : 0;
	st->ullTotalPageFile = total + swapTotal;
	st->ullAvailPageFile = avail + swapFree;
	st->ullTotalVirtual = 0x7FFFFFFE0000ull;	/* the user address space of 64-bit Windows */
	st->ullAvailVirtual = st->ullTotalVirtual;
	st->ullAvailExtendedVirtual = 0;
	return 1;
}

/* ---- ole32: COM initialisation counted per thread ---- */
static __thread int com_count;
WEAK int32_t CoInitialize(void *reserved) { return com_count++ == 0 ? 0 /* S_OK */ : 1 /* S_FALSE */; }
WEAK void CoUninitialize(void) { if (com_count > 0) com_count--; }

/* ---- mpr: no network provider ---- */
WEAK uint32_t WNetConnectionDialog(intptr_t hWnd, uint32_t type) { return ERROR_NO_NETWORK; }
WEAK uint32_t WNetDisconnectDialog(intptr_t hWnd, uint32_t type) { return ERROR_NO_NETWORK; }

/* ---- shell32 ---- */
typedef struct {
	uint32_t cbSize;
	int64_t i64Size, i64NumItems;
} SHQUERYRBINFO;

static __thread int64_t trash_bytes;

static int add_size(const char *path, const struct stat *sb, int type, struct FTW *ftw)
{
	if (type == FTW_F || type == FTW_SL)
		trash_bytes += sb->st_size;
	return 0;
}

/* Every drive's recycle bin is the one Trash here, whatever the root. */
WEAK int32_t SHQueryRecycleBin(const char *rootPath, SHQUERYRBINFO *info)
{
	char dir[4096];
	const char *data = getenv("XDG_DATA_HOME");
	if (data && *data)
		snprintf(dir, sizeof dir, "%s/Trash/files", data);
	else
		snprintf(dir, sizeof dir, "%s/.local/share/Trash/files", getenv("HOME") ? getenv("HOME") : "");
	info->i64Size = 0;
	info->i64NumItems = 0;
	DIR *d = opendir(dir);
	if (!d)
		return 0;
	struct dirent *e;
	while ((e = readdir(d)))
		if (strcmp(e->d_name, ".") && strcmp(e->d_name, ".."))
			info->i64NumItems++;
	closedir(d);
	trash_bytes = 0;
	nftw(dir, add_size, 16, FTW_PHYS);
	info->i64Size = trash_bytes;
	return 0;
}

WEAK int SHObjectProperties(intptr_t hWnd, uint32_t type, const void *objectName, const void *propertyPage) { return 0; }

/* ---- shlwapi ---- */
WEAK int32_t SHAutoComplete(intptr_t hWnd, uint32_t flags) { return E_FAIL; }

/* ---- msvcrt: _controlfp, exception mask bits only (a set bit masks the exception) ---- */
#define _EM_INEXACT 0x01
#define _EM_UNDERFLOW 0x02
#define _EM_OVERFLOW 0x04
#define _EM_ZERODIVIDE 0x08
#define _EM_INVALID 0x10
#define _EM_DENORMAL 0x80000

static const struct { unsigned ms; int fe; } em_map[] = {
	{ _EM_INEXACT, FE_INEXACT }, { _EM_UNDERFLOW, FE_UNDERFLOW }, { _EM_OVERFLOW, FE_OVERFLOW },
	{ _EM_ZERODIVIDE, FE_DIVBYZERO }, { _EM_INVALID, FE_INVALID },
};

WEAK unsigned _controlfp(unsigned newControl, unsigned mask)
{
	for (size_t i = 0; i < sizeof em_map / sizeof em_map[0]; i++) {
		if (!(mask & em_map[i].ms))
			continue;
		if (newControl & em_map[i].ms)
			fedisableexcept(em_map[i].fe);
		else
			feenableexcept(em_map[i].fe);
	}
	int enabled = fegetexcept();
	unsigned word = _EM_DENORMAL;
	for (size_t i = 0; i < sizeof em_map / sizeof em_map[0]; i++)
		if (!(enabled & em_map[i].fe))
			word |= em_map[i].ms;
	return word;
}
