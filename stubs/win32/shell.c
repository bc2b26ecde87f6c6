/*
 * Stand-in for the shell entry points that LANLALOR.ExplorerControls (ShellDll) declares:
 *   shell32  SHGetDesktopFolder: there is no shell folder object here, so it answers E_FAIL with no object,
 *            as Windows does when the shell cannot give one, and the callers' own path for that runs;
 *            SHGetSpecialFolderLocation: the item id list of a special folder in the form the rest of the
 *            stand-in reads (each SHITEMID holds one name, see SHGetPathFromIDList): the desktop is the empty
 *            list, My Documents (the desktop's item, as on XP), My Computer, the network and the control panel
 *            their "::{GUID}" names;
 *            SHLockShared / SHUnlockShared: no process here hands out shared id lists (Explorer's %I), so a
 *            handle names no block and locking gives NULL;
 *   mpr      WNetAddConnection3: no network provider is installed, so it answers ERROR_NO_NETWORK.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define S_OK 0
#define E_FAIL ((int)0x80004005)
#define E_INVALIDARG ((int)0x80070057)
#define E_OUTOFMEMORY ((int)0x8007000E)
#define ERROR_NO_NETWORK 1222

#define CSIDL_DESKTOP 0x0000
#define CSIDL_CONTROLS 0x0003
#define CSIDL_MYDOCUMENTS 0x000c
#define CSIDL_DRIVES 0x0011
#define CSIDL_NETWORK 0x0012

#define GUID_MYCOMPUTER "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}"

int SHGetDesktopFolder(void **ppshf)
{
	if (ppshf != NULL) *ppshf = NULL;
	return E_FAIL;
}

/* Builds an id list of the names split at '\\' ("" gives the empty list); the caller frees it with CoTaskMemFree. */
static uint8_t *make_idl(const char *names)
{
	size_t len = strlen(names);
	uint8_t *idl = malloc(len * 3 + 4), *p = idl;
	if (idl == NULL) return NULL;
	for (const char *s = names; *s; )
	{
		const char *e = strchr(s, '\\');
		size_t n = e ? (size_t)(e - s) : strlen(s);
		if (n > 0)
		{
			uint16_t cb = (uint16_t)(n + 3);
			p[0] = (uint8_t)cb;
			p[1] = (uint8_t)(cb >> 8);
			memcpy(p + 2, s, n);
			p[2 + n] = 0;
			p += cb;
		}
		s += n + (e ? 1 : 0);
	}
	p[0] = p[1] = 0;
	return idl;
}

int SHGetSpecialFolderLocation(int hwndOwner, int nFolder, void **ppidl)
{
	uint8_t *idl;
	*ppidl = NULL;
	switch (nFolder)
	{
	case CSIDL_DESKTOP:
		idl = make_idl("");
		break;
	case CSIDL_CONTROLS:
		idl = make_idl(GUID_MYCOMPUTER "\\::{21EC2020-3AEA-1069-A2DD-08002B30309D}");
		break;
	case CSIDL_MYDOCUMENTS:
		idl = make_idl("::{450D8FBA-AD25-11D0-98A8-0800361B1103}");
		break;
	case CSIDL_DRIVES:
		idl = make_idl(GUID_MYCOMPUTER);
		break;
	case CSIDL_NETWORK:
		idl = make_idl("::{208D2C60-3AEA-1069-A2D7-08002B30309D}");
		break;
	default:
		return E_INVALIDARG;
	}
	if (idl == NULL) return E_OUTOFMEMORY;
	*ppidl = idl;
	return S_OK;
}

void *SHLockShared(void *hData, uint32_t dwProcessId)
{
	return NULL;
}

int SHUnlockShared(void *pvData)
{
	return pvData != NULL;
}

uint32_t WNetAddConnection3(intptr_t hwndOwner, void *lpNetResource, const char *lpPassword, const char *lpUserName,
	uint32_t dwFlags)
{
	return ERROR_NO_NETWORK;
}
