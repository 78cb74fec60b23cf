/*
 * Stand-in for the five user32.dll functions the client imports (Reminder/FormHidden.cs).
 * Linux has no user32: Mono finds this libuser32.so next to the assembly that declares the
 * imports. Window longs are kept in a small table, the foreground window is one fixed window
 * owned by this process, and window titles are empty.
 * Build: gcc -shared -fPIC -o libuser32.so user32.c
 */
#include <stdint.h>
#include <unistd.h>

#define SLOTS 64

static intptr_t windows[SLOTS];
static int indexes[SLOTS];
static int values[SLOTS];
static int used;

static int find(intptr_t window, int index)
{
    for (int i = 0; i < used; i++)
        if (windows[i] == window && indexes[i] == index)
            return i;
    return -1;
}

int GetWindowLong(intptr_t window, int index)
{
    int i = find(window, index);
    return i < 0 ? 0 : values[i];
}

int SetWindowLong(intptr_t window, int index, int value)
{
    int i = find(window, index);
    if (i < 0) {
        if (used == SLOTS)
            return 0;
        i = used++;
        windows[i] = window;
        indexes[i] = index;
        values[i] = 0;
    }
    int previous = values[i];
    values[i] = value;
    return previous;
}

intptr_t GetForegroundWindow(void)
{
    return 1;
}

int GetWindowThreadProcessId(intptr_t window, uint32_t *processId)
{
    if (processId)
        *processId = (uint32_t)getpid();
    return (int)getpid();
}

int GetWindowText(intptr_t window, char *text, int count)
{
    if (count > 0)
        text[0] = 0;
    return 0;
}
