/* Stand-in for the user32 and kernel32 functions that the add-in calls (see README).
 *
 * Built for Linux and loaded by Mono through olTemplatePhrases.dll.config, which maps user32.dll
 * and kernel32.dll here. The signatures follow the Win32 ones as Mono marshals the add-in's
 * declarations on a 64-bit system: HWND and HANDLE are pointers, UINT is uint32_t, BOOL is int32_t,
 * strings are ANSI (UTF-8 char *), as none of the declarations names a character set.
 *
 * - Global memory: GlobalAlloc/Lock/Unlock/Size/Free and RtlMoveMemory (CopyMemory). A handle is
 *   the address of its bytes, as with fixed memory; the lock count is kept.
 * - Clipboard: one clipboard for the process (the add-in and the host that loads it), with its
 *   open state, owner and data handles. It owns the handles given to SetClipboardData and frees
 *   them when emptied or replaced. No formats are synthesised from others.
 * - Registered names: RegisterClipboardFormat and RegisterWindowMessage share one table, as the
 *   system's atoms do: ids from 0xC000, the same name (case ignored) gives the same id.
 * - Windows: the add-in's windows are not native ones, so the window functions find no window
 *   (GetWindow, GetActiveWindow, SetFocus give NULL; GetClassName, GetWindowText, IsWindowVisible,
 *   EnableWindow, LockWindowUpdate, RedrawWindow, PostMessage give 0).
 * - SetThreadDpiAwarenessContext keeps the thread's context and returns the one before.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef void *HANDLE;
typedef int32_t BOOL;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* ---- kernel32: global memory ---- */

#define GMEM_ZEROINIT 0x0040

typedef struct block {
	struct block *next;
	size_t size;
	uint32_t locks;
	char data[];
} block;

static block *blocks; /* every live block, to tell handles from other pointers */

static block *find_block(HANDLE h)
{
	block *b;
	for (b = blocks; b != NULL; b = b->next)
		if (b->data == (char *)h)
			return b;
	return NULL;
}

HANDLE GlobalAlloc(uint32_t flags, size_t bytes)
{
	block *b = (flags & GMEM_ZEROINIT) ? calloc(1, sizeof(block) + bytes) : malloc(sizeof(block) + bytes);
	if (b == NULL)
		return NULL;
	b->size = bytes;
	b->locks = 0;
	pthread_mutex_lock(&lock);
	b->next = blocks;
	blocks = b;
	pthread_mutex_unlock(&lock);
	return b->data;
}

void *GlobalLock(HANDLE h)
{
	pthread_mutex_lock(&lock);
	block *b = find_block(h);
	if (b != NULL)
		b->locks++;
	pthread_mutex_unlock(&lock);
	return b != NULL ? b->data : NULL;
}

/* Nonzero while the block is still locked. */
BOOL GlobalUnlock(HANDLE h)
{
	pthread_mutex_lock(&lock);
	block *b = find_block(h);
	if (b != NULL && b->locks > 0)
		b->locks--;
	BOOL locked = b != NULL && b->locks > 0;
	pthread_mutex_unlock(&lock);
	return locked;
}

size_t GlobalSize(HANDLE h)
{
	pthread_mutex_lock(&lock);
	block *b = find_block(h);
	size_t size = b != NULL ? b->size : 0;
	pthread_mutex_unlock(&lock);
	return size;
}

static HANDLE free_block(HANDLE h)
{
	block **p;
	for (p = &blocks; *p != NULL; p = &(*p)->next)
		if ((*p)->data == (char *)h) {
			block *b = *p;
			*p = b->next;
			free(b);
			return NULL;
		}
	return h;
}

/* NULL when freed, the handle itself when it is no handle of ours. */
HANDLE GlobalFree(HANDLE h)
{
	pthread_mutex_lock(&lock);
	HANDLE result = free_block(h);
	pthread_mutex_unlock(&lock);
	return result;
}

/* CopyMemory; the add-in passes the length as a 32-bit count. */
void RtlMoveMemory(void *dest, const void *src, uint32_t length)
{
	memmove(dest, src, length);
}

/* ---- registered names (clipboard formats, window messages) ---- */

#define FIRST_ATOM 0xC000
#define MAX_ATOMS 0x3FFF

static char *names[MAX_ATOMS];
static uint32_t name_count;

static uint32_t register_name(const char *name)
{
	uint32_t i, id = 0;
	if (name == NULL || *name == '\0')
		return 0;
	pthread_mutex_lock(&lock);
	for (i = 0; i < name_count && id == 0; i++)
		if (strcasecmp(names[i], name) == 0)
			id = FIRST_ATOM + i;
	if (id == 0 && name_count < MAX_ATOMS && (names[name_count] = strdup(name)) != NULL)
		id = FIRST_ATOM + name_count++;
	pthread_mutex_unlock(&lock);
	return id;
}

uint32_t RegisterClipboardFormat(const char *name)
{
	return register_name(name);
}

uint32_t RegisterWindowMessage(const char *name)
{
	return register_name(name);
}

/* Copies at most max - 1 characters and a terminator; 0 for a format that has no registered name. */
int32_t GetClipboardFormatName(uint32_t format, char *buffer, int32_t max)
{
	int32_t length = 0;
	if (buffer == NULL || max <= 0)
		return 0;
	pthread_mutex_lock(&lock);
	if (format >= FIRST_ATOM && format < FIRST_ATOM + name_count) {
		length = (int32_t)strlen(names[format - FIRST_ATOM]);
		if (length > max - 1)
			length = max - 1;
		memcpy(buffer, names[format - FIRST_ATOM], length);
	}
	pthread_mutex_unlock(&lock);
	buffer[length] = '\0';
	return length;
}

