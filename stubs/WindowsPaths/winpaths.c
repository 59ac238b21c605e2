/*
 * Stand-in for the Windows drive C: that the site's code names in paths such as
 * c:\XMLFiles\ApprovedFiles\<file>. Loaded into the web host with LD_PRELOAD, it alone maps such
 * paths for every file operation the site makes (open and create, stat and access, rename, unlink,
 * mkdir, opendir, link); the host runs without MONO_IOMAP, which maps opens but not creates,
 * renames or System.IO's own checks. Any path holding "c:\" (either case) goes to the folder c:/
 * under the working folder:
 * backslashes become slashes, runs of slashes become one, and the drive letter is lower case.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <fcntl.h>
#include <stdarg.h>
#include <stdio.h>
#include <string.h>
#include <dirent.h>
#include <sys/stat.h>
#include <unistd.h>

static const char *map(const char *path, char *buf)
{
    const char *drive = NULL;
    for (const char *p = path; p && p[0] && p[1] && p[2]; p++)
        if ((p[0] == 'c' || p[0] == 'C') && p[1] == ':' && p[2] == '\\') { drive = p; break; }
    if (!drive || strlen(path) >= 4096) return path;
    size_t n = drive - path, j = n;
    memcpy(buf, path, n);
    buf[j++] = 'c';
    buf[j++] = ':';
    for (const char *p = drive + 2; *p; p++) {
        char c = *p == '\\' ? '/' : *p;
        if (c == '/' && buf[j - 1] == '/') continue;
        buf[j++] = c;
    }
    buf[j] = 0;
    return buf;
}

#define REAL(name) static __typeof__(name) *real; if (!real) real = dlsym(RTLD_NEXT, #name)

int open(const char *path, int flags, ...)
{
    va_list ap; va_start(ap, flags); int mode = va_arg(ap, int); va_end(ap);
    char buf[4096]; REAL(open); return real(map(path, buf), flags, mode);
}
int open64(const char *path, int flags, ...)
{
    va_list ap; va_start(ap, flags); int mode = va_arg(ap, int); va_end(ap);
    char buf[4096]; REAL(open64); return real(map(path, buf), flags, mode);
}
int openat(int dir, const char *path, int flags, ...)
{
    va_list ap; va_start(ap, flags); int mode = va_arg(ap, int); va_end(ap);
    char buf[4096]; REAL(openat); return real(dir, map(path, buf), flags, mode);
}
int openat64(int dir, const char *path, int flags, ...)
{
    va_list ap; va_start(ap, flags); int mode = va_arg(ap, int); va_end(ap);
    char buf[4096]; REAL(openat64); return real(dir, map(path, buf), flags, mode);
}
int rename(const char *from, const char *to)
{
    char a[4096], b[4096]; REAL(rename); return real(map(from, a), map(to, b));
}
int renameat(int fromdir, const char *from, int todir, const char *to)
{
    char a[4096], b[4096]; REAL(renameat); return real(fromdir, map(from, a), todir, map(to, b));
}
int unlink(const char *path)
{
    char buf[4096]; REAL(unlink); return real(map(path, buf));
}
int stat(const char *path, struct stat *st)
{
    char buf[4096]; REAL(stat); return real(map(path, buf), st);
}
int lstat(const char *path, struct stat *st)
{
    char buf[4096]; REAL(lstat); return real(map(path, buf), st);
}
int access(const char *path, int mode)
{
    char buf[4096]; REAL(access); return real(map(path, buf), mode);
}
int mkdir(const char *path, mode_t mode)
{
    char buf[4096]; REAL(mkdir); return real(map(path, buf), mode);
}
DIR *opendir(const char *path)
{
    char buf[4096]; REAL(opendir); return real(map(path, buf));
}
int link(const char *from, const char *to)
{
    char a[4096], b[4096]; REAL(link); return real(map(from, a), map(to, b));
}
