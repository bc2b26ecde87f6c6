/*
 * Stand-in for the kernel32 and shell32 entry points that FileMasterService's FileApi declares
 * (LANLALOR.FileMasterService): CreateFile, ReadFile, WriteFile, CloseHandle, SetFilePointer,
 * SetEndOfFile, GetFileTime, SetFileTime, GetFileSizeEx, GetFileAttributes, SetFileAttributes,
 * VirtualAlloc, VirtualFree, GetDriveType, GetDiskFreeSpace, GetDiskFreeSpaceEx,
 * GetVolumeInformation and SHFileOperation (its wide form SHFileOperationW: the name lists hold NULs,
 * which only the UTF-16 marshalling keeps).
 * Files are opened with open(2) and handed out as small handle tokens; paths may carry the
 * \\?\ prefix and '\' separators as on Windows. Volume facts come from statvfs and /proc/mounts.
 * SHFileOperation moves, renames and deletes with rename/unlink (copying across devices);
 * FOF_ALLOWUNDO deletes go to the freedesktop Trash ($XDG_DATA_HOME or ~/.local/share).
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <ftw.h>
#include <limits.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <time.h>
#include <unistd.h>

#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u
#define CREATE_NEW 1
#define CREATE_ALWAYS 2
#define OPEN_EXISTING 3
#define OPEN_ALWAYS 4
#define TRUNCATE_EXISTING 5
#define FILE_FLAG_DELETE_ON_CLOSE 0x04000000u
#define FILE_FLAG_BACKUP_SEMANTICS 0x02000000u
#define FILE_ATTRIBUTE_READONLY 0x1
#define FILE_ATTRIBUTE_HIDDEN 0x2
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define FILE_ATTRIBUTE_NORMAL 0x80
#define MEM_COMMIT 0x1000u
#define MEM_RESERVE 0x2000u
#define FO_MOVE 1
#define FO_DELETE 3
#define FO_RENAME 4
#define FOF_MULTIDESTFILES 0x1
#define FOF_ALLOWUNDO 0x40
#define DRIVE_NO_ROOT_DIR 1
#define DRIVE_FIXED 3
#define DRIVE_REMOTE 4
#define DRIVE_CDROM 5
#define DRIVE_RAMDISK 6
/* FILETIME counts 100 ns steps from 1601-01-01 */
#define EPOCH_DIFF 116444736000000000LL

typedef int BOOL;

/* ---- paths ---- */

/* Windows path -> Linux path: drops \\?\ (or \\?\UNC\) and turns '\' into '/'. */
static void unix_path(const char *src, char *dst)
{
	if (strncmp(src, "\\\\?\\UNC\\", 8) == 0)
		src += 8;
	else if (strncmp(src, "\\\\?\\", 4) == 0)
		src += 4;
	snprintf(dst, PATH_MAX, "%s", src);
	for (char *p = dst; *p; p++)
		if (*p == '\\')
			*p = '/';
	size_t n = strlen(dst);
	while (n > 1 && dst[n - 1] == '/')
		dst[--n] = 0;
}

static const char *base_name(const char *path)
{
	const char *s = strrchr(path, '/');
	return s ? s + 1 : path;
}

/* ---- handles: small tokens for the open descriptors ---- */

#define MAX_HANDLES 4096
#define HANDLE_BASE 0x100
static struct { int used, fd; char *delete_path; } handles[MAX_HANDLES];
static int next_handle;
static pthread_mutex_t handle_lock = PTHREAD_MUTEX_INITIALIZER;

static int fd_of(intptr_t h)
{
	int i = (int)(h - HANDLE_BASE);
	if (i < 0 || i >= MAX_HANDLES || !handles[i].used) {
		errno = EBADF;
		return -1;
	}
	return handles[i].fd;
}

