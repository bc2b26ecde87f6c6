/*
 * Stand-in for the Windows entry points of the Explorer extension (ShellExt.cs) and of its host:
 *   user32   InsertMenu, and CreatePopupMenu, GetMenuItemCount, GetMenuItemID, GetMenuStringA for the host
 *            that reads the menu back (a small menu table kept here; handles are small tokens);
 *   shell32  DragQueryFile over a DROPFILES block (ANSI or wide names; wide ones are given out as UTF-8),
 *            SHGetPathFromIDList over an item id list whose ids each hold one folder or file name;
 *   ole32    ReleaseStgMedium (an HGLOBAL medium is freed, the memory came from malloc);
 *   kernel32 GlobalUnlock (HGLOBALs here are plain pointers, never locked).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define MF_BYPOSITION 0x400
#define MENU_MAX 16
#define ITEM_MAX 64
#define MENU_TOKEN 0x4d00

typedef struct
{
	unsigned flags;
	int id;
	char text[256];
} MenuItem;

typedef struct
{
	int used;
	int count;
	MenuItem items[ITEM_MAX];
} Menu;

static Menu menus[MENU_MAX];

static Menu *find_menu(intptr_t h)
{
	intptr_t i = h - MENU_TOKEN;
	return (i >= 0 && i < MENU_MAX && menus[i].used) ? &menus[i] : NULL;
}

intptr_t CreatePopupMenu(void)
{
	for (int i = 0; i < MENU_MAX; i++)
	{
		if (!menus[i].used)
		{
			memset(&menus[i], 0, sizeof(Menu));
			menus[i].used = 1;
			return MENU_TOKEN + i;
		}
	}
	return 0;
}

/* Inserts before the item at wPosition (MF_BYPOSITION) or before the item with that id; past the end appends. */
int InsertMenu(intptr_t hMenu, int wPosition, unsigned wFlags, int wIDNewItem, const char *lpNewItem)
{
	Menu *m = find_menu(hMenu);
	if (m == NULL || m->count == ITEM_MAX) return 0;
	int at = m->count;
	if (wFlags & MF_BYPOSITION)
	{
		if (wPosition >= 0 && wPosition < m->count) at = wPosition;
	}
	else
	{
		for (int i = 0; i < m->count; i++) if (m->items[i].id == wPosition) { at = i; break; }
	}
	memmove(&m->items[at + 1], &m->items[at], (m->count - at) * sizeof(MenuItem));
	MenuItem *it = &m->items[at];
	it->flags = wFlags & ~MF_BYPOSITION;
	it->id = wIDNewItem;
	it->text[0] = 0;
	if (lpNewItem != NULL)
	{
		strncpy(it->text, lpNewItem, sizeof(it->text) - 1);
		it->text[sizeof(it->text) - 1] = 0;
	}
	m->count++;
	return 1;
}

int GetMenuItemCount(intptr_t hMenu)
{
	Menu *m = find_menu(hMenu);
	return m ? m->count : -1;
}

unsigned GetMenuItemID(intptr_t hMenu, int nPos)
{
	Menu *m = find_menu(hMenu);
	return (m && nPos >= 0 && nPos < m->count) ? (unsigned)m->items[nPos].id : 0xffffffffu;
}

int GetMenuStringA(intptr_t hMenu, unsigned uIDItem, char *lpString, int cchMax, unsigned flags)
{
	Menu *m = find_menu(hMenu);
	if (m == NULL) return 0;
	for (int i = 0; i < m->count; i++)
	{
		if ((flags & MF_BYPOSITION) ? (unsigned)i != uIDItem : (unsigned)m->items[i].id != uIDItem) continue;
		int len = (int)strlen(m->items[i].text);
		if (lpString == NULL || cchMax <= 0) return len;
		if (len > cchMax - 1) len = cchMax - 1;
		memcpy(lpString, m->items[i].text, len);
		lpString[len] = 0;
		return len;
	}
	return 0;
}

typedef struct
{
	uint32_t pFiles;
	int32_t x, y;
	int32_t fNC;
	int32_t fWide;
} DROPFILES;

