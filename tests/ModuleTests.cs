/*
 * Tests the module's load stages, its two exit lists, the lock those lists hold and the unload
 * that runs them, all through Module1's static state. Parallel runs are turned off because all
 * three test classes use that state. Each test that unloads or breaks the module calls Reload in a
 * finally block, so later tests again find every stage finished. Exit callbacks are static
 * functions added to the app-domain list through _atexit_helper, whose begin and end stay encoded.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The module's load and unload, which act on module-wide state: each test that changes it loads
/// the module again before it ends.
/// </summary>
public unsafe class ModuleTests
{
    /// <summary>
    /// Static, because the callbacks are taken as unmanaged function pointers, which only static
    /// methods allow. It records the order in which they ran.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> calls = new System.Collections.Generic.List<string>();

    private static void First()
    {
        calls.Add("first");
    }

    private static void Second()
    {
        calls.Add("second");
    }

    private static void Throwing()
    {
        throw new System.InvalidOperationException("exit callback failed");
    }

    /// <summary>
    /// Unloads the module, if that has not happened yet, and loads it again.
    /// </summary>
    private static void Reload()
    {
        // LoadFailsWhileDllMainRuns sets the reason to 1, which makes Load fail. uint.MaxValue,
        // meaning no DllMain call is in progress, lets the reload get through.
        Module1.__scrt_native_dllmain_reason = uint.MaxValue;
        Module1.DomainUnload(null, null);
        // Each progress field goes back to its start, so Load begins from a module with no stage
        // done.
        Module1.ResetInitialized();
        Module1.ResetUninitialized();
        Module1.ResetInitializedVtables();
        Module1.ResetInitializedNative();
        Module1.ResetInitializedPerProcess();
        Module1.ResetInitializedPerAppDomain();
        Module1.Load();
    }

    private static void AddAppDomainExitCallback(delegate* <void> func)
    {
        fixed (uint* size = &Module1.__exit_list_size_app_domain)
        fixed (void*** end = &Module1.__onexitend_app_domain)
        fixed (void*** begin = &Module1.__onexitbegin_app_domain)
        {
            // A result of 0 means the function was added. The static list fields are movable, so
            // they are pinned to pass their addresses.
            Xunit.Assert.Equal(0, Module1._atexit_helper(func, size, end, begin));
        }
    }

    [Xunit.Fact]
    public void LoadRunsEveryStage()
    {
        Xunit.Assert.Equal(b.Progress.Finished, Module1.initializedVtables);
        Xunit.Assert.Equal(b.Progress.Finished, Module1.initializedNative);
        Xunit.Assert.Equal(b.Progress.Finished, Module1.initializedPerProcess);
        Xunit.Assert.Equal(b.Progress.Finished, Module1.initializedPerAppDomain);
        Xunit.Assert.Equal(1, Module1.initialized);
        Xunit.Assert.Equal(32u, Module1.__exit_list_size);
        Xunit.Assert.Equal(32u, Module1.__exit_list_size_app_domain);
        Xunit.Assert.Equal(__scrt_native_startup_state.initialized, Module1.__scrt_current_native_startup_state);
    }

    [Xunit.Fact]
    public void LoadFailsWhileDllMainRuns()
    {
        var domains = Module1.appDomainRefCount;
        // Any reason other than uint.MaxValue makes the native stage fail, and the failure is
        // wrapped with that stage's message.
        Module1.__scrt_native_dllmain_reason = 1;
        try
        {
            var failure = Xunit.Assert.Throws<b.ModuleLoadException>(Module1.Load);
            Xunit.Assert.Equal("The C++ module failed to load during native initialization.\n", failure.Message);
            Xunit.Assert.IsType<System.InvalidOperationException>(failure.InnerException);
            Xunit.Assert.Equal(domains, Module1.appDomainRefCount);

            Reload();
            Module1.__scrt_native_dllmain_reason = 1;
            // Throwing, in the app-domain list, makes the cleanup after the failed load throw too.
            // Load then reports both: the load's cause as the inner exception and the callback's
            // exception as the nested exception.
            AddAppDomainExitCallback(&Throwing);
            var nested = Xunit.Assert.Throws<b.ModuleLoadExceptionHandlerException>(Module1.Load);
            Xunit.Assert.IsType<System.InvalidOperationException>(nested.InnerException);
            Xunit.Assert.Equal("exit callback failed", nested.NestedException.Message);
        }
        finally
        {
            Reload();
        }
    }

    [Xunit.Fact]
    public void UnloadRunsTheExitCallbacksNewestFirstOnce()
    {
        calls.Clear();
        try
        {
            AddAppDomainExitCallback(&First);
            AddAppDomainExitCallback(&Second);
            // The second unload finds the list empty and runs nothing, so each callback appears
            // exactly once, newest first.
            Module1.DomainUnload(null, null);
            Module1.DomainUnload(null, null);
            Xunit.Assert.Equal(new[] { "second", "first" }, calls);
            Xunit.Assert.Equal(__scrt_native_startup_state.uninitialized, Module1.__scrt_current_native_startup_state);
        }
        finally
        {
            Reload();
        }
    }

    [Xunit.Fact]
    public void AtexitHelperGrowsTheListAndKeepsEveryEntry()
    {
        var block = System.Runtime.InteropServices.Marshal.AllocHGlobal(32 * sizeof(void*));
        var begin = (void**)Module1.EncodePointer(block.ToPointer());
        var end = begin;
        var size = 32u;
        // The list starts with capacity 32 and no entries. Entries 1 to 32 fill its slots, and the
        // 33rd makes it grow to 64. The integers only mark order and are never called.
        for (var k = 1; k <= 33; k++)
        {
            Xunit.Assert.Equal(0, Module1._atexit_helper((delegate* <void>)k, &size, &end, &begin));
        }
        var entries = (nint*)Module1.DecodePointer(begin);
        Xunit.Assert.Equal(64u, size);
        Xunit.Assert.Equal(33, (nint*)Module1.DecodePointer(end) - entries);
        for (var k = 1; k <= 33; k++)
        {
            Xunit.Assert.Equal(k, entries[k - 1]);
        }
        // The block is freed through the decoded begin, because the growth may have moved it.
        System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)entries);
    }

    [Xunit.Fact]
    public void AtexitHelperRefusesANullFunctionAndAMissingLock()
    {
        var entries = stackalloc void*[32];
        var begin = (void**)Module1.EncodePointer(entries);
        var end = begin;
        var size = 32u;
        try
        {
            // A null function is refused with -1.
            Xunit.Assert.Equal(-1, Module1._atexit_helper(null, &size, &end, &begin));
            // Unloading removes the lock object. Without it, the helper refuses again and leaves
            // begin, end and size as they were.
            Module1.DomainUnload(null, null);
            Xunit.Assert.Null(Module1.GetLockObject());
            Xunit.Assert.Equal(-1, Module1._atexit_helper(&First, &size, &end, &begin));
            Xunit.Assert.True(begin == end);
            Xunit.Assert.Equal(32u, size);
        }
        finally
        {
            Reload();
        }
    }

    [Xunit.Fact]
    public void LockGoesAwayWithItsLastReference()
    {
        try
        {
            // After the unload, each AddLockRef counts one reference. The lock object must survive
            // the first ReleaseLock and be gone, with its handle cleared, after the last.
            Module1.DomainUnload(null, null);
            Module1.AddLockRef();
            var lockObject = Module1.GetLockObject();
            Module1.AddLockRef();
            Xunit.Assert.Equal(2, Module1.lockRefCount);
            Module1.ReleaseLock();
            Xunit.Assert.Same(lockObject, Module1.GetLockObject());
            Module1.ReleaseLock();
            Xunit.Assert.Null(Module1.GetLockObject());
            Xunit.Assert.True(Module1.lockHandle == null);
        }
        finally
        {
            Reload();
        }
    }
}
