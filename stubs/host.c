/*
 * Stand-in for the host of the Security addon: the few entries of node (V8), the C runtime and
 * KERNEL32 that the module calls, built into libhost.so, to which Security.dll.config maps the
 * module's "node", "msvcrt.dll" and "KERNEL32.dll". It is not V8: values are plain C blocks that are
 * never collected. Handles, scopes, TryCatch and String::Utf8Value have V8's layouts (see src/v8.cs).
 */
#include <stdbool.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/random.h>

/* KERNEL32 */

static uintptr_t secret;

__attribute__((constructor)) static void make_secret(void)
{
    getrandom(&secret, sizeof secret, 0);
}

void *EncodePointer(void *pointer)
{
    return (void *)((uintptr_t)pointer ^ secret);
}

void *DecodePointer(void *pointer)
{
    return (void *)((uintptr_t)pointer ^ secret);
}

/* The length copied without the NUL, the size needed with the NUL, or 0 when the variable is missing. */
uint32_t GetEnvironmentVariableA(const char *name, char *buffer, uint32_t size)
{
    const char *value = getenv(name);
    if (value == NULL)
        return 0;
    size_t length = strlen(value);
    if (length >= size)
        return (uint32_t)(length + 1);
    memcpy(buffer, value, length + 1);
    return (uint32_t)length;
}

/* C runtime */

void *new(uint32_t size)
{
    return malloc(size == 0 ? 1 : size);
}

void delete(void *block, uint32_t size)
{
    (void)size;
    free(block);
}

void _cexit(void)
{
    fflush(NULL);
}

/* V8 */

enum kind { UNDEFINED, STRING, OBJECT, EXTERNAL };

typedef struct value value;
typedef struct property property;

struct value {
    enum kind kind;
    int length;          /* STRING */
    char *chars;         /* STRING, UTF-8 and NUL-terminated */
    property *properties; /* OBJECT */
    void *external;      /* EXTERNAL */
};

struct property {
    value *key;
    value *value;
    property *next;
};

typedef struct try_catch {
    struct isolate *isolate_;
    struct try_catch *next_;
    value *exception_;
    void *message_obj_;
    void *js_stack_comparable_address_;
    unsigned flags_;
} try_catch;

enum { SLOTS = 1 << 16 };

typedef struct isolate {
    value **next;
    value **limit;
    try_catch *try_catch_handler;
    value *slots[SLOTS];
} isolate;

typedef struct {
    isolate *isolate_;
    value **prev_next_;
    value **prev_limit_;
} handle_scope;

typedef struct {
    handle_scope scope_;
    value **escape_slot_;
} escapable_handle_scope;

typedef struct {
    char *str_;
    int length_;
} utf8_value;

static value undefined = { UNDEFINED };
static isolate *current;

static value *make(enum kind kind)
{
    value *result = calloc(1, sizeof *result);
    result->kind = kind;
    return result;
}

isolate *GetCurrentIsolate(void)
{
    if (current == NULL) {
        current = calloc(1, sizeof *current);
        current->next = current->slots;
        current->limit = current->slots + SLOTS;
    }
    return current;
}

value **CreateHandleIsolate(isolate *isolate, value *object)
{
    if (isolate->next == isolate->limit) {
        fputs("Fatal error: no room for another handle\n", stderr);
        abort();
    }
    *isolate->next = object;
    return isolate->next++;
}

handle_scope *ConstructHandleScope(handle_scope *scope, isolate *isolate)
{
    scope->isolate_ = isolate;
    scope->prev_next_ = isolate->next;
    scope->prev_limit_ = isolate->limit;
    return scope;
}

void DestroyHandleScope(handle_scope *scope)
{
    scope->isolate_->next = scope->prev_next_;
    scope->isolate_->limit = scope->prev_limit_;
}

/* The escape slot is taken in the enclosing scope, before this scope opens. */
escapable_handle_scope *ConstructEscapableHandleScope(escapable_handle_scope *scope, isolate *isolate)
{
    scope->escape_slot_ = CreateHandleIsolate(isolate, &undefined);
    ConstructHandleScope(&scope->scope_, isolate);
    return scope;
}

void DestroyEscapableHandleScope(escapable_handle_scope *scope)
{
    DestroyHandleScope(&scope->scope_);
}

value **EscapeSlot(escapable_handle_scope *scope, value **escape_value)
{
    if (escape_value == NULL)
        return NULL;
    *scope->escape_slot_ = *escape_value;
    return scope->escape_slot_;
}

