/// <summary>
/// Does node's part, and no more, for one JavaScript call that asks for a .NET method:
/// Example.exe ASSEMBLY TYPE METHOD. Leaving it ends the process, which unloads the module.
/// </summary>
internal static unsafe class Program
{
    private static int Main(string[] args)
    {
        var scope = default(Nan.HandleScope);
        Module1.ConstructHandleScope((v8.HandleScope*)&scope, Module1.GetCurrentIsolate());
        var implicitArgs = stackalloc void*[6];
        var tryCatch = default(Nan.TryCatch);
        Module1.ConstructNanTryCatch(&tryCatch);
        InitializeClrFunc(implicitArgs, args[0], args[1], args[2]);
        var status = 0;
        if (Module1.HasCaught((v8.TryCatch*)&tryCatch))
        {
            var exception = default(v8.g);
            Module1.CaughtException((v8.TryCatch*)&tryCatch, &exception);
            System.Console.WriteLine("Error: " + ClrFunc.ReadString((v8.Object*)exception.val_, "message"));
            status = 1;
        }
        else
        {
            var block = Module1.ExternalValue((v8.External*)&implicitArgs[3]);
            var method = Module1.GetClrFunc((gcroot<ClrFunc>*)block).Method;
            System.Console.WriteLine("External: block 0x" + ((nint)block).ToString("x"));
            System.Console.WriteLine("Method: " + method.DeclaringType.FullName + "." + method.Name + " (" + method + ")");
        }
        Module1.DestroyNanTryCatch(&tryCatch);
        Module1.DestroyNanHandleScope(&scope);
        return status;
    }

    /// <summary>
    /// Calls initializeClrFunc as node does, with one argument: an options object that names the
    /// method. The isolate goes to implicitArgs[1]; the return value, if any, lands in
    /// implicitArgs[3].
    /// </summary>
    internal static void InitializeClrFunc(void** implicitArgs, string assembly, string type, string method)
    {
        var isolate = Module1.GetCurrentIsolate();
        implicitArgs[1] = isolate;
        implicitArgs[3] = null;
        var options = default(v8.l);
        Module1.NewObject(&options, isolate);
        Set(&options, "assembly", assembly);
        Set(&options, "type", type);
        Set(&options, "method", method);
        var callbackInfo = new v8.FunctionCallbackInfo
        {
            implicit_args_ = implicitArgs,
            values_ = (void**)options.val_,
            length_ = 1
        };
        var info = new Nan.FunctionCallbackInfo
        {
            info_ = &callbackInfo
        };
        Module1.initializeClrFunc(&info);
    }

    private static void Set(v8.l* @object, string name, string value)
    {
        var key = default(v8.aq);
        var text = default(v8.aq);
        ClrFunc.NewString(&key, name);
        ClrFunc.NewString(&text, value);
        Module1.ObjectSet((v8.Object*)@object->val_, *(v8.g*)&key, *(v8.g*)&text);
    }
}
