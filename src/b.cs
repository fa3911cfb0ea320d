namespace b
{
    internal enum Progress
    {
        NotStarted,
        Started,
        Finished
    }

    /// <summary>
    /// A type of this module, so that method tokens are resolved against this module's metadata.
    /// </summary>
    internal class ThisModule
    {
    }

    /// <summary>
    /// The first 4 bytes hold the GCHandle slot of the current error message (a gcroot<string>).
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(
        System.Runtime.InteropServices.LayoutKind.Sequential,
        Size = 4
    )]
    internal struct LanguageSupport
    {
    }

    internal class ModuleLoadException : System.Exception
    {
        internal ModuleLoadException(string message)
            : base(message)
        {
        }

        internal ModuleLoadException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Thrown when the cleanup after a failed load fails too: the inner exception is the cause of
    /// the failed load, the nested exception the failure of its cleanup.
    /// </summary>
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        internal ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        internal System.Exception NestedException { get; }
    }

    /// <summary>
    /// Runs the registered handlers, newest first, when the domain unloads or the process exits.
    /// Each handler runs once.
    /// </summary>
    internal sealed class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private readonly System.Collections.Generic.Stack<System.EventHandler> handlers = new System.Collections.Generic.Stack<System.EventHandler>();

        private ModuleUninitializer()
        {
            System.AppDomain.CurrentDomain.DomainUnload += Uninitialize;
            System.AppDomain.CurrentDomain.ProcessExit += Uninitialize;
        }

        internal void AddHandler(System.EventHandler handler)
        {
            handlers.Push(handler);
        }

        private void Uninitialize(object sender, System.EventArgs e)
        {
            while (handlers.Count != 0)
            {
                handlers.Pop()(sender, e);
            }
        }
    }
}
