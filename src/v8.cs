// Declarations of the V8 types that Module1 names. Handles (the short names) are one pointer each:
// the address of a slot that holds the object. The scopes, TryCatch, FunctionCallbackInfo and
// String.Utf8Value have V8's layouts, which the host stand-in in stubs/ shares; the other classes are
// only ever reached through pointers.
namespace v8
{
    internal unsafe struct g
    {
        internal void* val_;
    }

    internal unsafe struct h
    {
        internal void* val_;
    }

    internal unsafe struct f
    {
        internal void* val_;
    }

    internal unsafe struct l
    {
        internal void* val_;
    }

    internal unsafe struct o
    {
        internal void* val_;
    }

    internal unsafe struct k
    {
        internal void* val_;
    }

    internal unsafe struct m
    {
        internal void* val_;
    }

    internal unsafe struct q
    {
        internal void* val_;
    }

    internal unsafe struct ac
    {
        internal void* val_;
    }

    internal unsafe struct ae
    {
        internal void* val_;
    }

    internal unsafe struct al
    {
        internal void* val_;
    }

    internal unsafe struct ao
    {
        internal void* val_;
    }

    internal unsafe struct ap
    {
        internal void* val_;
    }

    internal unsafe struct aq
    {
        internal void* val_;
    }

    internal unsafe struct ar
    {
        internal void* val_;
    }

    internal unsafe struct at
    {
        internal void* val_;
    }

    internal unsafe struct au
    {
        internal void* val_;
    }

    internal unsafe struct ax
    {
        internal void* val_;
    }

    internal unsafe struct bk
    {
        internal void* val_;
    }

    internal enum NewStringType
    {
        kNormal,
        kInternalized
    }

    internal unsafe struct HandleScope
    {
        internal Isolate* isolate_;
        internal void** prev_next_;
        internal void** prev_limit_;
    }

    internal unsafe struct EscapableHandleScope
    {
        internal HandleScope scope_;
        internal void** escape_slot_;
    }

    internal unsafe struct TryCatch
    {
        internal Isolate* isolate_;
        internal TryCatch* next_;
        internal void* exception_;
        internal void* message_obj_;
        internal void* js_stack_comparable_address_;
        internal uint flags_;
    }

    /// <summary>
    /// Argument i is at values_[-i], the isolate at implicit_args_[1] and the return value at
    /// implicit_args_[3].
    /// </summary>
    internal unsafe struct FunctionCallbackInfo
    {
        internal void** implicit_args_;
        internal void** values_;
        internal int length_;
    }

    internal unsafe struct String
    {
        internal struct Utf8Value
        {
            internal sbyte* str_;
            internal int length_;
        }

        internal struct Value
        {
        }
    }

    internal struct Isolate
    {
    }

    internal struct Context
    {
    }

    internal struct Value
    {
    }

    internal struct Object
    {
    }

    internal struct Array
    {
    }

    internal struct Function
    {
    }

    internal struct FunctionTemplate
    {
    }

    internal struct ObjectTemplate
    {
    }

    internal struct External
    {
    }

    internal struct Script
    {
    }

    internal struct ScriptOrigin
    {
    }
}

namespace v8.@internal
{
    internal struct Isolate
    {
    }

    internal struct Object
    {
    }

    internal struct HeapObject
    {
    }
}
