/*
 * Stand-in for the Windows messaging (user32.dll / kernel32.dll) that the Device Configurator's
 * SPM link (005 CommunicationWithSPM) calls through P/Invoke. Mono loads it in their place through
 * the dllmap lines of SDevConf52.exe.config; SDevConf52.csproj builds it with gcc.
 * It behaves as Windows does on a desktop where no SPM window is open: message names get
 * registered ids, no SPM window is found, nothing is sent or posted, and the global atoms are
 * those that this process adds (SPM hands a file name to the configurator as an atom).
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

/* Global atoms: one id from 0xC000 up per string, case-insensitive, counted on each add. */
#define FIRST_STRING_ATOM 0xC000u
#define MAX_ATOMS 0x3FFFu

static uint16_t *atoms[MAX_ATOMS];
static unsigned atom_refs[MAX_ATOMS];

uint16_t GlobalAddAtom(const uint16_t *name)
{
    unsigned i, len = 0, free_slot = MAX_ATOMS;
    if (name == NULL || name[0] == 0) return 0;
    for (i = 0; i < MAX_ATOMS; i++)
    {
        if (atoms[i] == NULL) { if (free_slot == MAX_ATOMS) free_slot = i; }
        else if (same_name(atoms[i], name)) { atom_refs[i]++; return (uint16_t)(FIRST_STRING_ATOM + i); }
    }
    if (free_slot == MAX_ATOMS) return 0;
    while (name[len]) len++;
    atoms[free_slot] = malloc((len + 1) * sizeof(uint16_t));
    if (atoms[free_slot] == NULL) return 0;
    memcpy(atoms[free_slot], name, (len + 1) * sizeof(uint16_t));
    atom_refs[free_slot] = 1;
    return (uint16_t)(FIRST_STRING_ATOM + free_slot);
}

/* GlobalDeleteAtom: 0 once the count is dropped, the atom itself when there is no such atom. */
uint16_t GlobalDeleteAtom(uint16_t atom)
{
    unsigned i = (unsigned)atom - FIRST_STRING_ATOM;
    if (atom < FIRST_STRING_ATOM || i >= MAX_ATOMS || atoms[i] == NULL) return atom;
    if (--atom_refs[i] == 0) { free(atoms[i]); atoms[i] = NULL; }
    return 0;
}

/* GlobalGetAtomName: the atom's string, cut to size - 1 characters; 0 when there is no such atom. */
uint32_t GlobalGetAtomName(uint16_t atom, uint16_t *buffer, int32_t size)
{
    unsigned i = (unsigned)atom - FIRST_STRING_ATOM, len = 0;
    if (buffer == NULL || size <= 0) return 0;
    buffer[0] = 0;
    if (atom < FIRST_STRING_ATOM || i >= MAX_ATOMS || atoms[i] == NULL) return 0;
    while (atoms[i][len] && len < (unsigned)size - 1) { buffer[len] = atoms[i][len]; len++; }
    buffer[len] = 0;
    return len;
}
