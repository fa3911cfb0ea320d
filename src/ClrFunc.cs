/// <summary>
/// A .NET method that JavaScript asked for.
/// </summary>
internal unsafe class ClrFunc
{
    internal static void Initialize(Nan.ah* info)
    {
    }
}
