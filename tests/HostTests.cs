/// <summary>
/// The V8/Nan handle helpers, the GCHandle slots and the native helpers against the host stand-in.
/// </summary>
public unsafe class HostTests : System.IDisposable
{
    /// <summary>
    /// One isolate, shared by the constructor, NewObject and the tests that need one.
    /// </summary>
    private readonly v8.Isolate* isolate = Module1.GetCurrentIsolate();

    /// <summary>
    /// xUnit makes a new instance for each test, so each test runs inside its own scope. The
    /// constructor opens the scope and Dispose closes it.
    /// </summary>
    private Nan.HandleScope scope;

    public HostTests()
    {
        // The field lives inside a heap object, so it has to be pinned before its address can be
        // passed.
        fixed (Nan.HandleScope* open = &scope)
        {
            Module1.ConstructHandleScope((v8.HandleScope*)open, isolate);
        }
    }

    public void Dispose()
    {
        fixed (Nan.HandleScope* open = &scope)
        {
            Module1.DestroyNanHandleScope(open);
        }
    }

    /// <summary>
    /// A fresh object in the current scope, used as a plain handle target. Some tests reinterpret
    /// it as a function local.
    /// </summary>
    private v8.l NewObject()
    {
        var result = default(v8.l);
        Module1.NewObject(&result, isolate);
        return result;
    }

    [Xunit.Fact]
    public void CallbackFunctionIsANewLocalToTheHeldFunction()
    {
        var function = NewObject();
        var callback = default(Nan.Callback);
        // The object is cast to a function local, and only slot contents are compared, so no real
        // function is needed.
        Module1.ResetPersistent(&callback.handle_, isolate, (v8.q*)&function);
        var local = default(v8.q);
        Module1.GetCallbackFunction(&local, &callback);
        // The result is a new slot, apart from both the source local and the persistent, yet it
        // holds the same object.
        Xunit.Assert.True(local.val_ != function.val_ && local.val_ != callback.handle_.val_);
        Xunit.Assert.True(*(void**)local.val_ == *(void**)function.val_);

        var empty = default(Nan.Callback);
        // A default Callback has a null persistent, and reading it gives an empty local.
        Module1.GetCallbackFunction(&local, &empty);
        Xunit.Assert.True(local.val_ == null);
    }

    [Xunit.Fact]
    public void ResetPersistentReplacesTheGlobalAndEmptyLeavesItEmpty()
    {
        var first = NewObject();
        var second = NewObject();
        var empty = default(v8.q);
        var persistent = default(v8.bk);
        // Each reset makes the persistent hold the newest object. An empty source, with val_ null,
        // leaves the persistent empty instead of keeping the old target.
        Module1.ResetPersistent(&persistent, isolate, (v8.q*)&first);
        Xunit.Assert.True(*(void**)persistent.val_ == *(void**)first.val_);
        Module1.ResetPersistent(&persistent, isolate, (v8.q*)&second);
        Xunit.Assert.True(*(void**)persistent.val_ == *(void**)second.val_);
        Module1.ResetPersistent(&persistent, isolate, &empty);
        Xunit.Assert.True(persistent.val_ == null);
    }

    [Xunit.Fact]
    public void Utf8StringBecomesALocalAndEmptyStaysNull()
    {
        // The NUL ends the native string. The é takes two UTF-8 bytes, so six bytes of text must
        // decode back to five characters.
        var text = System.Text.Encoding.UTF8.GetBytes("h\u00e9llo\0");
        var made = default(v8.aq);
        var local = default(v8.h);
        fixed (byte* bytes = text)
        {
            Module1.StringToLocalChecked(Module1.NewUtf8String(&made, (sbyte*)bytes), &local);
        }
        Xunit.Assert.Equal("h\u00e9llo", ClrFunc.ReadUtf8(new v8.g { val_ = local.val_ }));

        var empty = default(v8.aq);
        // Pointing the local at itself first means the null check below proves that the call wrote
        // null for an empty string.
        local.val_ = &local;
        Module1.StringToLocalChecked(&empty, &local);
        Xunit.Assert.True(local.val_ == null);
    }

    [Xunit.Fact]
    public void TryCatchesCatchInnermostFirstAndUnlinkInReverse()
    {
        var outer = default(Nan.TryCatch);
        var inner = default(Nan.TryCatch);
        var thrown = NewObject();
        var result = default(v8.g);
        // Outer is constructed before inner, so inner is the innermost: it takes the throw while
        // outer stays clear.
        Module1.ConstructNanTryCatch(&outer);
        Module1.ConstructNanTryCatch(&inner);
        Module1.ThrowException(isolate, &result, *(v8.g*)&thrown);
        Xunit.Assert.True(Module1.HasCaught((v8.TryCatch*)&inner));
        Xunit.Assert.False(Module1.HasCaught((v8.TryCatch*)&outer));
        Module1.CaughtException((v8.TryCatch*)&inner, &result);
        Xunit.Assert.True(*(void**)result.val_ == *(void**)thrown.val_);

        // Destroying inner unlinks it, so the next throw reaches outer. The two are destroyed in
        // reverse order of construction.
        Module1.DestroyNanTryCatch(&inner);
        Module1.ThrowException(isolate, &result, *(v8.g*)&thrown);
        Xunit.Assert.True(Module1.HasCaught((v8.TryCatch*)&outer));
        Module1.DestroyNanTryCatch(&outer);
    }

