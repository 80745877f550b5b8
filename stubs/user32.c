/* Stand-in for the Windows host's user32.dll (the host is not rebuilt): the functions that
   WinAPI imports, done on the X display with Xlib. A window handle is an X window id. */
#include <stdio.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>

typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;

static Display *display(void)
{
    static Display *d;
    if (!d)
        d = XOpenDisplay(NULL);
    return d;
}

Window WindowFromPoint(POINT pt)
{
    Window root = DefaultRootWindow(display()), child = 0;
    int x, y;
    XTranslateCoordinates(display(), root, root, pt.x, pt.y, &x, &y, &child);
    return child;
}

Window GetAncestor(Window w, unsigned flags)
{
    Window root, parent, *children;
    unsigned n;
    while (XQueryTree(display(), w, &root, &parent, &children, &n) && parent != root) {
        XFree(children);
        w = parent;
    }
    return w;
}

int GetWindowRect(Window w, RECT *r)
{
    XWindowAttributes a;
    Window child;
    if (!XGetWindowAttributes(display(), w, &a))
        return 0;
    XTranslateCoordinates(display(), w, a.root, -a.border_width, -a.border_width, &r->left, &r->top, &child);
    r->right = r->left + a.width;
    r->bottom = r->top + a.height;
    return 1;
}

int GetWindowTextA(Window w, char *text, int count)
{
    char *name = NULL;
    int n = 0;
    if (XFetchName(display(), w, &name) && name) {
        n = snprintf(text, count, "%s", name);
        XFree(name);
    }
    return n;
}

unsigned GetWindowThreadProcessId(Window w, unsigned *pid)
{
    Atom type;
    int format;
    unsigned long n, after;
    unsigned char *data = NULL;
    *pid = 0;
    if (XGetWindowProperty(display(), w, XInternAtom(display(), "_NET_WM_PID", False), 0, 1, False,
            XA_CARDINAL, &type, &format, &n, &after, &data) == Success && n)
        *pid = *(unsigned long *)data;
    XFree(data);
    return *pid;
}

int SetWindowPos(Window w, Window after, int x, int y, int cx, int cy, unsigned flags)
{
    if (flags & 0x0040) /* SWP_SHOWWINDOW */
        XMapWindow(display(), w);
    XMoveResizeWindow(display(), w, x, y, cx, cy);
    if (!(flags & 0x0004)) /* SWP_NOZORDER */
        XRaiseWindow(display(), w);
    XSync(display(), False);
    return 1;
}

int SetForegroundWindow(Window w)
{
    XRaiseWindow(display(), w);
    XSetInputFocus(display(), w, RevertToParent, CurrentTime);
    XSync(display(), False);
    return 1;
}