intptr_t CreateFile(const char *name, uint32_t access, uint32_t share, void *security, uint32_t disposition,
	uint32_t flags, void *templ)
{
	char path[PATH_MAX];
	struct stat st;
	unix_path(name, path);
	int isdir = stat(path, &st) == 0 && S_ISDIR(st.st_mode);
	int oflags;
	if (isdir) {
		if (!(flags & FILE_FLAG_BACKUP_SEMANTICS)) {
			errno = EISDIR;
			return -1;
		}
		oflags = O_RDONLY | O_DIRECTORY;
	} else {
		oflags = (access & GENERIC_WRITE) ? ((access & GENERIC_READ) ? O_RDWR : O_WRONLY) : O_RDONLY;
		switch (disposition) {
		case CREATE_NEW: oflags |= O_CREAT | O_EXCL; break;
		case CREATE_ALWAYS: oflags |= O_CREAT | O_TRUNC; break;
		case OPEN_ALWAYS: oflags |= O_CREAT; break;
		case TRUNCATE_EXISTING: oflags |= O_TRUNC; break;
		}
	}
	int fd = open(path, oflags | O_CLOEXEC, 0666);
	if (fd < 0)
		return -1;
	pthread_mutex_lock(&handle_lock);
	for (int n = 0; n < MAX_HANDLES; n++) {
		/* round robin, so that a handle closed twice does not hit a newer file at once */
		int i = (next_handle + n) % MAX_HANDLES;
		if (!handles[i].used) {
			handles[i].used = 1;
			handles[i].fd = fd;
			handles[i].delete_path = (flags & FILE_FLAG_DELETE_ON_CLOSE) ? strdup(path) : NULL;
			next_handle = i + 1;
			pthread_mutex_unlock(&handle_lock);
			return HANDLE_BASE + i;
		}
	}
	pthread_mutex_unlock(&handle_lock);
	close(fd);
	errno = EMFILE;
	return -1;
}

BOOL CloseHandle(intptr_t h)
{
	pthread_mutex_lock(&handle_lock);
	int fd = fd_of(h);
	if (fd < 0) {
		pthread_mutex_unlock(&handle_lock);
		return 0;
	}
	int i = (int)(h - HANDLE_BASE);
	char *del = handles[i].delete_path;
	handles[i].used = 0;
	handles[i].delete_path = NULL;
	pthread_mutex_unlock(&handle_lock);
	close(fd);
	if (del) {
		unlink(del);
		free(del);
	}
	return 1;
}

BOOL ReadFile(intptr_t h, void *buffer, uint32_t toRead, uint32_t *read_, void *overlapped)
{
	int fd = fd_of(h);
	uint32_t done = 0;
	if (fd < 0)
		return 0;
	while (done < toRead) {
		ssize_t n = read(fd, (char *)buffer + done, toRead - done);
		if (n < 0 && errno == EINTR)
			continue;
		if (n < 0)
			return 0;
		if (n == 0)
			break;
		done += n;
	}
	if (read_)
		*read_ = done;
	return 1;
}

BOOL WriteFile(intptr_t h, const void *buffer, uint32_t toWrite, uint32_t *written, void *overlapped)
{
	int fd = fd_of(h);
	uint32_t done = 0;
	if (fd < 0)
		return 0;
	while (done < toWrite) {
		ssize_t n = write(fd, (const char *)buffer + done, toWrite - done);
		if (n < 0 && errno == EINTR)
			continue;
		if (n < 0)
			return 0;
		done += n;
	}
	if (written)
		*written = done;
	return 1;
}

uint32_t SetFilePointer(intptr_t h, int32_t low, int32_t *high, uint32_t method)
{
	int fd = fd_of(h);
	int64_t dist = high ? (((int64_t)*high << 32) | (uint32_t)low) : low;
	off_t pos = fd < 0 ? -1 : lseek(fd, dist, method == 1 ? SEEK_CUR : method == 2 ? SEEK_END : SEEK_SET);
	if (pos < 0)
		return 0xFFFFFFFFu;
	errno = 0;
	if (high)
		*high = (int32_t)(pos >> 32);
	return (uint32_t)pos;
}

BOOL SetEndOfFile(intptr_t h)
{
	int fd = fd_of(h);
	off_t pos = fd < 0 ? -1 : lseek(fd, 0, SEEK_CUR);
	return pos >= 0 && ftruncate(fd, pos) == 0;
}