/* UTF-16 name to UTF-8; returns the bytes it takes, writes at most cap bytes when out is given. */
static int utf16_to_utf8(const uint16_t *w, char *out, int cap)
{
	int n = 0;
	for (; *w; w++)
	{
		uint32_t c = *w;
		if (c >= 0xd800 && c < 0xdc00 && w[1] >= 0xdc00 && w[1] < 0xe000)
		{
			c = 0x10000 + ((c - 0xd800) << 10) + (w[1] - 0xdc00);
			w++;
		}
		char b[4];
		int k;
		if (c < 0x80) { b[0] = (char)c; k = 1; }
		else if (c < 0x800) { b[0] = (char)(0xc0 | c >> 6); b[1] = (char)(0x80 | (c & 0x3f)); k = 2; }
		else if (c < 0x10000) { b[0] = (char)(0xe0 | c >> 12); b[1] = (char)(0x80 | (c >> 6 & 0x3f)); b[2] = (char)(0x80 | (c & 0x3f)); k = 3; }
		else { b[0] = (char)(0xf0 | c >> 18); b[1] = (char)(0x80 | (c >> 12 & 0x3f)); b[2] = (char)(0x80 | (c >> 6 & 0x3f)); b[3] = (char)(0x80 | (c & 0x3f)); k = 4; }
		if (out != NULL)
		{
			if (n + k > cap) break;
			memcpy(out + n, b, k);
		}
		n += k;
	}
	return n;
}

/* iFile 0xFFFFFFFF gives the count; a NULL buffer gives the name's length; else copies at most cch-1 bytes. */
unsigned DragQueryFile(void *hDrop, unsigned iFile, char *lpszFile, int cch)
{
	const DROPFILES *df = hDrop;
	if (df == NULL) return 0;
	const char *p = (const char *)df + df->pFiles;
	unsigned n = 0;
	while (df->fWide ? *(const uint16_t *)p != 0 : *p != 0)
	{
		int bytes;
		if (df->fWide)
		{
			const uint16_t *w = (const uint16_t *)p;
			while (*w) w++;
			bytes = (int)((const char *)(w + 1) - p);
		}
		else
		{
			bytes = (int)strlen(p) + 1;
		}
		if (n == iFile)
		{
			int len = df->fWide ? utf16_to_utf8((const uint16_t *)p, NULL, 0) : bytes - 1;
			if (lpszFile == NULL) return len;
			if (cch <= 0) return 0;
			if (len > cch - 1) len = cch - 1;
			if (df->fWide) len = utf16_to_utf8((const uint16_t *)p, lpszFile, len);
			else memcpy(lpszFile, p, len);
			lpszFile[len] = 0;
			return len;
		}
		p += bytes;
		n++;
	}
	return iFile == 0xffffffffu ? n : 0;
}

/* Each SHITEMID (cb, then cb-2 bytes) holds one name; the names joined under '/' make the path. */
int SHGetPathFromIDList(const uint8_t *pidl, char *pszPath)
{
	if (pidl == NULL || pszPath == NULL) return 0;
	int len = 0;
	pszPath[0] = 0;
	for (uint16_t cb; (cb = (uint16_t)(pidl[0] | pidl[1] << 8)) != 0; pidl += cb)
	{
		int k = (int)strnlen((const char *)pidl + 2, cb - 2);
		if (k >= 2 && pidl[2] == ':' && pidl[3] == ':') return 0; /* a virtual folder ("::{GUID}") has no path */
		if (len + 1 + k >= 260) return 0;
		if (pidl[2] != '/') pszPath[len++] = '/';
		memcpy(pszPath + len, pidl + 2, k);
		len += k;
	}
	pszPath[len] = 0;
	return len > 0;
}

typedef struct
{
	uint32_t tymed;
	void *hGlobal;
	uint32_t pUnkForRelease;
} STGMEDIUM;

void ReleaseStgMedium(STGMEDIUM *pmedium)
{
	if (pmedium != NULL && pmedium->tymed == 1 && pmedium->pUnkForRelease == 0)
	{
		free(pmedium->hGlobal);
	}
}

int GlobalUnlock(void *hMem)
{
	return 0;
}
