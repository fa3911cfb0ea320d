/// <summary>
/// initializeClrFunc as node calls it, through the example's host part.
/// </summary>
public unsafe class ClrFuncTests
{
    /// <summary>
    /// The test asks for its own method by assembly file, bare type name and method name, so a
    /// successful call must yield a ClrFunc over exactly this method. The second call's expected
    /// message is taken from the same GetType failure that Initialize turns into an Error.
    /// </summary>
    [Xunit.Fact]
    public void InitializeClrFuncReturnsAnExternalOrThrowsAnError()
    {
        var scope = default(Nan.HandleScope);
        Module1.ConstructHandleScope((v8.HandleScope*)&scope, Module1.GetCurrentIsolate());
        var implicitArgs = stackalloc void*[6];
        // It is constructed before either call, so the Error thrown from Initialize's catch block
        // is caught here. It is destroyed before the scope, the reverse of construction.
        var tryCatch = default(Nan.TryCatch);
        Module1.ConstructNanTryCatch(&tryCatch);
        var assembly = typeof(ClrFuncTests).Assembly.Location;

        Program.InitializeClrFunc(implicitArgs, assembly, "ClrFuncTests", "InitializeClrFuncReturnsAnExternalOrThrowsAnError");
        Xunit.Assert.False(Module1.HasCaught((v8.TryCatch*)&tryCatch));
        var block = Module1.ExternalValue((v8.External*)&implicitArgs[3]);
        Xunit.Assert.Same(typeof(ClrFuncTests).GetMethod("InitializeClrFuncReturnsAnExternalOrThrowsAnError"), Module1.GetClrFunc((gcroot<ClrFunc>*)block).Method);

        Program.InitializeClrFunc(implicitArgs, assembly, "NoSuchType", "Run");
        Xunit.Assert.True(Module1.HasCaught((v8.TryCatch*)&tryCatch));
        var error = default(v8.g);
        Module1.CaughtException((v8.TryCatch*)&tryCatch, &error);
        var expected = Xunit.Assert.Throws<System.TypeLoadException>(() => typeof(ClrFuncTests).Assembly.GetType("NoSuchType", true));
        Xunit.Assert.Equal(expected.Message, ClrFunc.ReadString((v8.Object*)error.val_, "message"));
        // InitializeClrFunc nulls slot 3 before each call, so null here shows that the failed call
        // returned nothing.
        Xunit.Assert.True(implicitArgs[3] == null);

        Module1.DestroyNanTryCatch(&tryCatch);
        Module1.DestroyNanHandleScope(&scope);
    }
}
