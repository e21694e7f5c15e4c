/*
 * Stand-in for the Windows user32 functions the program calls (GetSystemMenu, EnableMenuItem),
 * built as libuser32.so, which Mono loads for [DllImport("user32.dll")] on Linux. There is no
 * real system menu: it only keeps each window's menu item states, following the Win32 contract.
 */
#include <pthread.h>

#define MAX_ITEMS 256
#define MF_STATE_MASK 3 /* MF_GRAYED | MF_DISABLED */

struct item { void *menu; unsigned int id; int state; };

static struct item items[MAX_ITEMS];
static int next_item;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* The commands of a window's system menu: SC_SIZE, SC_MOVE, SC_MINIMIZE, SC_MAXIMIZE, SC_CLOSE, SC_RESTORE. */
static const unsigned int system_ids[] = { 0xF000, 0xF010, 0xF020, 0xF030, 0xF060, 0xF120 };

/* The window handle serves as its menu handle. bRevert resets the menu (all items enabled) and returns NULL. */
void *GetSystemMenu(void *hWnd, int bRevert)
{
    int i;
    if (!bRevert)
        return hWnd;
    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_ITEMS; i++)
        if (items[i].menu == hWnd)
            items[i].menu = 0;
    pthread_mutex_unlock(&lock);
    return 0;
}

/* Sets the item's state and returns its previous state (MF_ENABLED 0, MF_GRAYED 1, MF_DISABLED 2), or -1 if there is no such item. */
int EnableMenuItem(void *hMenu, unsigned int uIDEnableItem, unsigned int uEnable)
{
    int i, known = 0, previous = 0;
    for (i = 0; i < (int)(sizeof(system_ids) / sizeof(system_ids[0])); i++)
        known |= system_ids[i] == uIDEnableItem;
    if (!hMenu || !known)
        return -1;
    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_ITEMS && !(items[i].menu == hMenu && items[i].id == uIDEnableItem); i++)
        ;
    if (i == MAX_ITEMS)
    {
        /* First change of this item: it was enabled. The oldest record is reused when full. */
        i = next_item;
        next_item = (next_item + 1) % MAX_ITEMS;
        items[i].menu = hMenu;
        items[i].id = uIDEnableItem;
    }
    else
        previous = items[i].state;
    items[i].state = (int)(uEnable & MF_STATE_MASK);
    pthread_mutex_unlock(&lock);
    return previous;
}
