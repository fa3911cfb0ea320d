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
    if (getrandom(&secret, sizeof secret, 0) != sizeof secret)
        secret = (uintptr_t)&secret;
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
