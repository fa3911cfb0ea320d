// The native types that Module1 names outside V8 and Nan.

/// <summary>
/// A 4-byte slot that holds the GCHandle value of a T (a ClrFunc, an Action, a NodejsFuncInvokeContext
/// or the error message).
/// </summary>
[System.Runtime.InteropServices.StructLayout(
    System.Runtime.InteropServices.LayoutKind.Sequential,
    Size = 4
)]
internal struct gcroot<T>
{
}

/// <summary>
/// Windows' GUID: Data1 at offset 0, Data2 at 4, Data3 at 6 and Data4 at 8 to 15.
/// </summary>
internal unsafe struct _GUID
{
    internal uint Data1;
    internal ushort Data2;
    internal ushort Data3;
    internal fixed byte Data4[8];
}

internal struct _EXCEPTION_POINTERS
{
}

internal struct uv_loop_s
{
}

internal struct uv_async_s
{
}

internal struct uv_handle_s
{
}

internal class NodejsFuncInvokeContext
{
}
