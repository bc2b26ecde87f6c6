/*
 * Stand-in for the Windows entry points that UnmanageUtil declares to run Susie plug-ins: kernel32
 * LoadLibrary, FreeLibrary, GetProcAddress, LocalLock, LocalUnlock, LocalFree; gdi32 SetStretchBltMode,
 * StretchDIBits; and the maker's native helper "Invoke" (entry InvokeFunc), which calls a plug-in function.
 * UnmanageUtil declares module handles and function pointers as int: they are small tokens here, the real pointers
 * from dlopen/dlsym stay in the tables below. Local memory handles are malloc'd pointers (LMEM_FIXED).
 * The HDC that Mono's Graphics.GetHdc gives is libgdiplus' graphics object; StretchDIBits draws through libgdiplus.
 */
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <unistd.h>

#define ERROR_FILE_NOT_FOUND	2
#define ERROR_INVALID_HANDLE	6
#define ERROR_NOT_ENOUGH_MEMORY	8
#define ERROR_PROC_NOT_FOUND	127
#define ERROR_BAD_EXE_FORMAT	193

#define MAX_MODULES	1024
#define PROC_TOKEN_BASE	0x10000

static pthread_mutex_t table_lock = PTHREAD_MUTEX_INITIALIZER;
static void *modules[MAX_MODULES];	/* module token = index + 1 */
static void **procs;			/* function token = PROC_TOKEN_BASE + index */
static int proc_count, proc_capacity;

int LoadLibrary(const char *name)
{
	void *handle = dlopen(name, RTLD_NOW | RTLD_LOCAL);
	int i;

	if (handle == NULL)
	{
		errno = access(name, F_OK) == 0 ? ERROR_BAD_EXE_FORMAT : ERROR_FILE_NOT_FOUND;
		return 0;
	}
	pthread_mutex_lock(&table_lock);
	for (i = 0; i < MAX_MODULES && modules[i] != NULL; i++)
		;
	if (i < MAX_MODULES)
		modules[i] = handle;
	pthread_mutex_unlock(&table_lock);
	if (i == MAX_MODULES)
	{
		dlclose(handle);
		errno = ERROR_NOT_ENOUGH_MEMORY;
		return 0;
	}
	return i + 1;
}

static void *module_of(int token)
{
	void *handle = NULL;

	pthread_mutex_lock(&table_lock);
	if (token >= 1 && token <= MAX_MODULES)
		handle = modules[token - 1];
	pthread_mutex_unlock(&table_lock);
	return handle;
}

int FreeLibrary(int hLibModule)
{
	void *handle = module_of(hLibModule);

	if (handle == NULL)
	{
		errno = ERROR_INVALID_HANDLE;
		return 0;
	}
	pthread_mutex_lock(&table_lock);
	modules[hLibModule - 1] = NULL;
	pthread_mutex_unlock(&table_lock);
	dlclose(handle);
	return 1;
}

/* The same function always gets the same token, so repeated look-ups do not fill the table. */
int GetProcAddress(int hModule, const char *lpProcName)
{
	void *handle = module_of(hModule), *func, **grown;
	int i, token = 0;

	if (handle == NULL)
	{
		errno = ERROR_INVALID_HANDLE;
		return 0;
	}
	if ((func = dlsym(handle, lpProcName)) == NULL)
	{
		errno = ERROR_PROC_NOT_FOUND;
		return 0;
	}
	pthread_mutex_lock(&table_lock);
	for (i = 0; i < proc_count && procs[i] != func; i++)
		;
	if (i == proc_count && proc_count == proc_capacity)
	{
		grown = realloc(procs, sizeof(void *) * (proc_capacity + 64));
		if (grown != NULL)
		{
			procs = grown;
			proc_capacity += 64;
		}
	}
	if (i < proc_capacity)
	{
		if (i == proc_count)
			procs[proc_count++] = func;
		token = PROC_TOKEN_BASE + i;
	}
	pthread_mutex_unlock(&table_lock);
	if (token == 0)
		errno = ERROR_NOT_ENOUGH_MEMORY;
	return token;
}

typedef int (*plugin_func)(intptr_t, intptr_t, intptr_t, intptr_t, intptr_t, intptr_t, intptr_t);

/*
 * Calls the function behind a token with up to seven integer or pointer arguments (all that the Susie entry points
 * take; unused ones are ignored by the callee). It must not become a tail call: that would write the seventh
 * argument into the caller's frame.
 */
__attribute__((optimize("no-optimize-sibling-calls")))
int InvokeFunc(int funcptr, intptr_t a1, intptr_t a2, intptr_t a3, intptr_t a4, intptr_t a5, intptr_t a6, intptr_t a7)
{
	plugin_func func;

	pthread_mutex_lock(&table_lock);
	func = (plugin_func)procs[funcptr - PROC_TOKEN_BASE];
	pthread_mutex_unlock(&table_lock);
	return func(a1, a2, a3, a4, a5, a6, a7);
}

void *LocalLock(void *hMem)
{
	return hMem;
}

int LocalUnlock(void *hMem)
{
	return 0;
}

void *LocalFree(void *hMem)
{
	free(hMem);
	return NULL;
}

