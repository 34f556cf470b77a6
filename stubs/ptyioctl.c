/* Stands in for the modem lines (DTR/RTS/DSR/CTS/CD) a pty doesn't have.
 * Loaded (LD_PRELOAD) only when the program talks to the radio stand-in
 * (radio.py via start-radio.sh): Mono's SerialPort.Open sets DTR/RTS with
 * TIOCMBIS/TIOCMBIC/TIOCMSET/TIOCMGET, which fail with ENOTTY on a pty.
 * For those four requests on a tty, a failure is turned into success.
 * Build: gcc -shared -fPIC -o stubs/ptyioctl.so stubs/ptyioctl.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r, e;

    va_start(ap, req);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    r = real(fd, req, arg);
    if (r == -1 && (req == TIOCMBIS || req == TIOCMBIC || req == TIOCMSET || req == TIOCMGET)) {
        e = errno;
        if ((e == ENOTTY || e == EINVAL) && isatty(fd)) {
            if (req == TIOCMGET && arg)
                *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CD;
            return 0;
        }
        errno = e;
    }
    return r;
}