BOOL GetFileSizeEx(intptr_t h, int64_t *size)
{
	struct stat st;
	int fd = fd_of(h);
	if (fd < 0 || fstat(fd, &st) != 0)
		return 0;
	*size = st.st_size;
	return 1;
}

static int64_t to_filetime(struct timespec ts)
{
	return (int64_t)ts.tv_sec * 10000000LL + ts.tv_nsec / 100 + EPOCH_DIFF;
}

static struct timespec from_filetime(int64_t ft)
{
	struct timespec ts;
	if (ft == 0) {
		ts.tv_sec = 0;
		ts.tv_nsec = UTIME_OMIT;	/* a zero FILETIME leaves that time as it is */
		return ts;
	}
	ft -= EPOCH_DIFF;
	ts.tv_sec = ft / 10000000LL;
	ts.tv_nsec = (ft % 10000000LL) * 100;
	if (ts.tv_nsec < 0) {
		ts.tv_sec--;
		ts.tv_nsec += 1000000000L;
	}
	return ts;
}

/* Linux keeps no creation time in stat: the older of change and write time stands for it, as Mono does. */
BOOL GetFileTime(intptr_t h, int64_t *creation, int64_t *access, int64_t *write_)
{
	struct stat st;
	int fd = fd_of(h);
	if (fd < 0 || fstat(fd, &st) != 0)
		return 0;
	if (creation)
		*creation = to_filetime(st.st_mtim.tv_sec < st.st_ctim.tv_sec ? st.st_mtim : st.st_ctim);
	if (access)
		*access = to_filetime(st.st_atim);
	if (write_)
		*write_ = to_filetime(st.st_mtim);
	return 1;
}

BOOL SetFileTime(intptr_t h, const int64_t *creation, const int64_t *access, const int64_t *write_)
{
	struct timespec ts[2];
	int fd = fd_of(h);
	if (fd < 0)
		return 0;
	ts[0] = from_filetime(access ? *access : 0);
	ts[1] = from_filetime(write_ ? *write_ : 0);
	return futimens(fd, ts) == 0;
}

/* Attributes as Mono reads them: no write permission = read-only, a leading dot = hidden. */
int GetFileAttributes(const char *name)
{
	char path[PATH_MAX];
	struct stat st;
	unix_path(name, path);
	if (stat(path, &st) != 0)
		return -1;
	int attr = S_ISDIR(st.st_mode) ? FILE_ATTRIBUTE_DIRECTORY : 0;
	if (!(st.st_mode & S_IWUSR))
		attr |= FILE_ATTRIBUTE_READONLY;
	if (base_name(path)[0] == '.')
		attr |= FILE_ATTRIBUTE_HIDDEN;
	return attr ? attr : FILE_ATTRIBUTE_NORMAL;
}

/* Only read-only maps to Linux (the write bits); hidden follows the name and cannot be set. */
BOOL SetFileAttributes(const char *name, int attr)
{
	char path[PATH_MAX];
	struct stat st;
	unix_path(name, path);
	if (stat(path, &st) != 0)
		return 0;
	mode_t mode = st.st_mode & 07777;
	mode = (attr & FILE_ATTRIBUTE_READONLY) ? (mode & ~0222) : (mode | S_IWUSR);
	return chmod(path, mode) == 0;
}

/* ---- memory ---- */

#define MAX_REGIONS 1024
static struct { void *addr; size_t size; } regions[MAX_REGIONS];
static pthread_mutex_t region_lock = PTHREAD_MUTEX_INITIALIZER;

void *VirtualAlloc(void *address, uint32_t size, uint32_t type, uint32_t protect)
{
	if (address) {
		/* commit inside a reserved range */
		return mprotect(address, size, PROT_READ | PROT_WRITE) == 0 ? address : NULL;
	}
	int prot = (type & MEM_COMMIT) ? PROT_READ | PROT_WRITE : PROT_NONE;
	void *p = mmap(NULL, size, prot, MAP_PRIVATE | MAP_ANONYMOUS | MAP_NORESERVE, -1, 0);
	if (p == MAP_FAILED)
		return NULL;
	pthread_mutex_lock(&region_lock);
	for (int i = 0; i < MAX_REGIONS; i++) {
		if (!regions[i].addr) {
			regions[i].addr = p;
			regions[i].size = size;
			pthread_mutex_unlock(&region_lock);
			return p;
		}
	}
	pthread_mutex_unlock(&region_lock);
	munmap(p, size);
	errno = ENOMEM;
	return NULL;
}