    [Xunit.Fact]
    public void ScopesGiveTheirHandlesBack()
    {
        var nested = default(Nan.HandleScope);
        Module1.ConstructHandleScope((v8.HandleScope*)&nested, isolate);
        var made = NewObject();
        // Closing the nested scope gives back made's slot, so the escapable scope opened next
        // reserves that same slot as its escape slot, as the first assertion below checks.
        Module1.DestroyNanHandleScope(&nested);

        var escapable = default(Nan.EscapableHandleScope);
        Module1.ConstructEscapableHandleScope((v8.EscapableHandleScope*)&escapable, isolate);
        var inside = NewObject();
        Module1.DestroyNanEscapableHandleScope(&escapable);
        var after = NewObject();

        Xunit.Assert.True(escapable.scope.escape_slot_ == made.val_);
        // The slot of inside is given back when the escapable scope closes, so the next object
        // made in the outer scope reuses it.
        Xunit.Assert.True(inside.val_ == after.val_);
    }

    [Xunit.Fact]
    public void SlotsHoldTheirTargetsUntilFreed()
    {
        // One 4-byte block serves three kinds of slot in turn. Each handle is freed before the
        // next one is allocated into the block.
        var block = Module1.@new(4);
        var func = new ClrFunc(null);
        Module1.SetClrFunc(Module1.AllocClrFuncHandle((gcroot<ClrFunc>*)block), func);
        Xunit.Assert.Same(func, Module1.GetClrFunc((gcroot<ClrFunc>*)block));
        Module1.FreeClrFuncHandle((gcroot<ClrFunc>*)block);
        // After the free, reading the ClrFunc through the slot is expected to throw
        // InvalidOperationException.
        Xunit.Assert.Throws<System.InvalidOperationException>(() => Module1.GetClrFunc((gcroot<ClrFunc>*)block));

        var context = new NodejsFuncInvokeContext();
        Module1.SetInvokeContext(Module1.AllocInvokeContextHandle((gcroot<NodejsFuncInvokeContext>*)block), context);
        Xunit.Assert.Same(context, Module1.GetInvokeContext((gcroot<NodejsFuncInvokeContext>*)block));
        Module1.FreeInvokeContextHandle((gcroot<NodejsFuncInvokeContext>*)block);

        Module1.SetErrorMessage(Module1.AllocMessageHandle((gcroot<string>*)block), "message");
        Xunit.Assert.Equal("message", Module1.GetErrorMessage((gcroot<string>*)block));
        Module1.FreeMessageHandle((gcroot<string>*)block);
        // The block is released with the same size it was allocated with.
        Module1.delete(block, 4);
    }

    [Xunit.Fact]
    public void RunClrActionRunsTheStoredAction()
    {
        var ran = false;
        var block = Module1.@new(4);
        Module1.SetAction(Module1.AllocActionHandle((gcroot<System.Action>*)block), () => ran = true);
        // RunClrAction takes the raw block and runs the Action held in its slot. The lambda's
        // captured flag shows that it ran.
        Module1.RunClrAction(block);
        Xunit.Assert.True(ran);
    }

    [Xunit.Fact]
    public void ToGuidReadsTheNativeLayout()
    {
        // Every byte differs, so each field's position shows in the text. Data4[k] is 0x88 +
        // 0x11·k, from 0x88 at k = 0 to 0xff at k = 7, giving the last groups 8899 and
        // aabbccddeeff.
        var guid = new _GUID { Data1 = 0x00112233, Data2 = 0x4455, Data3 = 0x6677 };
        for (var k = 0; k < 8; k++)
        {
            guid.Data4[k] = (byte)(0x88 + 0x11 * k);
        }
        Xunit.Assert.Equal(new System.Guid("00112233-4455-6677-8899-aabbccddeeff"), Module1.ToGuid(&guid));
    }

    [Xunit.Fact]
    public void ResolveMethodPointerGivesACallableMethod()
    {
        // The metadata token of GetThisModuleHandle travels in the pointer argument. The result
        // must be a function pointer that returns ThisModule's module handle when called, which
        // shows the token was resolved against this module.
        var token = typeof(Module1).GetMethod("GetThisModuleHandle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).MetadataToken;
        var method = (delegate* <System.ModuleHandle>)Module1.ResolveMethodPointer((delegate* <void*>)token);
        Xunit.Assert.Equal(typeof(b.ThisModule).Module.ModuleHandle, method());
    }

    [Xunit.Fact]
    public void GetEnvironmentVariableCopiesOrTellsTheSizeOrGivesZero()
    {
        System.Environment.SetEnvironmentVariable("SECURITY_TEST_VARIABLE", "value");
        // Sixteen bytes hold "value" and its NUL with room to spare.
        var buffer = stackalloc sbyte[16];
        fixed (byte* name = System.Text.Encoding.ASCII.GetBytes("SECURITY_TEST_VARIABLE\0"))
        fixed (byte* missing = System.Text.Encoding.ASCII.GetBytes("SECURITY_TEST_MISSING\0"))
        {
            // With room, the value is copied and its length without the NUL, 5, is returned; new
            // string then reads up to that NUL. A 5-byte buffer is too small for 5 + 1, so the
            // size needed, 6, comes back. A missing variable gives 0.
            Xunit.Assert.Equal(5u, Module1.GetEnvironmentVariable((sbyte*)name, buffer, 16));
            Xunit.Assert.Equal("value", new string(buffer));
            Xunit.Assert.Equal(6u, Module1.GetEnvironmentVariable((sbyte*)name, buffer, 5));
            Xunit.Assert.Equal(0u, Module1.GetEnvironmentVariable((sbyte*)missing, buffer, 16));
        }
    }
}
