internal enum __scrt_native_startup_state
{
    uninitialized,
    initializing,
    initialized
}

internal unsafe partial class Module1
{
    /// <summary>
    /// The process exit list: encoded begin (gu) and end (gy), and its capacity in entries (gv).
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void** gu;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void** gy;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint gv;

    /// <summary>
    /// How many domains hold the module.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int ge;

    /// <summary>
    /// The default domain was entered.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool gb;

    /// <summary>
    /// The per-process part is initialized.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool gd;

    /// <summary>
    /// The native part is initialized.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool gk;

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
    internal static void kb(b.LanguageSupport* i)
    {
        var isDefaultDomain = System.AppDomain.CurrentDomain.IsDefaultAppDomain();
        if (isDefaultDomain)
        {
            gb = true;
        }
        else if (NeedsNativeInitialization())
        {
            InitializeDefaultAppDomain(i);
        }

        SetErrorMessage((cm*)i, "The C++ module failed to load during vtable initialization.\n");
        initializedVtables = b.Progress.Started;
        initializedVtables = b.Progress.Finished;

        if (isDefaultDomain)
        {
            SetErrorMessage((cm*)i, "The C++ module failed to load during native initialization.\n");
            gk = true;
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

            SetErrorMessage((cm*)i, "The C++ module failed to load during process initialization.\n");
            initializedPerProcess = b.Progress.Started;
            _initatexit_m();
            initializedPerProcess = b.Progress.Finished;
            gd = true;
        }

        SetErrorMessage((cm*)i, "The C++ module failed to load during appdomain initialization.\n");
        initializedPerAppDomain = b.Progress.Started;
        _initatexit_app_domain();
        initializedPerAppDomain = b.Progress.Finished;

        initialized = 1;
        InitializeUninitializer(i);
    }

    /// <summary>
    /// The module has per-process globals: its process exit list.
    /// </summary>
    internal static bool jj()
    {
        return true;
    }

    /// <summary>
    /// The module has native globals: its startup state.
    /// </summary>
    internal static bool jk()
    {
        return true;
    }

    /// <summary>
    /// Runs DoNothingCallback in the default domain, which here is the current one.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void jn()
    {
        DoNothingCallback(null);
    }

    /// <summary>
    /// The last domain's teardown.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void ke()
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
        RunExitList(ref gv, ref gy, ref gu);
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
    internal static void kq(object value)
    {
        lockHandle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(value)).ToPointer();
    }

    /// <summary>
    /// The lock object, or null when there is none.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static object kr()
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
    internal static void ks()
    {
        var handle = GetLockHandle();
        if (handle != null)
        {
            ((System.Runtime.InteropServices.GCHandle)handle).Free();
            lockHandle = null;
        }
    }
}