/* MEM_RELEASE frees the whole range that VirtualAlloc reserved at this address. */
BOOL VirtualFree(void *address, uint32_t size, uint32_t type)
{
	pthread_mutex_lock(&region_lock);
	for (int i = 0; i < MAX_REGIONS; i++) {
		if (regions[i].addr == address && address) {
			size_t n = regions[i].size;
			regions[i].addr = NULL;
			pthread_mutex_unlock(&region_lock);
			return munmap(address, n) == 0;
		}
	}
	pthread_mutex_unlock(&region_lock);
	errno = EINVAL;
	return 0;
}

/* ---- volumes ---- */

/* Finds the mount that holds path in /proc/mounts (the longest mount point above it). */
static int find_mount(const char *name, char *dev, char *dir, char *fstype, int *readonly)
{
	char path[PATH_MAX], real[PATH_MAX], line[4 * PATH_MAX];
	size_t best = 0;
	int found = 0;
	unix_path(name, path);
	if (!path[0] || !realpath(path, real))
		return 0;
	FILE *f = fopen("/proc/mounts", "r");
	if (!f)
		return 0;
	while (fgets(line, sizeof line, f)) {
		char d[PATH_MAX], m[PATH_MAX], t[256], o[1024];
		if (sscanf(line, "%4095s %4095s %255s %1023s", d, m, t, o) != 4)
			continue;
		/* undo the octal escapes (\040 for a space) */
		char *r = m, *w = m;
		while (*r) {
			if (r[0] == '\\' && r[1] >= '0' && r[1] <= '7' && r[2] && r[3]) {
				*w++ = (char)strtol((char[]){ r[1], r[2], r[3], 0 }, NULL, 8);
				r += 4;
			} else {
				*w++ = *r++;
			}
		}
		*w = 0;
		size_t n = strlen(m);
		int under = strcmp(m, "/") == 0 || (strncmp(real, m, n) == 0 && (real[n] == '/' || real[n] == 0));
		if (under && n >= best) {
			best = n;
			found = 1;
			strcpy(dev, d);
			strcpy(dir, m);
			strcpy(fstype, t);
			*readonly = strncmp(o, "ro", 2) == 0 && (o[2] == ',' || o[2] == 0);
		}
	}
	fclose(f);
	return found;
}

static int is_fs(const char *fstype, const char *list)
{
	char buf[512];
	snprintf(buf, sizeof buf, " %s ", list);
	char key[300];
	snprintf(key, sizeof key, " %s ", fstype);
	return strstr(buf, key) != NULL;
}

uint32_t GetDriveType(const char *root)
{
	char dev[PATH_MAX], dir[PATH_MAX], fstype[256];
	int ro;
	if (!find_mount(root, dev, dir, fstype, &ro))
		return DRIVE_NO_ROOT_DIR;
	if (is_fs(fstype, "nfs nfs4 cifs smb3 smbfs sshfs fuse.sshfs 9p afs ceph"))
		return DRIVE_REMOTE;
	if (is_fs(fstype, "iso9660 udf"))
		return DRIVE_CDROM;
	if (is_fs(fstype, "tmpfs ramfs"))
		return DRIVE_RAMDISK;
	return DRIVE_FIXED;
}

/* The sector and cluster pointers are declared as plain numbers (0 = not wanted) except bytesPerSector. */
BOOL GetDiskFreeSpace(const char *root, uint32_t sectorsPerCluster, uint32_t *bytesPerSector, uint32_t freeClusters,
	uint32_t totalClusters)
{
	char path[PATH_MAX];
	struct statvfs sv;
	unix_path(root, path);
	if (!path[0] || statvfs(path, &sv) != 0)
		return 0;
	if (bytesPerSector)
		*bytesPerSector = sv.f_frsize % 512 == 0 ? 512 : (uint32_t)sv.f_frsize;
	return 1;
}

