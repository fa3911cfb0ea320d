/// <summary>
/// A .NET method that JavaScript asked for.
/// </summary>
internal unsafe class ClrFunc
{
    internal readonly System.Reflection.MethodInfo Method;

    internal ClrFunc(System.Reflection.MethodInfo method)
    {
        Method = method;
    }

    /// <summary>
    /// The call's first argument names the method by assembly (file path), type (full name) and
    /// method. The return value is an External over a 4-byte block whose GCHandle holds the new
    /// ClrFunc. A .NET exception on the way is thrown into JavaScript as an Error with its message,
    /// and nothing is returned.
    /// </summary>
    internal static void Initialize(Nan.FunctionCallbackInfo* info)
    {
        var isolate = Module1.GetCurrentIsolate();
        var scope = default(Nan.HandleScope);
        Module1.ConstructHandleScope((v8.HandleScope*)&scope, isolate);
        try
        {
            var options = (v8.Object*)&info->info_->values_[0];
            var assembly = System.Reflection.Assembly.LoadFrom(ReadString(options, "assembly"));
            var type = assembly.GetType(ReadString(options, "type"), true);
            var methodName = ReadString(options, "method");
            var method = type.GetMethod(methodName) ?? throw new System.MissingMethodException(type.FullName, methodName);
            var block = Module1.@new(4);
            Module1.AllocClrFuncHandle((gcroot<ClrFunc>*)block);
            Module1.SetClrFunc((gcroot<ClrFunc>*)block, new ClrFunc(method));
            var external = default(v8.ae);
            Module1.NewExternal(&external, isolate, block);
            info->info_->implicit_args_[3] = *(void**)external.val_;
        }
        catch (System.Exception exception)
        {
            var message = default(v8.aq);
            var text = default(v8.h);
            Module1.StringToLocalChecked(NewString(&message, exception.Message), &text);
            var error = default(v8.g);
            Module1.NewError(&error, text);
            var result = default(v8.g);
            Module1.ThrowException(isolate, &result, error);
        }
        finally
        {
            Module1.DestroyNanHandleScope(&scope);
        }
    }

    internal static v8.aq* NewString(v8.aq* result, string text)
    {
        fixed (byte* bytes = System.Text.Encoding.UTF8.GetBytes(text + "\0"))
        {
            return Module1.NewUtf8String(result, (sbyte*)bytes);
        }
    }

    /// <summary>
    /// The named property of the object, as a string.
    /// </summary>
    internal static string ReadString(v8.Object* @object, string name)
    {
        var key = default(v8.aq);
        NewString(&key, name);
        var value = default(v8.g);
        Module1.ObjectGet(@object, &value, *(v8.g*)&key);
        return ReadUtf8(value);
    }

    /// <summary>
    /// The value as a string.
    /// </summary>
    internal static string ReadUtf8(v8.g value)
    {
        var utf8 = default(v8.String.Utf8Value);
        Module1.ConstructUtf8Value(&utf8, value);
        var result = new string(Module1.Utf8ValueChars(&utf8), 0, Module1.Utf8ValueLength(&utf8), System.Text.Encoding.UTF8);
        Module1.DestroyUtf8Value(&utf8);
        return result;
    }
}
