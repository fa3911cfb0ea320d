internal unsafe partial class Module1
{
    /// <summary>
    /// FixedAddressValueType gives a static field one address for the whole lifetime of its domain.
    /// Each static field declared in this file carries it, so native code that is handed one of
    /// these addresses keeps seeing the same storage. This field holds a b.Progress value, and
    /// ResetInitializedVtables sets it back to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress initializedVtables;

    /// <summary>
    /// Holds 0 until the first DomainUnload claims it with Interlocked.Exchange. The 1 left behind
    /// makes every later unload event skip cleanup, so the reference count is lowered at most once
    /// per initialization. ResetUninitialized clears it again.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int uninitialized;

    /// <summary>
    /// Another b.Progress state. ResetInitializedNative sets it back to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress initializedNative;

    /// <summary>
    /// Gate for DomainUnload. While it is 0, unload events do nothing, so appDomainRefCount and the
    /// exit callbacks are left alone. ResetInitialized sets it to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int initialized;

    /// <summary>
    /// b.Progress state that ResetInitializedPerProcess sets back to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress initializedPerProcess;

    /// <summary>
    /// When true, DomainUnloadCleanup runs _cexit and puts the native startup state back to
    /// uninitialized. It then clears this flag, so that teardown happens once for each time the
    /// flag is set.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool initializedNativeFromCctor;

    /// <summary>
    /// b.Progress state that ResetInitializedPerAppDomain sets back to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress initializedPerAppDomain;

    /// <summary>
    /// End of the app-domain exit list, stored only as an EncodePointer result. Right after
    /// _initatexit_app_domain it equals the begin field. Any reader must pass it through
    /// DecodePointer before treating it as an address.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void** __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value for the lock object, or null when no lock handle is stored. GetLockHandle
    /// turns it back into a GCHandle, and SetLockObject clears it before a new handle is made.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void* lockHandle;

    /// <summary>
    /// Counts AddLockRef calls not yet matched by RemoveLockRef. AddLockRef restarts it at 0
    /// whenever it must create a lock object. RemoveLockRef frees the lock handle when it brings
    /// the count to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int lockRefCount;

    /// <summary>
    /// Capacity of the app-domain exit list, counted in entries and not bytes.
    /// _initatexit_app_domain sets it to 32.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Encoded start of the app-domain exit list's unmanaged block. Like the end field, it must be
    /// decoded before use and encoded again when written.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void** __onexitbegin_app_domain;

    /// <summary>
    /// Reverses EncodePointer. The exit-list pointers exist only in encoded form, so _atexit_helper
    /// decodes both ends before any arithmetic. The reliability contract lets the call appear
    /// inside constrained execution regions.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "KERNEL32.dll",
        EntryPoint = "DecodePointer"
    )]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(
        System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,
        System.Runtime.ConstrainedExecution.Cer.Success
    )]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void* DecodePointer(
        void* _Ptr
    );


    /// <summary>
    /// Used each time an exit-list pointer is written back. A value stored without it would be
    /// scrambled by the next DecodePointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "KERNEL32.dll",
        EntryPoint = "EncodePointer"
    )]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(
        System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,
        System.Runtime.ConstrainedExecution.Cer.Success
    )]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void* EncodePointer(
        void* _Ptr
    );


    /// <summary>
    /// ThisCall passes the first argument as the instance pointer, and every ThisCall import here
    /// treats its first parameter that way. SetLastError makes the marshaller save the thread's
    /// last Win32 error after the call, where Marshal.GetLastWin32Error can read it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "DestroyEscapableHandleScope",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyEscapableHandleScope(
        v8.EscapableHandleScope* p0
    );


    /// <summary>
    /// Sized overload taking a block and a size argument. In this file DeleteCallback,
    /// DeleteWrapper and RunClrAction pass 4, and close_uv_edge_async_cb passes 128.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged |
        System.Runtime.CompilerServices.MethodImplOptions.PreserveSig
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void delete(
        void* p0,
        uint p1
    );


    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged |
        System.Runtime.CompilerServices.MethodImplOptions.PreserveSig
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void delete(
        void* p0
    );


    /// <summary>
    /// The A entry point works on narrow strings, which is why the name and the buffer are sbyte
    /// pointers rather than char pointers.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "KERNEL32.dll",
        EntryPoint = "GetEnvironmentVariableA",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uint GetEnvironmentVariableA(
        sbyte* p0,
        sbyte* p1,
        uint p2
    );


    /// <summary>
    /// Allocation counterpart to the delete overloads. Its single argument is the requested size.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged |
        System.Runtime.CompilerServices.MethodImplOptions.PreserveSig
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void* @new(
        uint p0
    );


    /// <summary>
    /// NewUtf8String shows how the result-slot imports are called: it passes its own slot as the
    /// first argument, ignores the returned pointer and returns the slot. This import is Cdecl, so
    /// p0 is an ordinary argument, not an instance pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "NewObjectTemplate",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.ac* NewObjectTemplate(
        v8.ac* p0,
        v8.Isolate* p1,
        v8.o p2
    );


    /// <summary>
    /// ThisCall with the template as the instance. p1 is a result slot of the same type as the
    /// return value, following the slot-first pattern.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ObjectTemplateNewInstance",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.al* ObjectTemplateNewInstance(
        v8.ObjectTemplate* p0,
        v8.al* p1,
        v8.f p2
    );


    /// <summary>
    /// Sets how many internal fields new instances of the template get. SetInternalField and
    /// GetInternalField take an int index into those fields.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "SetInternalFieldCount",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void SetInternalFieldCount(
        v8.ObjectTemplate* p0,
        int p1
    );


    /// <summary>
    /// Three C# overloads are named ObjectSet but bind to different exports. This five-argument one
    /// binds to ObjectSet, the one with a uint index to ObjectSetIndex, and the one with two value
    /// arguments to ObjectSetNoContext. C# picks among them by parameter list, so changing a
    /// parameter type can switch which export is called.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ObjectSet",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.ao* ObjectSet(
        v8.Object* p0,
        v8.ao* p1,
        v8.f p2,
        v8.g p3,
        v8.g p4
    );


    /// <summary>
    /// Writes a value into the internal field at index p1 of the object passed as the instance.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "SetInternalField",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void SetInternalField(
        v8.Object* p0,
        int p1,
        v8.g p2
    );


    /// <summary>
    /// Reads the internal field at index p2 into the slot p1 and returns a pointer of the slot's
    /// type.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "GetInternalField",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.g* GetInternalField(
        v8.Object* p0,
        v8.g* p1,
        int p2
    );


    /// <summary>
    /// Cdecl with p0 as the result slot and the isolate second. NewUtf8String passes
    /// v8.NewStringType.kNormal for p3 and -1 for p4.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "NewStringFromUtf8",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.aq* NewStringFromUtf8(
        v8.aq* p0,
        v8.Isolate* p1,
        sbyte* p2,
        v8.NewStringType p3,
        int p4
    );


    /// <summary>
    /// Builds an escapable scope in the storage p0 points at, for the isolate p1.
    /// DestroyEscapableHandleScope takes the same storage as its instance.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ConstructEscapableHandleScope",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.EscapableHandleScope* ConstructEscapableHandleScope(
        v8.EscapableHandleScope* p0,
        v8.Isolate* p1
    );


    /// <summary>
    /// Takes the scope as its instance and an internal object slot, and returns an internal object
    /// slot.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "EscapeSlot",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.@internal.Object** EscapeSlot(
        v8.EscapableHandleScope* p0,
        v8.@internal.Object** p1
    );


    /// <summary>
    /// Takes and returns nothing. StringToLocalChecked calls it when the slot it is asked to copy
    /// is null.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ToLocalEmpty",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void ToLocalEmpty();


    /// <summary>
    /// Shared by DestroyNanEscapableHandleScope and DestroyNanHandleScope, which both cast their
    /// Nan scope to v8.HandleScope before calling it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "DestroyHandleScope",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyHandleScope(
        v8.HandleScope* p0
    );


    /// <summary>
    /// Two imports share the name CreateHandle: this one binds to CreateHandle for a HeapObject
    /// pointer, the next one to CreateHandleIsolate. The pointer type of the first argument alone
    /// decides which export runs. GetCallbackFunction casts to the internal Isolate type to reach
    /// the second one.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "CreateHandle",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.@internal.Object** CreateHandle(
        v8.@internal.HeapObject* p0,
        v8.@internal.Object* p1
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "CreateHandleIsolate",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.@internal.Object** CreateHandle(
        v8.@internal.Isolate* p0,
        v8.@internal.Object* p1
    );


    /// <summary>
    /// Not cached anywhere here. NewUtf8String, GetCallbackFunction and ConstructNanTryCatch each
    /// call it again at the moment they need an isolate.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "GetCurrentIsolate",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.Isolate* GetCurrentIsolate();


    /// <summary>
    /// ThisCall with the isolate as instance and p1 as the result slot.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "GetCurrentContext",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.f* GetCurrentContext(
        v8.Isolate* p0,
        v8.f* p1
    );


    /// <summary>
    /// Stores an arbitrary native pointer, p2, in a new value written through the slot p0.
    /// ExternalValue takes a v8.External as its instance and returns a void pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "NewExternal",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.ae* NewExternal(
        v8.ae* p0,
        v8.Isolate* p1,
        void* p2
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ExternalValue",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void* ExternalValue(
        v8.External* p0
    );


    /// <summary>
    /// Returns narrow sbyte characters. Utf8ValueLength returns the matching count as an int, and
    /// both take the same Utf8Value storage as their instance.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "Utf8ValueChars",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* Utf8ValueChars(
        v8.String.Utf8Value* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "Utf8ValueLength",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int Utf8ValueLength(
        v8.String.Utf8Value* p0
    );


    /// <summary>
    /// Converts the value passed as the instance and writes into the result slot p1. ValueToObject
    /// below follows the same slot pattern.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ValueToString",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.h* ValueToString(
        v8.Value* p0,
        v8.h* p1
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ValueToObject",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.l* ValueToObject(
        v8.Value* p0,
        v8.l* p1
    );


    /// <summary>
    /// As with ObjectSet, this overload binds to ObjectGet and takes a value key. The one with a
    /// uint key binds to ObjectGetIndex.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ObjectGet",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.g* ObjectGet(
        v8.Object* p0,
        v8.g* p1,
        v8.g p2
    );


    /// <summary>
    /// Builds a Utf8Value in the storage p0 from the value p1. DestroyUtf8Value takes the same
    /// storage as its instance.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ConstructUtf8Value",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.String.Utf8Value* ConstructUtf8Value(
        v8.String.Utf8Value* p0,
        v8.g p1
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "DestroyUtf8Value",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyUtf8Value(
        v8.String.Utf8Value* p0
    );


    /// <summary>
    /// MarshalAs U1 reads the native result as a single byte, matching a one-byte C++ bool. The
    /// default four-byte BOOL marshalling would read three extra bytes. Every bool-returning import
    /// here carries the same attribute.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "IsFunction",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool IsFunction(
        v8.Value* p0
    );


    /// <summary>
    /// Constructs a handle scope in place in p0 for the isolate p1. DestroyHandleScope is its
    /// counterpart.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ConstructHandleScope",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.HandleScope* ConstructHandleScope(
        v8.HandleScope* p0,
        v8.Isolate* p1
    );


    /// <summary>
    /// Returns 16-bit ushort units, unlike Utf8ValueChars, which returns narrow bytes.
    /// StringValueLength gives the count as an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "StringValueChars",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern ushort* StringValueChars(
        v8.String.Value* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "StringValueLength",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int StringValueLength(
        v8.String.Value* p0
    );


    /// <summary>
    /// C# char is two bytes wide, so the first two arguments are wide strings, as _wassert expects.
    /// The uint is the line number.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "msvcrt.dll",
        EntryPoint = "_wassert",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _wassert(
        char* p0,
        char* p1,
        uint p2
    );


    /// <summary>
    /// Takes its argument by value, not by pointer, and returns the length as a uint. BufferData
    /// takes the same argument and returns a pointer to sbyte data.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "BufferLength",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uint BufferLength(
        v8.l p0
    );


    /// <summary>
    /// Cdecl with p0 as the result slot. p2 and p3 are the source bytes and their count, both in
    /// narrow form.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "BufferCopy",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.al* BufferCopy(
        v8.al* p0,
        v8.Isolate* p1,
        sbyte* p2,
        uint p3
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "BufferData",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* BufferData(
        v8.l p0
    );


    /// <summary>
    /// Result slot first, then the isolate and a uint size.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "NewBuffer",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.al* NewBuffer(
        v8.al* p0,
        v8.Isolate* p1,
        uint p2
    );


    /// <summary>
    /// Bool result marshalled as one byte. The value to test is passed by value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "BufferHasInstance",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool BufferHasInstance(
        v8.g p0
    );


    /// <summary>
    /// ThisCall with the function as instance and p1 as the result slot. The remaining arguments
    /// are a value, an int and a pointer to values.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "FunctionCall",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.g* FunctionCall(
        v8.Function* p0,
        v8.g* p1,
        v8.g p2,
        int p3,
        v8.g* p4
    );


    /// <summary>
    /// Binds to ObjectSetIndex, selected by the uint second parameter.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ObjectSetIndex",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool ObjectSet(
        v8.Object* p0,
        uint p1,
        v8.g p2
    );


    /// <summary>
    /// Binds to ObjectSetNoContext, selected by passing two values and no context.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ObjectSetNoContext",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool ObjectSet(
        v8.Object* p0,
        v8.g p1,
        v8.g p2
    );


    /// <summary>
    /// Binds to ObjectGetIndex, selected by the uint third parameter.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ObjectGetIndex",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.g* ObjectGet(
        v8.Object* p0,
        v8.g* p1,
        uint p2
    );


    /// <summary>
    /// Writes the names into the result slot p1, whose type matches NewArray's result slot.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "GetPropertyNames",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.ar* GetPropertyNames(
        v8.Object* p0,
        v8.ar* p1
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ObjectHas",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool ObjectHas(
        v8.Object* p0,
        v8.g p1
    );


    /// <summary>
    /// Cdecl: the result slot comes first, then the isolate.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "NewObject",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.l* NewObject(
        v8.l* p0,
        v8.Isolate* p1
    );


    /// <summary>
    /// Same slot-first pattern, carrying a double.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "NewNumber",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.k* NewNumber(
        v8.k* p0,
        v8.Isolate* p1,
        double p2
    );


    /// <summary>
    /// Builds a String.Value in the storage p0 from p1. StringValueChars, StringValueLength and
    /// DestroyStringValue take that storage as their instance.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ConstructStringValue",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.String.Value* ConstructStringValue(
        v8.String.Value* p0,
        v8.g p1
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "DestroyStringValue",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyStringValue(
        v8.String.Value* p0
    );


    /// <summary>
    /// Cdecl with p0 as the result slot, the source passed by value, and an optional origin
    /// pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "CompileScript",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.at* CompileScript(
        v8.at* p0,
        v8.h p1,
        v8.ScriptOrigin* p2
    );


    /// <summary>
    /// ThisCall with the script as instance and p1 as the result slot.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "RunScript",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.g* RunScript(
        v8.Script* p0,
        v8.g* p1
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "IsString",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool IsString(
        v8.Value* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "IsBoolean",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool IsBoolean(
        v8.Value* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "IsInt32",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool IsInt32(
        v8.Value* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "IsUint32",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool IsUint32(
        v8.Value* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "IsNumber",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool IsNumber(
        v8.Value* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "IsNull",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool IsNull(
        v8.Value* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "IsUndefined",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool IsUndefined(
        v8.Value* p0
    );


    /// <summary>
    /// Unlike the plain bool tests around it, this writes into the slot p1 and takes a context
    /// value p2, returning the slot type rather than a bool.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "BooleanValue",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.ap* BooleanValue(
        v8.Value* p0,
        v8.ap* p1,
        v8.f p2
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "IsArray",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool IsArray(
        v8.Value* p0
    );


    /// <summary>
    /// NumberValue, Uint32Value and Int32Value return plain numbers directly, with no result slot.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "NumberValue",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern double NumberValue(
        v8.Value* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "Uint32Value",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uint Uint32Value(
        v8.Value* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "Int32Value",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int Int32Value(
        v8.Value* p0
    );


    /// <summary>
    /// ResetPersistent pairs these two: it sends any old global slot to DisposeGlobal before making
    /// a new one with GlobalizeReference.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "GlobalizeReference",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.@internal.Object** GlobalizeReference(
        v8.@internal.Isolate* p0,
        v8.@internal.Object** p1
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "DisposeGlobal",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void DisposeGlobal(
        v8.@internal.Object** p0
    );


    /// <summary>
    /// ThisCall with the template as instance and p1 as the result slot.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "GetFunction",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.q* GetFunction(
        v8.FunctionTemplate* p0,
        v8.q* p1
    );


    /// <summary>
    /// Here the second argument is a context value, not an isolate, followed by a double.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "NewDate",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.au* NewDate(
        v8.au* p0,
        v8.f p1,
        double p2
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ArrayLength",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uint ArrayLength(
        v8.Array* p0
    );


    /// <summary>
    /// Result slot, isolate, then an int length.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "NewArray",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.ar* NewArray(
        v8.ar* p0,
        v8.Isolate* p1,
        int p2
    );


    /// <summary>
    /// Result slot first, then the message value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "NewError",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.g* NewError(
        v8.g* p0,
        v8.h p1
    );


    /// <summary>
    /// ThisCall with the isolate as instance, p1 as result slot and p2 as the value to throw.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ThrowException",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.g* ThrowException(
        v8.Isolate* p0,
        v8.g* p1,
        v8.g p2
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "NewInteger",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.m* NewInteger(
        v8.m* p0,
        v8.Isolate* p1,
        int p2
    );


    /// <summary>
    /// ThisCall on a context, writing into the slot p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ContextGlobal",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.l* ContextGlobal(
        v8.Context* p0,
        v8.l* p1
    );


    /// <summary>
    /// Cdecl, taking the isolate and the TryCatch holding the caught exception.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "FatalException",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void FatalException(
        v8.Isolate* p0,
        v8.TryCatch* p1
    );


    /// <summary>
    /// ConstructNanTryCatch calls this on the Nan.TryCatch storage, and DestroyNanTryCatch calls
    /// the matching destroy.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "ConstructTryCatch",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.TryCatch* ConstructTryCatch(
        v8.TryCatch* p0,
        v8.Isolate* p1
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "DestroyTryCatch",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyTryCatch(
        v8.TryCatch* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "HasCaught",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool HasCaught(
        v8.TryCatch* p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "CaughtException",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern v8.g* CaughtException(
        v8.TryCatch* p0,
        v8.g* p1
    );


    /// <summary>
    /// Returns libuv's default loop.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "uv_default_loop",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uv_loop_s* uv_default_loop();



    /// <summary>
    /// libuv call: p0 points at the semaphore storage and p1 is its starting count. A return of 0
    /// means success, and a negative value is a libuv error code.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "uv_sem_init",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int uv_sem_init(
        void** p0,
        uint p1
    );


    /// <summary>
    /// libuv call that may come from a thread other than the loop's. It asks the loop to run the
    /// async handle's callback.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "uv_async_send",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int uv_async_send(
        uv_async_s* p0
    );


    /// <summary>
    /// Win32 id of the calling thread.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "KERNEL32.dll",
        EntryPoint = "GetCurrentThreadId",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uint GetCurrentThreadId();


    /// <summary>
    /// uv_sem_post and uv_sem_wait operate on the storage initialised by uv_sem_init. Wait blocks
    /// until a post makes the count positive.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "uv_sem_post",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void uv_sem_post(
        void** p0
    );


    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "uv_sem_wait",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void uv_sem_wait(
        void** p0
    );


    /// <summary>
    /// An unreferenced libuv handle no longer keeps its loop alive on its own.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "node",
        EntryPoint = "uv_unref",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void uv_unref(
        uv_handle_s* p0
    );


    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged |
        System.Runtime.CompilerServices.MethodImplOptions.PreserveSig
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void* _getFiberPtrId();


    /// <summary>
    /// Runs CRT termination work without ending the process. DomainUnloadCleanup calls it only when
    /// native state was started from the class constructor.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "msvcrt.dll",
        EntryPoint = "_cexit",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();


    /// <summary>
    /// The argument is a delay in milliseconds.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "KERNEL32.dll",
        EntryPoint = "Sleep",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(
        uint p0
    );


    /// <summary>
    /// Ends the process abnormally and does not return.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(
        "msvcrt.dll",
        EntryPoint = "abort",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void abort();


    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged |
        System.Runtime.CompilerServices.MethodImplOptions.PreserveSig
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();


    [System.Runtime.InteropServices.DllImport(
        "msvcrt.dll",
        EntryPoint = "__FrameUnwindFilter",
        SetLastError = true,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl
    )]
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int __FrameUnwindFilter(
        _EXCEPTION_POINTERS* p0
    );


    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged |
        System.Runtime.CompilerServices.MethodImplOptions.PreserveSig
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static extern bool _Init_thread_wait(
        uint p0
    );


    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged |
        System.Runtime.CompilerServices.MethodImplOptions.PreserveSig
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_notify();


    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged |
        System.Runtime.CompilerServices.MethodImplOptions.PreserveSig
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_unlock();


    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.Unmanaged |
        System.Runtime.CompilerServices.MethodImplOptions.PreserveSig
    )]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_lock();

    /// <summary>
    /// Forwards to the ANSI entry point unchanged. By the Win32 contract, the result is the number
    /// of characters copied without the terminator, the buffer size needed including it when nSize
    /// is too small, or 0 when the variable is missing. For example, a five-character value with
    /// nSize 10 returns 5, and with nSize 3 returns 6.
    /// </summary>
    internal static uint GetEnvironmentVariable(sbyte* lpName, sbyte* lpBuffer, uint nSize)
    {
        return GetEnvironmentVariableA(lpName, lpBuffer, nSize);
    }

    /// <summary>
    /// Passes the callback info straight to ClrFunc.Initialize.
    /// </summary>
    internal static void initializeClrFunc(Nan.FunctionCallbackInfo* info)
    {
        ClrFunc.Initialize(info);
    }

    /// <summary>
    /// Reads the first pointer-sized field at i as the template pointer. There is no check, so i
    /// must not be null.
    /// </summary>
    internal static v8.FunctionTemplate* GetFunctionTemplate(v8.o* i)
    {
        return *(v8.FunctionTemplate**)i;
    }

    /// <summary>
    /// Clears the slot so it reads as empty and returns the same slot, so the call can be used
    /// directly as an argument.
    /// </summary>
    internal static v8.g* InitEmptyValue(v8.g* i)
    {
        *(v8.Object**)i = null;
        return i;
    }

    /// <summary>
    /// Copies the string pointer from slot i into slot p and returns p. A null source is first
    /// reported through ToLocalEmpty.
    /// </summary>
    internal static v8.h* StringToLocalChecked(v8.aq* i, v8.h* p)
    {
        if (*(v8.String**)i == null)
        {
            ToLocalEmpty();
        }
        *(v8.String**)p = *(v8.String**)i;
        return p;
    }

    internal static v8.aq* NewUtf8String(v8.aq* i, sbyte* arg0)
    {
        // Builds the string in i using the current isolate and the normal string type, with -1 as
        // the length argument. The returned pointer is ignored and i is handed back.
        NewStringFromUtf8(i, GetCurrentIsolate(), arg0, v8.NewStringType.kNormal, -1);
        return i;
    }

    /// <summary>
    /// Ends the Nan scope by treating the start of its storage as a v8.HandleScope.
    /// </summary>
    internal static void DestroyNanEscapableHandleScope(Nan.EscapableHandleScope* i)
    {
        DestroyHandleScope((v8.HandleScope*)i);
    }

    internal static void DestroyNanHandleScope(Nan.HandleScope* i)
    {
        DestroyHandleScope((v8.HandleScope*)i);
    }

    internal static void NoOpFirst()
    {
    }

    internal static void NoOpSecond()
    {
    }

    /// <summary>
    /// Empty body, so any handle held in the callback is left as it is. Freeing the callback's
    /// memory goes through DeleteCallback.
    /// </summary>
    internal static void DestroyCallback(Nan.Callback* i)
    {
    }

    /// <summary>
    /// The gcroot slot holds a GCHandle as an int in its first four bytes. The value is widened to
    /// IntPtr, converted back to a GCHandle, and its Target is cast to ClrFunc. A slot allocated
    /// but never set yields null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static ClrFunc GetClrFunc(gcroot<ClrFunc>* i)
    {
        var @ref = *(int*)i;
        var handle = new System.IntPtr(@ref);
        var gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (ClrFunc)gcHandle.Target;
    }


    /// <summary>
    /// Replaces the target of the existing handle instead of making a new one, so
    /// AllocClrFuncHandle must already have run on i. The previous target just loses this root.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static gcroot<ClrFunc>* SetClrFunc(gcroot<ClrFunc>* i, ClrFunc t)
    {
        var @ref = *(int*)i;
        var handle = new System.IntPtr(@ref);
        var gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = t;

        return i;
    }


    /// <summary>
    /// Frees the handle and writes 0 back into the slot. These helpers are meant to run in the
    /// order Alloc, then any Set and Get calls, then Free once.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void FreeClrFuncHandle(gcroot<ClrFunc>* i)
    {
        var a = *(int*)i;
        var handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(a);
        handle.Free();
        *(int*)i = 0;
    }


    /// <summary>
    /// GCHandle.Alloc(null) makes a normal handle with no target, leaving it ready for SetClrFunc.
    /// Only the int form of the handle value is written into the slot.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static gcroot<ClrFunc>* AllocClrFuncHandle(gcroot<ClrFunc>* i)
    {
        var p = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)i = (int)p.ToPointer();
        return i;
    }

    /// <summary>
    /// Writes into i a fresh local handle for the function held by the callback. The callback's
    /// first field is read as a function pointer; null gives a null result. Otherwise the object it
    /// refers to goes to CreateHandle with the current isolate, so i gets a new handle slot rather
    /// than the callback's own pointer.
    /// </summary>
    internal static v8.q* GetCallbackFunction(v8.q* i, Nan.Callback* p)
    {
        var isolate = GetCurrentIsolate();

        var pInternal = *(v8.Function**)p;
        if (pInternal == null)
        {
            *(v8.Function**)i = null;
        }
        else
        {
            *(v8.Function**)i = (v8.Function*)CreateHandle((v8.@internal.Isolate*)isolate, *(v8.@internal.Object**)pInternal);
        }

        return i;
    }

    internal static void DestroyHandle(v8.ax* i)
    {
    }

    /// <summary>
    /// Replaces the persistent at i with a global copy of other. The old global, if any, is
    /// disposed and the slot nulled first, so i never keeps a disposed slot. When other is empty, i
    /// ends up null.
    /// </summary>
    internal static void ResetPersistent(v8.bk* i, v8.Isolate* isolate, v8.q* other)
    {
        {
            // The first field of i is the global slot, and null there means there is nothing to
            // dispose.
            var a = *((v8.@internal.Object***)i);
            if (a != null)
            {
                DisposeGlobal(a);
                *((v8.Function**)i) = null;
            }
        }

        {
            // Only a non-null source leads to a new global, made through GlobalizeReference with
            // the isolate cast to its internal type.
            var other1 = *((v8.@internal.Object***)other);
            if (other1 != null)
            {
                v8.Function* p;
                if (other1 == null)
                {
                    p = null;
                }
                else
                {
                    p = (v8.Function*)GlobalizeReference((v8.@internal.Isolate*)isolate, other1);
                }

                *((v8.Function**)i) = p;
            }
        }
    }

    internal static void DestroyObjectWrap(Nan.ObjectWrap* i)
    {
    }

    /// <summary>
    /// Builds the v8 TryCatch directly in the storage of i with the current isolate.
    /// DestroyNanTryCatch must later run on that same storage.
    /// </summary>
    internal static Nan.TryCatch* ConstructNanTryCatch(Nan.TryCatch* i)
    {
        var isolate = GetCurrentIsolate();
        ConstructTryCatch((v8.TryCatch*)i, isolate);
        return i;
    }

    /// <summary>
    /// Memory is freed only when bit 0 of A_0 is set. For example, A_0 of 1 or 3 frees the block
    /// with size argument 4, while 0 or 2 leaves it alone. The pointer is returned either way, so
    /// after a freeing call it must not be dereferenced.
    /// </summary>
    internal static void* DeleteCallback(Nan.Callback* i, uint A_0)
    {
        if ((A_0 & 1) != 0)
        {
            delete(i, 4u);
        }

        return i;
    }

    internal static void DestroyNanTryCatch(Nan.TryCatch* i)
    {
        DestroyTryCatch((v8.TryCatch*)i);
    }

    /// <summary>
    /// Same handle pattern as SetClrFunc, for an Action slot. AllocActionHandle must come first.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static gcroot<System.Action>* SetAction(gcroot<System.Action>* i, System.Action t)
    {
        var @ref = *(int*)i;
        var handle = new System.IntPtr(@ref);
        var gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = t;

        return i;
    }


    /// <summary>
    /// Frees the Action handle and zeroes the slot. RunClrAction calls this after copying the
    /// Action out.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void FreeActionHandle(gcroot<System.Action>* i)
    {
        var a = *(int*)i;
        var handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(a);
        handle.Free();
        *(int*)i = 0;
    }


    /// <summary>
    /// Creates an empty normal handle for an Action slot, to be filled by SetAction.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static gcroot<System.Action>* AllocActionHandle(gcroot<System.Action>* i)
    {
        var p = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)i = (int)p.ToPointer();
        return i;
    }

    internal static void NoOpThird()
    {
    }

    internal static void NoOpFourth()
    {
    }

    /// <summary>
    /// Reads the invoke context from the slot's handle target. A slot that was allocated but never
    /// set gives null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static NodejsFuncInvokeContext GetInvokeContext(gcroot<NodejsFuncInvokeContext>* i)
    {
        var @ref = *(int*)i;
        var handle = new System.IntPtr(@ref);
        var gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (NodejsFuncInvokeContext)gcHandle.Target;
    }

    /// <summary>
    /// Swaps the handle's target in place. AllocInvokeContextHandle must already have run on i.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static gcroot<NodejsFuncInvokeContext>* SetInvokeContext(gcroot<NodejsFuncInvokeContext>* i, NodejsFuncInvokeContext t)
    {
        var @ref = *(int*)i;
        var handle = new System.IntPtr(@ref);
        var gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = t;

        return i;
    }

    /// <summary>
    /// Frees the context handle and zeroes the slot. Do not call it twice on the same slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void FreeInvokeContextHandle(gcroot<NodejsFuncInvokeContext>* i)
    {
        var a = *(int*)i;
        var handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(a);
        handle.Free();
        *(int*)i = 0;
    }

    /// <summary>
    /// Starts a context slot with an empty normal handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static gcroot<NodejsFuncInvokeContext>* AllocInvokeContextHandle(gcroot<NodejsFuncInvokeContext>* i)
    {
        var p = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)i = (int)p.ToPointer();
        return i;
    }

    /// <summary>
    /// Same flag rule as DeleteCallback: bit 0 of A_0 decides whether the block is freed with size
    /// argument 4. The pointer comes back either way.
    /// </summary>
    internal static void* DeleteWrapper(Nan.bb* i, uint A_0)
    {
        if ((A_0 & 1) != 0)
        {
            delete(i, 4u);
        }

        return i;
    }

    /// <summary>
    /// Frees the handle's memory itself with size argument 128, so nothing may touch the handle
    /// once this callback has run.
    /// </summary>
    internal static void close_uv_edge_async_cb(uv_handle_s* handle)
    {
        delete(handle, 128);
    }

    /// <summary>
    /// Takes ownership of data. The Action is copied into a local, then its handle and the block
    /// are released, and only after that is the Action invoked. Because cleanup comes first, an
    /// exception from the Action does not leave the slot or block behind.
    /// </summary>
    internal static void RunClrAction(void* data)
    {
        var action = GetAction((gcroot<System.Action>*)data);

        if (data != null)
        {
            FreeActionHandle((gcroot<System.Action>*)data);
            delete(data, 4u);
        }

        action.Invoke();
    }

    /// <summary>
    /// Same read pattern as GetClrFunc, cast to System.Action.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static System.Action GetAction(gcroot<System.Action>* i)
    {
        var @ref = *(int*)i;
        var handle = new System.IntPtr(@ref);
        var gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (System.Action)gcHandle.Target;
    }

    /// <summary>
    /// Always throws. The exception carries both the error that stopped the load and the one raised
    /// while cleaning up after it.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
    {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Always throws a load exception with the given message.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException)
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to the module uninitializer. InitializeUninitializer hooks DomainUnload
    /// this way.
    /// </summary>
    internal static void RegisterModuleUninitializer(System.EventHandler handler)
    {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Copies Data1, Data2, Data3 and the eight bytes of Data4 in order, so the System.Guid matches
    /// the native one field for field.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static System.Guid ToGuid(_GUID* guid)
    {
        return new System.Guid(guid->Data1, guid->Data2, guid->Data3, guid->Data4[0], guid->Data4[1], guid->Data4[2], guid->Data4[3], guid->Data4[4], guid->Data4[5], guid->Data4[6], guid->Data4[7]);
    }


    /// <summary>
    /// Returns false when __scrt_native_dllmain_reason is 0 or 1, and true for every larger value.
    /// The comparison is unsigned, so 1 gives false and 2 gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        int num;
        if (__scrt_native_dllmain_reason <= 1u)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return num != 0;
    }


    /// <summary>
    /// Returns 0 without reading cookie. Its only action is a GC.KeepAlive call.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static int DoNothingCallback(void* cookie)
    {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }


    /// <summary>
    /// True when per-process globals exist but are not initialized, or when native globals exist,
    /// are not initialized, and native startup is still uninitialized. Because &amp;&amp; binds
    /// tighter than ||, the startup-state test applies only to the native case. Uninitialized
    /// per-process globals give true whatever the startup state is.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static bool NeedsNativeInitialization()
    {
        int num;
        if (HasPerProcessGlobals() && !perProcessGlobalsInitialized || HasNativeGlobals() && !nativeGlobalsInitialized && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return num != 0;
    }


    /// <summary>
    /// Returns defaultDomainEntered unchanged.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static bool GetStartupFlag()
    {
        return defaultDomainEntered;
    }

    /// <summary>
    /// With initialized back at 0, DomainUnload stops at its first test and cleans nothing up.
    /// </summary>
    internal static void ResetInitialized()
    {
        initialized = 0;
    }

    /// <summary>
    /// Lets the next DomainUnload win the Interlocked.Exchange and run its cleanup again.
    /// </summary>
    internal static void ResetUninitialized()
    {
        uninitialized = 0;
    }

    /// <summary>
    /// Once this is false, DomainUnloadCleanup skips _cexit.
    /// </summary>
    internal static void ResetInitializedNativeFromCctor()
    {
        initializedNativeFromCctor = false;
    }

    /// <summary>
    /// Returns the per-app-domain stage to NotStarted.
    /// </summary>
    internal static void ResetInitializedPerAppDomain()
    {
        initializedPerAppDomain = b.Progress.NotStarted;
    }

    internal static void ResetInitializedPerProcess()
    {
        initializedPerProcess = b.Progress.NotStarted;
    }

    internal static void ResetInitializedVtables()
    {
        initializedVtables = b.Progress.NotStarted;
    }

    internal static void ResetInitializedNative()
    {
        initializedNative = b.Progress.NotStarted;
    }


    /// <summary>
    /// The message is stored before the call that can fail, so if it throws, the slot already names
    /// this stage for GetErrorMessage.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static void InitializeDefaultAppDomain(b.LanguageSupport* i)
    {
        SetErrorMessage((gcroot<string>*)i, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        CallDoNothingInDefaultDomain();
    }


    /// <summary>
    /// Sets this stage's failure message first, then registers DomainUnload to run when the module
    /// is uninitialized.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void InitializeUninitializer(b.LanguageSupport* i)
    {
        SetErrorMessage((gcroot<string>*)i, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new System.EventHandler(DomainUnload));
    }


    [System.Security.SecurityCritical]
    internal static void CallAppExitCallback()
    {
        _app_exit_callback();
    }


    /// <summary>
    /// Runs the exit callbacks and clears the per-process flag. Native CRT state is torn down with
    /// _cexit only if it was started from the class constructor. The startup state then returns to
    /// uninitialized, so NeedsNativeInitialization can report true again. nativeGlobalsInitialized
    /// is cleared in every case, and the method returns 0.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static int DomainUnloadCleanup(void* cookie)
    {
        _exit_callback();
        perProcessGlobalsInitialized = false;
        if (initializedNativeFromCctor)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            initializedNativeFromCctor = false;
        }
        nativeGlobalsInitialized = false;
        return 0;
    }


    /// <summary>
    /// Runs its body at most once per initialization: initialized must be nonzero, and only the
    /// caller that swaps uninitialized from 0 to 1 goes on. isLast comes from the decrement made
    /// before the exit callback. For example, a count of 1 drops to 0, marks this as the last
    /// domain, and CleanupLastDomain runs after the callback.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Security.SecurityCritical]
    internal static void DomainUnload(object A_0, System.EventArgs A_1)
    {
        if (initialized != 0 && System.Threading.Interlocked.Exchange(ref uninitialized, 1) == 0)
        {
            var isLast = System.Threading.Interlocked.Decrement(ref appDomainRefCount) == 0;
            CallAppExitCallback();
            if (isLast)
            {
                CleanupLastDomain();
            }
        }
    }


    /// <summary>
    /// Gives back the reference Initialize took when a load fails, using the same decrement,
    /// exit-callback and last-domain order as DomainUnload. Any exception during this is rethrown
    /// as a nested load exception, with innerException as the original failure. The second catch
    /// handles throws that are not System.Exception and passes null.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void Cleanup(b.LanguageSupport* i, System.Exception innerException)
    {
        try
        {
            var isLast = System.Threading.Interlocked.Decrement(ref appDomainRefCount) == 0;
            CallAppExitCallback();
            if (isLast)
            {
                CleanupLastDomain();
            }
        }
        catch (System.Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Treats i as a gcroot&lt;string&gt; slot, so the message handle sits at the start of the
    /// LanguageSupport storage. Initialize, SetErrorMessage and GetErrorMessage all rely on that
    /// same cast.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* i)
    {
        AllocMessageHandle((gcroot<string>*)i);
        return i;
    }


    /// <summary>
    /// Frees the message handle made by ConstructLanguageSupport and zeroes it.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void DestroyLanguageSupport(b.LanguageSupport* i)
    {
        FreeMessageHandle((gcroot<string>*)i);
    }


    /// <summary>
    /// Load entry point. It sets a general failure message, takes one reference on
    /// appDomainRefCount, then runs the load stages. On failure, the reference is returned through
    /// Cleanup only if it was taken. A ModuleLoadException is then thrown with whatever message was
    /// stored last.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    internal static void Initialize(b.LanguageSupport* i)
    {
        // Records whether the reference was taken, so a failure before the increment does not
        // lower a count that was never raised.
        var flag = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetErrorMessage((gcroot<string>*)i, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // An empty try with the work in its finally is the constrained-region pattern. A
                // thread abort does not interrupt a finally block, so the increment and flag =
                // true happen together or not at all.
                System.Threading.Interlocked.Increment(ref appDomainRefCount);
                flag = true;
            }
            RunLoadStages(i);
        }
        catch (System.Exception exception)
        {
            // Cleanup may itself throw a nested load exception, in which case the
            // ThrowModuleLoadException below is never reached.
            if (flag)
            {
                Cleanup(i, exception);
            }
            ThrowModuleLoadException(GetErrorMessage((gcroot<string>*)i), exception);
        }
        catch
        {
            if (flag)
            {
                Cleanup(i, null);
            }
            ThrowModuleLoadException(GetErrorMessage((gcroot<string>*)i), null);
        }
    }

    /// <summary>
    /// Reads the current failure message from the slot's handle target.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static string GetErrorMessage(gcroot<string>* i)
    {
        var @ref = *(int*)i;
        var handle = new System.IntPtr(@ref);
        var gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (string)gcHandle.Target;
    }


    /// <summary>
    /// Overwrites the message in place. Each load stage calls it before its own work, so the last
    /// call decides the reported text.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static gcroot<string>* SetErrorMessage(gcroot<string>* i, string t)
    {
        var @ref = *(int*)i;
        var handle = new System.IntPtr(@ref);
        var gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = t;

        return i;
    }


    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void FreeMessageHandle(gcroot<string>* i)
    {
        var a = *(int*)i;
        var handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(a);
        handle.Free();
        *(int*)i = 0;
    }


    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static gcroot<string>* AllocMessageHandle(gcroot<string>* i)
    {
        var p = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)i = (int)p.ToPointer();
        return i;
    }


    /// <summary>
    /// Turns the stored raw value back into a GCHandle and returns it boxed, or returns null when
    /// no lock handle is stored. Callers must test for null before unboxing.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static System.ValueType GetLockHandle()
    {
        if (lockHandle != null)
        {
            var handle = new System.IntPtr(lockHandle);
            return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(handle);
        }
        return null;
    }


    /// <summary>
    /// Clears lockHandle, then hands value to AllocLockHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void SetLockObject(object value)
    {
        lockHandle = null;
        AllocLockHandle(value);
    }


    /// <summary>
    /// True when GetLockObject returns an object. Every lock helper below branches on this.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static bool IsLockCreated()
    {
        int num;
        if (GetLockObject() == null)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return num != 0;
    }


    /// <summary>
    /// The first reference, or the first after the lock was freed, creates a new lock object and
    /// restarts the count, so it reads 1 afterwards. For example, two calls on a fresh module leave
    /// lockRefCount at 2.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void AddLockRef()
    {
        if (!IsLockCreated())
        {
            SetLockObject(new object());
            lockRefCount = 0;
        }
        lockRefCount = lockRefCount + 1;
    }


    /// <summary>
    /// Drops one reference. The call that takes the count from 1 to 0 frees the lock handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void RemoveLockRef()
    {
        lockRefCount = lockRefCount - 1;
        if (lockRefCount == 0)
        {
            FreeLockHandle();
        }
    }


    /// <summary>
    /// Monitor.Enter on the shared lock object. It must be matched by ExitLock on the same thread,
    /// because Monitor.Exit throws when the caller does not hold the lock.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void EnterLock()
    {
        System.Threading.Monitor.Enter(GetLockObject());
    }


    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ExitLock()
    {
        System.Threading.Monitor.Exit(GetLockObject());
    }


    /// <summary>
    /// Enters only when the lock object exists and reports whether it did. When this is false,
    /// _atexit_helper registers nothing and returns -1.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static bool TryEnterLock()
    {
        var result = false;
        if (IsLockCreated())
        {
            EnterLock();
            result = true;
        }
        return result;
    }


    /// <summary>
    /// Exits only when the lock object exists, mirroring TryEnterLock.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static bool TryExitLock()
    {
        var result = false;
        if (IsLockCreated())
        {
            ExitLock();
            result = true;
        }
        return result;
    }


    /// <summary>
    /// Adds a reference, then reports whether the lock object exists. _initatexit_m and
    /// _initatexit_app_domain test this result before allocating their lists.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(
        System.Runtime.InteropServices.UnmanagedType.U1
    )]
    internal static bool InitializeLock()
    {
        AddLockRef();
        return IsLockCreated();
    }


    /// <summary>
    /// Drops the reference that InitializeLock added.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseLock()
    {
        RemoveLockRef();
    }


    /// <summary>
    /// Appends func under the module lock to an exit list whose begin, end and capacity live behind
    /// the three pointer arguments. It returns 0 on success. It returns -1 when func is null, when
    /// the lock object does not exist, or when memory runs out even for the small fallback growth.
    /// The list pointers are kept encoded: they are decoded, used, and encoded again after the
    /// append.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static int _atexit_helper(delegate* <void> func, uint* __pexit_list_size, void*** __ponexitend_e, void*** __ponexitbegin_e)
    {
        // A null function is refused before the lock is touched.
        if (func == null)
        {
            return -1;
        }
        // TryExitLock in the finally matches this enter on every exit path, including the return
        // of 0.
        if (TryEnterLock())
        {
            try
            {
                try
                {
                    // Both ends are decoded before any arithmetic, because the encoded values are
                    // not usable addresses.
                    void** begin = (void**)DecodePointer(*(void**)__ponexitbegin_e);
                    void** current = (void**)DecodePointer(*(void**)__ponexitend_e);
                    // num is the used length in bytes, and dividing it by the size of one function
                    // pointer gives the entry count.
                    var num = (int)((nint)current - (nint)begin);
                    // The list is full when the stored count reaches the capacity. With capacity
                    // 32 and 32 stored entries, the test is 31 < 32, true, so the list grows. With
                    // 31 entries it is 31 < 31, false, and the new entry fits in place.
                    var flag2 = *__pexit_list_size - 1u < (uint)(num / sizeof(delegate* <void>));
                    if (flag2)
                    {
                        try
                        {
                            // Growth adds the current byte size, capped at 512 entries. With 8-byte
                            // entries, for capacity 32, 256 bytes become 512 and the capacity
                            // becomes 64. For capacity 600, 4800 bytes become 8896 and the capacity
                            // becomes 1112. The 512-entry cap below equals the byte cap, so the
                            // byte size and the capacity stay in step.
                            var num2 = *__pexit_list_size * (uint)sizeof(delegate* <void>);
                            uint num3;
                            if (num2 < 512u * (uint)sizeof(delegate* <void>))
                            {
                                num3 = num2;
                            }
                            else
                            {
                                num3 = 512u * (uint)sizeof(delegate* <void>);
                            }
                            var num4 = num3;
                            var value = new System.IntPtr((int)(num2 + num4));
                            var intPtr = new System.IntPtr(begin);
                            var intPtr2 = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(intPtr, value);
                            var value2 = intPtr2;
                            // ReAllocHGlobal may move the block, so the end is rebuilt from the
                            // new base plus the byte offset saved in num, and begin takes the new
                            // base.
                            current = (void**)((nint)value2.ToPointer() + num);
                            begin = (void**)value2.ToPointer();
                            var num5 = *__pexit_list_size;
                            uint num6;
                            if (512u < num5)
                            {
                                num6 = 512u;
                            }
                            else
                            {
                                num6 = num5;
                            }
                            *__pexit_list_size = num5 + num6;
                        }
                        catch (
                            System.OutOfMemoryException
                        )
                        {
                            // Fallback when the larger request fails: ask for room for only two
                            // more entries. With 8-byte entries and capacity 32, this requests 272
                            // bytes and the capacity becomes 34. If this also fails, the outer
                            // catch ends with -1 after the lock is released.
                            var value3 = new System.IntPtr((int)*__pexit_list_size * sizeof(delegate* <void>) + 2 * sizeof(delegate* <void>));
                            var intPtr3 = new System.IntPtr(begin);
                            var intPtr4 = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(intPtr3, value3);
                            var value4 = intPtr4;
                            // The end keeps its offset from the old begin, moved onto the new
                            // block.
                            current = (void**)((nint)value4.ToPointer() - (nint)begin + (nint)current);
                            begin = (void**)value4.ToPointer();
                            *(int*)__pexit_list_size = *(int*)__pexit_list_size + 2;
                        }
                    }
                    *current = func;
                    // The entry was written at the old end, which now moves forward by one
                    // function-pointer size. Both ends are then encoded back, begin too, since
                    // growth may have changed it.
                    current = (void**)((nint)current + sizeof(delegate* <void>));
                    *(void**)__ponexitbegin_e = EncodePointer(begin);
                    *(void**)__ponexitend_e = EncodePointer(current);
                    // This return still passes through the finally, so the lock is released on
                    // success as well.
                    return 0;
                }
                catch (
                    System.OutOfMemoryException
                )
                {
                }
            }
            finally
            {
                TryExitLock();
            }
        }
        // Reached when the lock was not available, or when an OutOfMemoryException escaped the
        // growth path.
        return -1;
    }


    /// <summary>
    /// Creates the list with room for 32 entries, one function pointer each. Begin and end start
    /// equal, which means the list is empty. A lock reference is always taken. The result is 1 only
    /// when the lock object exists, and otherwise 0 with nothing allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static int _initatexit_m()
    {
        var result = 0;
        if (InitializeLock())
        {
            var intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(32 * sizeof(delegate* <void>));
            // Only encoded values are stored. The end is copied from the encoded begin, and both
            // must go through DecodePointer before use, as _atexit_helper does.
            __onexitbegin_m = (void**)EncodePointer(intPtr.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }


    /// <summary>
    /// Uses the same 32-entry layout for the app-domain list, but returns 1 whether or
    /// not the lock was ready. When the lock was not ready, the list fields keep their previous
    /// values.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static int _initatexit_app_domain()
    {
        if (InitializeLock())
        {
            var intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(32 * sizeof(delegate* <void>));
            // Same layout as the module list. The block comes from AllocHGlobal, which is what
            // lets _atexit_helper grow it later with ReAllocHGlobal.
            __onexitbegin_app_domain = (void**)EncodePointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }


    /// <summary>
    /// Returns the handle of whichever module defines b.ThisModule.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }


    /// <summary>
    /// The pointer value is read as an int metadata token and resolved within that module, and the
    /// method's native entry point is returned as a function pointer. A token from another module's
    /// metadata would not name the intended method here.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static delegate* <void*> ResolveMethodPointer(delegate* <void*> methodToken)
    {
        var moduleHandle = GetThisModuleHandle();
        var runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        var functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate* <void*>)functionPointer.ToPointer();
    }
}
