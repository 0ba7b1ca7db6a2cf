/* Stand-in for user32.dll's window-message queue, which Linux lacks.
 * PostMessageW queues a message; PeekMessageW(msg, hwnd, 0, 0, PM_REMOVE) takes the oldest one for
 * hwnd (any window's when hwnd is 0) off the queue. Built as libuser32.dll.so, the name .NET probes
 * for DllImport("user32.dll"). */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>

typedef struct { void *hwnd; uint32_t message; uintptr_t wParam; intptr_t lParam; uint32_t time; int32_t pt_x, pt_y; uint32_t lPrivate; } MSG;

typedef struct node { MSG msg; struct node *next; } node;

static node *head, *tail;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

intptr_t PostMessageW(void *hwnd, uint32_t message, uintptr_t wParam, intptr_t lParam)
{
    node *n = calloc(1, sizeof *n);
    if (!n)
        return 0;
    n->msg.hwnd = hwnd;
    n->msg.message = message;
    n->msg.wParam = wParam;
    n->msg.lParam = lParam;
    pthread_mutex_lock(&lock);
    if (tail)
        tail->next = n;
    else
        head = n;
    tail = n;
    pthread_mutex_unlock(&lock);
    return 1;
}

int PeekMessageW(MSG *msg, void *hwnd, uint32_t filterMin, uint32_t filterMax, uint32_t removeMsg)
{
    node *prev = NULL, *n;
    pthread_mutex_lock(&lock);
    for (n = head; n && hwnd && n->msg.hwnd != hwnd; n = n->next)
        prev = n;
    if (n) {
        if (prev)
            prev->next = n->next;
        else
            head = n->next;
        if (tail == n)
            tail = prev;
    }
    pthread_mutex_unlock(&lock);
    if (!n)
        return 0;
    *msg = n->msg;
    free(n);
    return 1;
}