#define HALFTONE			4
#define BLACKONWHITE			1
#define PixelFormat32bppARGB		0x26200A
#define UnitPixel			2
#define InterpolationModeNearestNeighbor	5
#define InterpolationModeHighQualityBicubic	7

/* The stretching mode belongs to the device context; a DC is used on one thread. */
static __thread void *mode_hdc;
static __thread int mode_value;

int SetStretchBltMode(void *hdc, int iStretchMode)
{
	int old = (hdc == mode_hdc && mode_value != 0) ? mode_value : BLACKONWHITE;

	mode_hdc = hdc;
	mode_value = iStretchMode;
	return old;
}

typedef struct
{
	int32_t biSize, biWidth, biHeight;
	int16_t biPlanes, biBitCount;
	int32_t biCompression, biSizeImage, biXPelsPerMeter, biYPelsPerMeter, biClrUsed, biClrImportant;
} BITMAPINFOHEADER;

static struct
{
	int (*GetDC)(void *, void **);
	int (*ReleaseDC)(void *, void *);
	int (*CreateBitmapFromScan0)(int, int, int, int, void *, void **);
	int (*DrawImageRectRectI)(void *, void *, int, int, int, int, int, int, int, int, int, void *, void *, void *);
	int (*DisposeImage)(void *);
	int (*GetInterpolationMode)(void *, int *);
	int (*SetInterpolationMode)(void *, int);
} gdip;

/* libgdiplus is already loaded by Mono's System.Drawing; this finds the same instance. */
static int load_gdiplus(void)
{
	void *lib;

	if (gdip.GetDC != NULL)
		return 1;
	if ((lib = dlopen("libgdiplus.so.0", RTLD_NOW)) == NULL)
		return 0;
	gdip.ReleaseDC = dlsym(lib, "GdipReleaseDC");
	gdip.CreateBitmapFromScan0 = dlsym(lib, "GdipCreateBitmapFromScan0");
	gdip.DrawImageRectRectI = dlsym(lib, "GdipDrawImageRectRectI");
	gdip.DisposeImage = dlsym(lib, "GdipDisposeImage");
	gdip.GetInterpolationMode = dlsym(lib, "GdipGetInterpolationMode");
	gdip.SetInterpolationMode = dlsym(lib, "GdipSetInterpolationMode");
	gdip.GetDC = dlsym(lib, "GdipGetDC");
	return 1;
}

/*
 * Draws a 24 or 32 bpp DIB (bottom-up or top-down). libgdiplus draws nothing from 24-bit caller memory, so the DIB
 * is converted to opaque 32 bpp ARGB; and it refuses to draw while the HDC is held, so the HDC is released for the
 * drawing and taken again for the caller's ReleaseHdc. Returns the number of scan lines drawn, 0 on failure.
 */
int StretchDIBits(void *hdc, int XDest, int YDest, int nDestWidth, int nDestHeight, int XSrc, int YSrc,
	int nSrcWidth, int nSrcHeight, const void *lpBits, const BITMAPINFOHEADER *lpBitsInfo, unsigned int iUsage,
	unsigned int dwRop)
{
	int width = lpBitsInfo->biWidth, height = abs(lpBitsInfo->biHeight), bytes = lpBitsInfo->biBitCount / 8;
	int stride = (width * lpBitsInfo->biBitCount + 31) / 32 * 4, x, y, mode, old_mode, status;
	uint32_t *argb, *dst;
	const uint8_t *src;
	void *bitmap = NULL, *held;

	if ((bytes != 3 && bytes != 4) || !load_gdiplus() || (argb = malloc((size_t)width * height * 4)) == NULL)
		return 0;
	for (y = 0; y < height; y++)
	{
		src = (const uint8_t *)lpBits + (size_t)(lpBitsInfo->biHeight > 0 ? height - 1 - y : y) * stride;
		dst = argb + (size_t)y * width;
		for (x = 0; x < width; x++, src += bytes)
			dst[x] = 0xFF000000u | (uint32_t)src[2] << 16 | (uint32_t)src[1] << 8 | src[0];
	}
	mode = (hdc == mode_hdc) ? mode_value : BLACKONWHITE;
	gdip.ReleaseDC(hdc, hdc);
	status = gdip.CreateBitmapFromScan0(width, height, width * 4, PixelFormat32bppARGB, argb, &bitmap);
	if (status == 0)
	{
		gdip.GetInterpolationMode(hdc, &old_mode);
		gdip.SetInterpolationMode(hdc, mode == HALFTONE ? InterpolationModeHighQualityBicubic : InterpolationModeNearestNeighbor);
		status = gdip.DrawImageRectRectI(hdc, bitmap, XDest, YDest, nDestWidth, nDestHeight, XSrc,
			lpBitsInfo->biHeight > 0 ? height - YSrc - nSrcHeight : YSrc, nSrcWidth, nSrcHeight, UnitPixel, NULL, NULL, NULL);
		gdip.SetInterpolationMode(hdc, old_mode);
		gdip.DisposeImage(bitmap);
	}
	gdip.GetDC(hdc, &held);
	free(argb);
	return status == 0 ? nSrcHeight : 0;
}