BOOL GetDiskFreeSpaceEx(const char *dir, int64_t *freeAvailable, int64_t *total, int64_t *totalFree)
{
	char path[PATH_MAX];
	struct statvfs sv;
	unix_path(dir, path);
	if (!path[0] || statvfs(path, &sv) != 0)
		return 0;
	if (freeAvailable)
		*freeAvailable = (int64_t)sv.f_bavail * sv.f_frsize;
	if (total)
		*total = (int64_t)sv.f_blocks * sv.f_frsize;
	if (totalFree)
		*totalFree = (int64_t)sv.f_bfree * sv.f_frsize;
	return 1;
}

/* The file system is named as Windows names its own (NTFS, FAT32, exFAT, CDFS, UDF), others by their Linux name. */
BOOL GetVolumeInformation(const char *root, char *volumeName, int volumeNameSize, uint32_t *serialNumber,
	uint32_t *maxComponentLength, uint32_t *fsFlags, char *fsName, int fsNameSize)
{
	char dev[PATH_MAX], dir[PATH_MAX], fstype[256];
	struct statvfs sv;
	int ro;
	if (!find_mount(root, dev, dir, fstype, &ro) || statvfs(dir, &sv) != 0)
		return 0;
	const char *fs = fstype;
	if (is_fs(fstype, "ntfs ntfs3 fuseblk"))
		fs = "NTFS";
	else if (is_fs(fstype, "vfat msdos"))
		fs = "FAT32";
	else if (is_fs(fstype, "exfat"))
		fs = "exFAT";
	else if (is_fs(fstype, "iso9660"))
		fs = "CDFS";
	else if (is_fs(fstype, "udf"))
		fs = "UDF";
	if (volumeName && volumeNameSize > 0)
		snprintf(volumeName, volumeNameSize, "%s", base_name(dev));
	if (fsName && fsNameSize > 0)
		snprintf(fsName, fsNameSize, "%s", fs);
	if (serialNumber)
		*serialNumber = (uint32_t)sv.f_fsid;
	if (maxComponentLength)
		*maxComponentLength = (uint32_t)sv.f_namemax;
	if (fsFlags)
		/* FILE_CASE_SENSITIVE_SEARCH | FILE_CASE_PRESERVED_NAMES | FILE_UNICODE_ON_DISK, FILE_READ_ONLY_VOLUME */
		*fsFlags = 0x7 | (ro ? 0x80000 : 0);
	return 1;
}

/* ---- SHFileOperation ---- */

