// The native types that Module1 names outside V8 and Nan. bi, bz, cg and cm are 4-byte slots that hold
// a GCHandle value (of a ClrFunc, an Action, a NodejsFuncInvokeContext and the error message).
[System.Runtime.InteropServices.StructLayout(
    System.Runtime.InteropServices.LayoutKind.Sequential,
    Size = 4
)]
internal struct bi
{
}

[System.Runtime.InteropServices.StructLayout(
    System.Runtime.InteropServices.LayoutKind.Sequential,
    Size = 4
)]
internal struct bz
{
}

[System.Runtime.InteropServices.StructLayout(
    System.Runtime.InteropServices.LayoutKind.Sequential,
    Size = 4
)]
internal struct cg
{
}

[System.Runtime.InteropServices.StructLayout(
    System.Runtime.InteropServices.LayoutKind.Sequential,
    Size = 4
)]
internal struct cm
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
