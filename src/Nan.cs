// Declarations of the Nan types that Module1 names. Each scope and the TryCatch starts with its V8
// twin, so a pointer to one is a pointer to the other.
namespace Nan
{
    internal struct HandleScope
    {
        internal v8.HandleScope scope;
    }

    internal struct EscapableHandleScope
    {
        internal v8.EscapableHandleScope scope;
    }

    internal struct TryCatch
    {
        internal v8.TryCatch try_catch_;
    }

    /// <summary>
    /// The V8 callback info, then the callback's data value.
    /// </summary>
    internal unsafe struct FunctionCallbackInfo
    {
        internal v8.FunctionCallbackInfo* info_;
        internal v8.g data_;
    }

    /// <summary>
    /// One persistent handle to the function.
    /// </summary>
    internal struct Callback
    {
        internal v8.bk handle_;
    }

    [System.Runtime.InteropServices.StructLayout(
        System.Runtime.InteropServices.LayoutKind.Sequential,
        Size = 4
    )]
    internal struct bb
    {
    }

    internal struct ObjectWrap
    {
    }
}