/* the wide form: the name lists are UTF-16, each name ended by 0 and the list by an empty name */
typedef struct {
	void *hwnd;
	uint32_t wFunc;
	const uint16_t *pFrom;
	const uint16_t *pTo;
	int16_t fFlags;
	BOOL fAnyOperationsAborted;
	void *hNameMappings;
	const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCTW;

/* A UTF-16 name list as a UTF-8 name list of the same shape (NULL stays NULL; free it). */
static char *utf8_list(const uint16_t *w)
{
	size_t n = 0;
	if (!w)
		return NULL;
	while (w[n] || w[n + 1])
		n++;
	char *out = malloc(3 * n + 8), *o = out;
	for (size_t i = 0; i <= n + 1; i++) {
		uint32_t c = w[i];
		if (c >= 0xD800 && c < 0xDC00 && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
		if (c < 0x80) {
			*o++ = c;
		} else if (c < 0x800) {
			*o++ = 0xC0 | (c >> 6);
			*o++ = 0x80 | (c & 0x3F);
		} else if (c < 0x10000) {
			*o++ = 0xE0 | (c >> 12);
			*o++ = 0x80 | ((c >> 6) & 0x3F);
			*o++ = 0x80 | (c & 0x3F);
		} else {
			*o++ = 0xF0 | (c >> 18);
			*o++ = 0x80 | ((c >> 12) & 0x3F);
			*o++ = 0x80 | ((c >> 6) & 0x3F);
			*o++ = 0x80 | (c & 0x3F);
		}
	}
	return out;
}

static int remove_entry(const char *path, const struct stat *st, int type, struct FTW *ftw)
{
	return remove(path);
}

static int remove_tree(const char *path)
{
	return nftw(path, remove_entry, 32, FTW_DEPTH | FTW_PHYS);
}

/* Copies a file or folder with its mode and times (the move across devices). */
static int copy_tree(const char *src, const char *dst)
{
	struct stat st;
	if (lstat(src, &st) != 0)
		return -1;
	if (S_ISDIR(st.st_mode)) {
		if (mkdir(dst, st.st_mode & 07777) != 0 && errno != EEXIST)
			return -1;
		DIR *d = opendir(src);
		if (!d)
			return -1;
		struct dirent *e;
		int rc = 0;
		while (rc == 0 && (e = readdir(d))) {
			if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, ".."))
				continue;
			char s[PATH_MAX], t[PATH_MAX];
			snprintf(s, sizeof s, "%s/%s", src, e->d_name);
			snprintf(t, sizeof t, "%s/%s", dst, e->d_name);
			rc = copy_tree(s, t);
		}
		closedir(d);
		if (rc != 0)
			return rc;
	} else if (S_ISLNK(st.st_mode)) {
		char target[PATH_MAX];
		ssize_t n = readlink(src, target, sizeof target - 1);
		if (n < 0)
			return -1;
		target[n] = 0;
		return symlink(target, dst);
	} else {
		int in = open(src, O_RDONLY | O_CLOEXEC);
		int out = in < 0 ? -1 : open(dst, O_WRONLY | O_CREAT | O_TRUNC | O_CLOEXEC, st.st_mode & 07777);
		char buf[65536];
		ssize_t n = 0;
		while (out >= 0 && (n = read(in, buf, sizeof buf)) > 0)
			if (write(out, buf, n) != n) {
				n = -1;
				break;
			}
		if (in >= 0)
			close(in);
		if (out >= 0)
			close(out);
		if (in < 0 || out < 0 || n < 0)
			return -1;
	}
	struct timespec ts[2] = { st.st_atim, st.st_mtim };
	utimensat(AT_FDCWD, dst, ts, AT_SYMLINK_NOFOLLOW);
	return 0;
}

/* rename(2), or copy and delete when the target is on another device. */
static int move_path(const char *src, const char *dst)
{
	if (rename(src, dst) == 0)
		return 0;
	if (errno != EXDEV)
		return -1;
	if (copy_tree(src, dst) != 0)
		return -1;
	return remove_tree(src);
}

/* Moves src onto dst; an existing target is replaced, folders are merged (as with FOF_NOCONFIRMATION). */
static int move_item(const char *src, const char *dst)
{
	struct stat ss, ds;
	if (lstat(src, &ss) != 0)
		return -1;
	if (lstat(dst, &ds) == 0) {
		if (ss.st_dev == ds.st_dev && ss.st_ino == ds.st_ino)
			return 0;
		if (S_ISDIR(ss.st_mode) && S_ISDIR(ds.st_mode)) {
			DIR *d = opendir(src);
			if (!d)
				return -1;
			struct dirent *e;
			int rc = 0;
			while (rc == 0 && (e = readdir(d))) {
				if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, ".."))
					continue;
				char s[PATH_MAX], t[PATH_MAX];
				snprintf(s, sizeof s, "%s/%s", src, e->d_name);
				snprintf(t, sizeof t, "%s/%s", dst, e->d_name);
				rc = move_item(s, t);
			}
			closedir(d);
			return rc == 0 ? rmdir(src) : rc;
		}
		if (S_ISDIR(ds.st_mode) ? remove_tree(dst) != 0 : unlink(dst) != 0)
			return -1;
	}
	return move_path(src, dst);
}

