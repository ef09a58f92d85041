/*
 * Stand-in for the modem-control lines of a real serial adapter. A pseudo-terminal has no
 * modem lines, so the ioctls TIOCMBIS/TIOCMBIC/TIOCMGET/TIOCMSET fail there with ENOTTY or
 * EINVAL, and Mono 6.8's SerialPort.Open (SetSignal) gives up with "Inappropriate ioctl for
 * device". Loaded with LD_PRELOAD, this turns exactly those failures into success (TIOCMGET
 * reports no lines set); every other ioctl and every other error is passed through unchanged.
 *
 * Build: gcc -shared -fPIC -o libptyshim.so ptyshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...) = 0;
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && (errno == ENOTTY || errno == EINVAL) &&
        (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMGET || request == TIOCMSET))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return rc;
}