value **GlobalizeReference(isolate *isolate, value **object)
{
    (void)isolate;
    value **slot = malloc(sizeof *slot);
    *slot = *object;
    return slot;
}

void DisposeGlobal(value **slot)
{
    free(slot);
}

static value *new_string(const char *data, int length)
{
    value *string = make(STRING);
    string->length = length < 0 ? (int)strlen(data) : length;
    string->chars = malloc((size_t)string->length + 1);
    memcpy(string->chars, data, (size_t)string->length);
    string->chars[string->length] = '\0';
    return string;
}

value ***NewStringFromUtf8(value ***result, isolate *isolate, const char *data, int type, int length)
{
    (void)type;
    *result = CreateHandleIsolate(isolate, new_string(data, length));
    return result;
}

/* V8 reports the failed API check to the embedder's fatal-error callback; this one returns. */
void ToLocalEmpty(void)
{
    fputs("\n#\n# Fatal error in v8::ToLocalChecked\n# Empty MaybeLocal.\n#\n\n", stderr);
}

try_catch *ConstructTryCatch(try_catch *block, isolate *isolate)
{
    memset(block, 0, sizeof *block);
    block->isolate_ = isolate;
    block->next_ = isolate->try_catch_handler;
    isolate->try_catch_handler = block;
    return block;
}

void DestroyTryCatch(try_catch *block)
{
    block->isolate_->try_catch_handler = block->next_;
}

bool HasCaught(try_catch *block)
{
    return block->exception_ != NULL;
}

value ***CaughtException(try_catch *block, value ***result)
{
    *result = HasCaught(block) ? CreateHandleIsolate(block->isolate_, block->exception_) : NULL;
    return result;
}

value ***ThrowException(isolate *isolate, value ***result, value **exception)
{
    if (isolate->try_catch_handler != NULL)
        isolate->try_catch_handler->exception_ = *exception;
    *result = CreateHandleIsolate(isolate, &undefined);
    return result;
}

value ***NewObject(value ***result, isolate *isolate)
{
    *result = CreateHandleIsolate(isolate, make(OBJECT));
    return result;
}

static bool same_key(value *a, value *b)
{
    return a == b || (a->kind == STRING && b->kind == STRING && a->length == b->length
                      && memcmp(a->chars, b->chars, (size_t)a->length) == 0);
}

static property *find(value *object, value *key)
{
    property *p = object->properties;
    while (p != NULL && !same_key(p->key, key))
        p = p->next;
    return p;
}

bool ObjectSetNoContext(value **self, value **key, value **item)
{
    property *p = find(*self, *key);
    if (p == NULL) {
        p = malloc(sizeof *p);
        p->key = *key;
        p->next = (*self)->properties;
        (*self)->properties = p;
    }
    p->value = *item;
    return true;
}

value ***ObjectGet(value **self, value ***result, value **key)
{
    property *p = find(*self, *key);
    *result = CreateHandleIsolate(GetCurrentIsolate(), p != NULL ? p->value : &undefined);
    return result;
}

/* An Error is an object whose "message" property is the message. */
value ***NewError(value ***result, value **message)
{
    value *error = make(OBJECT);
    error->properties = calloc(1, sizeof *error->properties);
    error->properties->key = new_string("message", -1);
    error->properties->value = *message;
    *result = CreateHandleIsolate(GetCurrentIsolate(), error);
    return result;
}

value ***NewExternal(value ***result, isolate *isolate, void *data)
{
    value *external = make(EXTERNAL);
    external->external = data;
    *result = CreateHandleIsolate(isolate, external);
    return result;
}

void *ExternalValue(value **self)
{
    return (*self)->external;
}

/* The value as a string, as JavaScript's String() gives it; an empty handle gives no string. */
utf8_value *ConstructUtf8Value(utf8_value *result, value **object)
{
    result->str_ = NULL;
    result->length_ = 0;
    if (object == NULL)
        return result;
    value *v = *object;
    const char *text = v->kind == STRING ? v->chars : v->kind == UNDEFINED ? "undefined" : "[object Object]";
    result->length_ = v->kind == STRING ? v->length : (int)strlen(text);
    result->str_ = malloc((size_t)result->length_ + 1);
    memcpy(result->str_, text, (size_t)result->length_ + 1);
    return result;
}

char *Utf8ValueChars(utf8_value *self)
{
    return self->str_;
}

int Utf8ValueLength(utf8_value *self)
{
    return self->length_;
}

void DestroyUtf8Value(utf8_value *self)
{
    free(self->str_);
}
