/*
 * Stand-in for a Susie image plug-in (*.spi, on Windows a third-party DLL): decodes binary PPM (P6) files into a
 * 24-bit bottom-up DIB, with the entry points that UnmanageUtil calls (GetPluginInfo, IsSupported,
 * GetPictureInfo, GetPicture, ConfigurationDlg). Integer widths are those of the Windows API (long and DWORD are
 * 32 bits); PictureInfo is packed with 16-bit densities and depth, as UnmanageUtil declares it. Memory handed to
 * the caller is malloc'd, which is what the LocalLock/LocalFree of stubs/win32 work on.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SPI_ALL_RIGHT		0
#define SPI_NO_FUNCTION		-1
#define SPI_ABORT		1
#define SPI_NOT_SUPPORT		2
#define SPI_OUT_OF_ORDER	3
#define SPI_NO_MEMORY		4
#define SPI_FILE_READ_ERROR	6

#pragma pack(push, 1)
typedef struct
{
	uint32_t left, top, width, height;
	uint16_t x_density, y_density;
	int16_t colorDepth;
	void *hInfo;
} PictureInfo;
#pragma pack(pop)

typedef struct
{
	int32_t biSize, biWidth, biHeight;
	int16_t biPlanes, biBitCount;
	int32_t biCompression, biSizeImage, biXPelsPerMeter, biYPelsPerMeter, biClrUsed, biClrImportant;
} BITMAPINFOHEADER;

typedef int (*ProgressCallback)(int32_t nNum, int32_t nDenom, int32_t lData);

static const char *plugin_info[] = { "00IN", "PPM (P6) plug-in", "*.ppm;*.pnm", "Portable Pixmap (P6)" };

/* 0: API version, 1: about text, 2n: extensions, 2n+1: their format name. */
int GetPluginInfo(int32_t infono, char *buf, int32_t buflen)
{
	if (infono < 0 || infono > 3 || buflen <= 0)
		return 0;
	snprintf(buf, buflen, "%s", plugin_info[infono]);
	return (int)strlen(buf);
}

/* dw points at the first bytes (up to 2 KB) of the file. */
int IsSupported(char *filename, uintptr_t dw)
{
	const unsigned char *p = (const unsigned char *)dw;
	return p != NULL && p[0] == 'P' && p[1] == '6' && isspace(p[2]);
}

/* Reads the file from the given offset; returns malloc'd bytes or NULL. */
static unsigned char *read_file(const char *path, long offset, size_t *size)
{
	FILE *f = fopen(path, "rb");
	unsigned char *data = NULL;
	long end;

	if (f == NULL)
		return NULL;
	if (fseek(f, 0, SEEK_END) == 0 && (end = ftell(f)) >= offset && fseek(f, offset, SEEK_SET) == 0)
	{
		*size = end - offset;
		data = malloc(*size + 1);
		if (data != NULL && fread(data, 1, *size, f) != *size)
		{
			free(data);
			data = NULL;
		}
	}
	fclose(f);
	return data;
}

/* Parses "P6 width height maxval" with its comments; returns the offset of the samples, 0 if not a P6 picture. */
static size_t parse_header(const unsigned char *p, size_t n, int *v)
{
	size_t i = 2;
	int k;

	if (n < 3 || p[0] != 'P' || p[1] != '6')
		return 0;
	for (k = 0; k < 3; k++)
	{
		while (i < n && (isspace(p[i]) || p[i] == '#'))
		{
			if (p[i] == '#')
				while (i < n && p[i] != '\n')
					i++;
			else
				i++;
		}
		if (i >= n || !isdigit(p[i]))
			return 0;
		for (v[k] = 0; i < n && isdigit(p[i]) && v[k] < 100000; i++)
			v[k] = v[k] * 10 + (p[i] - '0');
	}
	if (i >= n || !isspace(p[i]) || v[0] <= 0 || v[1] <= 0 || v[2] <= 0 || v[2] > 255)
		return 0;
	return i + 1;
}

/* Only file input (flag 0: buf is the file name, len the offset of the picture in it) is read. */
static unsigned char *load(const char *buf, int32_t len, uint32_t flag, size_t *size, size_t *offset, int *v, int *err)
{
	unsigned char *data;

	*err = SPI_NO_FUNCTION;
	if ((flag & 7) != 0)
		return NULL;
	*err = SPI_FILE_READ_ERROR;
	if ((data = read_file(buf, len, size)) == NULL)
		return NULL;
	*err = SPI_NOT_SUPPORT;
	if ((*offset = parse_header(data, *size, v)) == 0)
	{
		free(data);
		return NULL;
	}
	*err = SPI_ALL_RIGHT;
	return data;
}

int GetPictureInfo(char *buf, int32_t len, uint32_t flag, PictureInfo *lpInfo)
{
	size_t size, offset;
	int v[3], err;
	unsigned char *data = load(buf, len, flag, &size, &offset, v, &err);

	if (data == NULL)
		return err;
	free(data);
	memset(lpInfo, 0, sizeof(*lpInfo));
	lpInfo->width = v[0];
	lpInfo->height = v[1];
	lpInfo->colorDepth = 24;
	return SPI_ALL_RIGHT;
}

int GetPicture(char *buf, int32_t len, uint32_t flag, void **pHBInfo, void **pHBm, ProgressCallback lpPrgressCallback, int32_t lData)
{
	size_t size, offset;
	int v[3], err, x, y, stride;
	unsigned char *data = load(buf, len, flag, &size, &offset, v, &err), *bits, *src, *dst;
	BITMAPINFOHEADER *bi;

	if (data == NULL)
		return err;
	if (size - offset < (size_t)v[0] * v[1] * 3)
	{
		free(data);
		return SPI_OUT_OF_ORDER;
	}
	stride = (v[0] * 3 + 3) & ~3;
	bi = calloc(1, sizeof(*bi));
	bits = calloc(v[1], stride);
	if (bi == NULL || bits == NULL)
	{
		free(bi);
		free(bits);
		free(data);
		return SPI_NO_MEMORY;
	}
	bi->biSize = sizeof(*bi);
	bi->biWidth = v[0];
	bi->biHeight = v[1];
	bi->biPlanes = 1;
	bi->biBitCount = 24;
	bi->biSizeImage = stride * v[1];
	for (y = 0; y < v[1]; y++)
	{
		if (lpPrgressCallback != NULL && lpPrgressCallback(y, v[1], lData) != 0)
		{
			free(bi);
			free(bits);
			free(data);
			return SPI_ABORT;
		}
		src = data + offset + (size_t)y * v[0] * 3;
		dst = bits + (size_t)(v[1] - 1 - y) * stride;
		for (x = 0; x < v[0]; x++, src += 3, dst += 3)
		{
			dst[0] = src[2] * 255 / v[2];
			dst[1] = src[1] * 255 / v[2];
			dst[2] = src[0] * 255 / v[2];
		}
	}
	free(data);
	*pHBInfo = bi;
	*pHBm = bits;
	return SPI_ALL_RIGHT;
}

/* The plug-in has no settings and no dialog of its own. */
int ConfigurationDlg(void *parent, int32_t fnc)
{
	return SPI_NO_FUNCTION;
}
