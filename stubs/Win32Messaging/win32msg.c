/*
 * Stand-in for the Windows messaging (user32.dll / kernel32.dll) that the Device Configurator's
 * SPM link (005 CommunicationWithSPM) calls through P/Invoke. Mono loads it in their place through
 * the dllmap lines of SDevConf52.exe.config; SDevConf52.csproj builds it with gcc.
 * It behaves as Windows does on a desktop where no SPM window is open: message names get
 * registered ids, no SPM window is found, no atom exists, and nothing is sent or posted.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define FIRST_REGISTERED_MESSAGE 0xC000u
#define MAX_REGISTERED_MESSAGES 0x4000u

static uint16_t *names[MAX_REGISTERED_MESSAGES];
static unsigned count;

static uint16_t fold(uint16_t c) { return (c >= 'a' && c <= 'z') ? (uint16_t)(c - 32) : c; }

static int same_name(const uint16_t *a, const uint16_t *b)
{
    while (*a && fold(*a) == fold(*b)) { a++; b++; }
    return fold(*a) == fold(*b);
}

/* RegisterWindowMessage (UTF-16 name): one id from 0xC000 up per name, case-insensitive. */
uint32_t RegisterWindowMessage(const uint16_t *name)
{
    unsigned i, len = 0;
    if (name == NULL || name[0] == 0) return 0;
    for (i = 0; i < count; i++)
        if (same_name(names[i], name)) return FIRST_REGISTERED_MESSAGE + i;
    if (count == MAX_REGISTERED_MESSAGES) return 0;
    while (name[len]) len++;
    names[count] = malloc((len + 1) * sizeof(uint16_t));
    if (names[count] == NULL) return 0;
    memcpy(names[count], name, (len + 1) * sizeof(uint16_t));
    return FIRST_REGISTERED_MESSAGE + count++;
}

/* FindWindow: no SPM window exists here. */
void *FindWindow(const char *class_name, const char *window_name)
{
    (void)class_name; (void)window_name;
    return NULL;
}

/* SendMessage / PostMessage: there is no window to reach. */
intptr_t SendMessage(void *hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}

int PostMessage(void *hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}

/* ReplyMessage: no message sent from another thread is being handled. */
int ReplyMessage(intptr_t result)
{
    (void)result;
    return 0;
}

/* GlobalGetAtomName: the global atom table holds no atom. */
uint32_t GlobalGetAtomName(uint16_t atom, uint16_t *buffer, int32_t size)
{
    (void)atom;
    if (buffer != NULL && size > 0) buffer[0] = 0;
    return 0;
}