/* ---- user32: clipboard ---- */

typedef struct {
	uint32_t format;
	HANDLE data;
} clip;

#define MAX_CLIPS 256

static clip clips[MAX_CLIPS]; /* in the order they were set */
static int clip_count;
static int is_open;
static pthread_t open_thread;
static HANDLE open_window;
static HANDLE owner;

static int opened_here(void)
{
	return is_open && pthread_equal(open_thread, pthread_self());
}

static int find_clip(uint32_t format)
{
	int i;
	for (i = 0; i < clip_count; i++)
		if (clips[i].format == format)
			return i;
	return -1;
}

/* Fails while another thread has the clipboard open. */
BOOL OpenClipboard(HANDLE window)
{
	BOOL opened = 0;
	pthread_mutex_lock(&lock);
	if (!is_open || opened_here()) {
		is_open = 1;
		open_thread = pthread_self();
		open_window = window;
		opened = 1;
	}
	pthread_mutex_unlock(&lock);
	return opened;
}

BOOL CloseClipboard(void)
{
	pthread_mutex_lock(&lock);
	BOOL closed = opened_here();
	if (closed) {
		is_open = 0;
		open_window = NULL;
	}
	pthread_mutex_unlock(&lock);
	return closed;
}

/* Frees all data; the window that opened the clipboard becomes its owner. */
BOOL EmptyClipboard(void)
{
	int i;
	pthread_mutex_lock(&lock);
	BOOL emptied = opened_here();
	if (emptied) {
		for (i = 0; i < clip_count; i++)
			free_block(clips[i].data);
		clip_count = 0;
		owner = open_window;
	}
	pthread_mutex_unlock(&lock);
	return emptied;
}

/* The clipboard takes the handle (replacing and freeing earlier data of the format) and returns it. */
HANDLE SetClipboardData(uint32_t format, HANDLE data)
{
	HANDLE result = NULL;
	pthread_mutex_lock(&lock);
	if (opened_here() && format != 0) {
		int i = find_clip(format);
		if (i >= 0) {
			if (clips[i].data != data)
				free_block(clips[i].data);
			clips[i].data = data;
			result = data;
		} else if (clip_count < MAX_CLIPS) {
			clips[clip_count].format = format;
			clips[clip_count++].data = data;
			result = data;
		}
	}
	pthread_mutex_unlock(&lock);
	return result;
}

/* The handle stays the clipboard's: the caller locks it to read and must not free it. */
HANDLE GetClipboardData(uint32_t format)
{
	HANDLE data = NULL;
	pthread_mutex_lock(&lock);
	if (opened_here()) {
		int i = find_clip(format);
		if (i >= 0)
			data = clips[i].data;
	}
	pthread_mutex_unlock(&lock);
	return data;
}

/* Answers without the clipboard being open. */
BOOL IsClipboardFormatAvailable(uint32_t format)
{
	pthread_mutex_lock(&lock);
	BOOL available = find_clip(format) >= 0;
	pthread_mutex_unlock(&lock);
	return available;
}

/* 0 gives the first format, a format the one after it; 0 at the end or when not open here. */
uint32_t EnumClipboardFormats(uint32_t format)
{
	uint32_t next = 0;
	pthread_mutex_lock(&lock);
	int i = format == 0 ? 0 : find_clip(format) + 1;
	if (opened_here() && (format == 0 || i > 0) && i < clip_count)
		next = clips[i].format;
	pthread_mutex_unlock(&lock);
	return next;
}

HANDLE GetOpenClipboardWindow(void)
{
	pthread_mutex_lock(&lock);
	HANDLE window = is_open ? open_window : NULL;
	pthread_mutex_unlock(&lock);
	return window;
}

HANDLE GetClipboardOwner(void)
{
	pthread_mutex_lock(&lock);
	HANDLE window = owner;
	pthread_mutex_unlock(&lock);
	return window;
}

/* ---- user32: windows (none are native here) ---- */

HANDLE GetWindow(HANDLE window, uint32_t command)
{
	return NULL;
}

int32_t GetClassName(HANDLE window, char *buffer, int32_t max)
{
	if (buffer != NULL && max > 0)
		buffer[0] = '\0';
	return 0;
}

int32_t GetWindowText(HANDLE window, char *buffer, int32_t max)
{
	if (buffer != NULL && max > 0)
		buffer[0] = '\0';
	return 0;
}

int32_t GetWindowTextLength(HANDLE window)
{
	return 0;
}

HANDLE GetActiveWindow(void)
{
	return NULL;
}

HANDLE SetFocus(HANDLE window)
{
	return NULL;
}

BOOL IsWindowVisible(HANDLE window)
{
	return 0;
}

BOOL EnableWindow(HANDLE window, BOOL enable)
{
	return 0;
}

BOOL LockWindowUpdate(HANDLE window)
{
	return 0;
}

BOOL RedrawWindow(HANDLE window, const void *update_rect, HANDLE update_region, uint32_t flags)
{
	return 0;
}

BOOL PostMessage(HANDLE window, uint32_t message, intptr_t wparam, intptr_t lparam)
{
	return 0;
}

/* ---- user32: DPI awareness ---- */

#define DPI_AWARENESS_CONTEXT_UNAWARE ((intptr_t)-1)

static __thread intptr_t dpi_context = DPI_AWARENESS_CONTEXT_UNAWARE;

intptr_t SetThreadDpiAwarenessContext(intptr_t context)
{
	intptr_t previous = dpi_context;
	dpi_context = context;
	return previous;
}