/* Moves path into the freedesktop Trash and writes its .trashinfo. */
static int trash_item(const char *path)
{
	char trash[PATH_MAX], files[PATH_MAX + 8], info[PATH_MAX + 8], real[PATH_MAX];
	const char *xdg = getenv("XDG_DATA_HOME");
	if (xdg && *xdg)
		snprintf(trash, sizeof trash, "%s/Trash", xdg);
	else
		snprintf(trash, sizeof trash, "%s/.local/share/Trash", getenv("HOME") ? getenv("HOME") : "");
	snprintf(files, sizeof files, "%s/files", trash);
	snprintf(info, sizeof info, "%s/info", trash);
	/* the Trash and the folders above it are made when missing */
	for (char *p = files + 1; *p; p++)
		if (*p == '/') {
			*p = 0;
			mkdir(files, 0700);
			*p = '/';
		}
	mkdir(files, 0700);
	mkdir(info, 0700);
	if (!realpath(path, real))
		return -1;

	/* a free name in files/ and info/: "name", "name.2", "name.3", ... */
	char name[NAME_MAX + 16], infoPath[2 * PATH_MAX];
	int fd = -1;
	for (int i = 1; fd < 0 && i < 10000; i++) {
		if (i == 1)
			snprintf(name, sizeof name, "%.255s", base_name(real));
		else
			snprintf(name, sizeof name, "%.255s.%d", base_name(real), i);
		snprintf(infoPath, sizeof infoPath, "%s/%s.trashinfo", info, name);
		fd = open(infoPath, O_WRONLY | O_CREAT | O_EXCL | O_CLOEXEC, 0600);
	}
	if (fd < 0)
		return -1;

	char line[4 * PATH_MAX + 128], *w = line;
	w += sprintf(w, "[Trash Info]\nPath=");
	for (const unsigned char *p = (const unsigned char *)real; *p; p++) {
		if ((*p >= 'a' && *p <= 'z') || (*p >= 'A' && *p <= 'Z') || (*p >= '0' && *p <= '9') || strchr("/-_.~", *p))
			*w++ = *p;
		else
			w += sprintf(w, "%%%02X", *p);
	}
	time_t now = time(NULL);
	struct tm tm;
	localtime_r(&now, &tm);
	w += strftime(w, 64, "\nDeletionDate=%Y-%m-%dT%H:%M:%S\n", &tm);
	int ok = write(fd, line, w - line) == w - line;
	close(fd);

	char target[2 * PATH_MAX];
	snprintf(target, sizeof target, "%s/%s", files, name);
	if (!ok || move_path(real, target) != 0) {
		unlink(infoPath);
		return -1;
	}
	return 0;
}

/* Returns 0 on success, else a Windows error code (2: not found, 183: already exists, 1117: I/O error). */
static int file_operation(uint32_t func, const char *from, const char *to, int flags)
{
	int rc = 0;
	for (int i = 0; from && *from && rc == 0; i++, from += strlen(from) + 1) {
		char src[PATH_MAX], dst[PATH_MAX], target[2 * PATH_MAX];
		struct stat st;
		unix_path(from, src);
		if (lstat(src, &st) != 0)
			return 2;
		switch (func) {
		case FO_DELETE:
			rc = (flags & FOF_ALLOWUNDO) ? trash_item(src) : remove_tree(src);
			break;
		case FO_RENAME:
			unix_path(to ? to : "", dst);
			if (lstat(dst, &st) == 0)
				return 183;
			rc = rename(src, dst);
			break;
		case FO_MOVE:
			/* each source to its own target (FOF_MULTIDESTFILES) or all to pTo; into it when it is a folder */
			if (to && *to) {
				unix_path(to, dst);
				if ((flags & FOF_MULTIDESTFILES) && to[strlen(to) + 1])
					to += strlen(to) + 1;
			} else {
				return 2;
			}
			if (stat(dst, &st) == 0 && S_ISDIR(st.st_mode))
				snprintf(target, sizeof target, "%s/%s", dst, base_name(src));
			else
				snprintf(target, sizeof target, "%s", dst);
			rc = move_item(src, target);
			break;
		default:
			return 1117;
		}
	}
	return rc == 0 ? 0 : 1117;
}

int SHFileOperationW(SHFILEOPSTRUCTW *op)
{
	char *from = utf8_list(op->pFrom), *to = utf8_list(op->pTo);
	op->fAnyOperationsAborted = 0;
	int rc = file_operation(op->wFunc, from, to, op->fFlags);
	free(from);
	free(to);
	return rc;
}
