/*
 * Stand-in for a real serial line's modem-control lines, loaded with LD_PRELOAD.
 *
 * A pseudo-terminal has no DTR, RTS or other modem signals, so ioctl TIOCMGET, TIOCMSET, TIOCMBIS
 * and TIOCMBIC fail on it with ENOTTY, and Mono's SerialPort.Open throws. Where such a call fails
 * with ENOTTY, this reports no signals and accepts the setting; every other call goes to the real
 * ioctl unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *argument;
    int result;

    va_start(args, request);
    argument = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
    {
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    }
    result = real_ioctl(fd, request, argument);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
        {
            *(int *)argument = 0;
        }
        return 0;
    }
    return result;
}
