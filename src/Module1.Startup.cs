internal enum __scrt_native_startup_state
{
    uninitialized,
    initializing,
    initialized
}

internal unsafe partial class Module1
{
    /// <summary>
    /// The process exit list: its encoded begin and end, and its capacity in entries.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void** __onexitbegin_m;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void** __onexitend_m;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size;

    /// <summary>
    /// How many domains hold the module.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int appDomainRefCount;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool defaultDomainEntered;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool perProcessGlobalsInitialized;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool nativeGlobalsInitialized;

    /// <summary>
    /// The reason of a DllMain call in progress, or uint.MaxValue when none is.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    /// <summary>
    /// The module's constructor, as the CLR runs it when node loads the addon.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    static Module1()
    {
        Load();
    }

    /// <summary>
    /// Builds a LanguageSupport, runs the load on it and destroys it.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void Load()
    {
        var languageSupport = default(b.LanguageSupport);
        ConstructLanguageSupport(&languageSupport);
        try
        {
            Initialize(&languageSupport);
        }
        finally
        {
            DestroyLanguageSupport(&languageSupport);
        }
    }

    /// <summary>
    /// Runs the load stages in order. Each stage sets its error message first, so a failure names
    /// the stage that failed.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void RunLoadStages(b.LanguageSupport* i)
    {
        var isDefaultDomain = System.AppDomain.CurrentDomain.IsDefaultAppDomain();
        if (isDefaultDomain)
        {
            defaultDomainEntered = true;
        }
        else if (NeedsNativeInitialization())
        {
            InitializeDefaultAppDomain(i);
        }

        SetErrorMessage((gcroot<string>*)i, "The C++ module failed to load during vtable initialization.\n");
        initializedVtables = b.Progress.Started;
        initializedVtables = b.Progress.Finished;

        if (isDefaultDomain)
        {
            SetErrorMessage((gcroot<string>*)i, "The C++ module failed to load during native initialization.\n");
            nativeGlobalsInitialized = true;
            if (!__scrt_is_safe_for_managed_code())
            {
                throw new System.InvalidOperationException("Managed code cannot run while a DllMain call is in progress.");
            }
            if (__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)
            {
                __scrt_current_native_startup_state = __scrt_native_startup_state.initializing;
                __scrt_current_native_startup_state = __scrt_native_startup_state.initialized;
                initializedNativeFromCctor = true;
            }
            initializedNative = b.Progress.Started;
            initializedNative = b.Progress.Finished;

            SetErrorMessage((gcroot<string>*)i, "The C++ module failed to load during process initialization.\n");
            initializedPerProcess = b.Progress.Started;
            _initatexit_m();
            initializedPerProcess = b.Progress.Finished;
            perProcessGlobalsInitialized = true;
        }

        SetErrorMessage((gcroot<string>*)i, "The C++ module failed to load during appdomain initialization.\n");
        initializedPerAppDomain = b.Progress.Started;
        _initatexit_app_domain();
        initializedPerAppDomain = b.Progress.Finished;

        initialized = 1;
        InitializeUninitializer(i);
    }

    /// <summary>
    /// The module has per-process globals: its process exit list.
    /// </summary>
    internal static bool HasPerProcessGlobals()
    {
        return true;
    }

    /// <summary>
    /// The module has native globals: its startup state.
    /// </summary>
    internal static bool HasNativeGlobals()
    {
        return true;
    }

    /// <summary>
    /// Runs DoNothingCallback in the default domain, which here is the current one.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void CallDoNothingInDefaultDomain()
    {
        DoNothingCallback(null);
    }

    /// <summary>
    /// The last domain's teardown.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void CleanupLastDomain()
    {
        if (GetStartupFlag())
        {
            DomainUnloadCleanup(null);
        }
    }

    [System.Security.SecurityCritical]
    internal static void _app_exit_callback()
    {
        RunExitList(ref __exit_list_size_app_domain, ref __onexitend_app_domain, ref __onexitbegin_app_domain);
    }

    [System.Security.SecurityCritical]
    internal static void _exit_callback()
    {
        RunExitList(ref __exit_list_size, ref __onexitend_m, ref __onexitbegin_m);
    }

    /// <summary>
    /// Calls the entries from the end back to the beginning, each cleared before it is called, then
    /// frees the block, marks the list empty and gives back the lock reference that its creation
    /// took. An empty list is left alone.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void RunExitList(ref uint exitListSize, ref void** onexitend, ref void** onexitbegin)
    {
        if (exitListSize == 0)
        {
            return;
        }
        var begin = (void**)DecodePointer(onexitbegin);
        var current = (void**)DecodePointer(onexitend);
        while (current > begin)
        {
            current--;
            var func = (delegate* <void>)*current;
            *current = null;
            if (func != null)
            {
                func();
            }
        }
        System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(begin));
        exitListSize = 0;
        ReleaseLock();
    }

    /// <summary>
    /// Sets the lock object: allocates a new handle for it and keeps it in lockHandle.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void AllocLockHandle(object value)
    {
        lockHandle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(value)).ToPointer();
    }

    /// <summary>
    /// The lock object, or null when there is none.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static object GetLockObject()
    {
        var handle = GetLockHandle();
        if (handle == null)
        {
            return null;
        }
        return ((System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    /// <summary>
    /// Frees the lock object's handle and clears lockHandle.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void FreeLockHandle()
    {
        var handle = GetLockHandle();
        if (handle != null)
        {
            ((System.Runtime.InteropServices.GCHandle)handle).Free();
            lockHandle = null;
        }
    }
}
