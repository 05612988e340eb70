/*
 * Supplies a fixed set of 27 argument handlers as the children of a handler that cannot process a
 * context itself. GetChildren reads the array from a static cache whose value factory is
 * DefaultComponents.CreateDefaults, and Process always throws.
 */
using System;

[Serializable]
internal class ComponentRegistry6 : ArgumentHandler
{
    /// <summary>
    /// The cache is static, so every instance shares it. The factory delegate is bound to the
    /// single DefaultComponents instance.
    /// </summary>
    private static PerThreadCache<ArgumentHandler[]> cache = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(DefaultComponents.Instance.CreateDefaults));
    public override ArgumentHandler[] GetChildren()
    {
        ArgumentHandler[] d = cache.GetValue();
        return d;
    }

    /// <summary>
    /// Throws on every call. The message is the decoded text followed by the runtime type name,
    /// which is always appended because GetType never returns null.
    /// </summary>
    public override bool Process(ExecutionContext a)
    {
        string message = StringDecoder2.GetString(1580233120);
        throw new Exception(message + (this.GetType() != null ? this.GetType().ToString() : null));
    }

    [Serializable]
    private sealed class DefaultComponents
    {
        public static readonly DefaultComponents Instance = new DefaultComponents();

        /// <summary>
        /// Each call builds a new array of new handler instances in this fixed order, so two calls
        /// never return the same handler objects.
        /// </summary>
        internal ArgumentHandler[] CreateDefaults()
        {
            ArgumentHandler[] a = new ArgumentHandler[]
            {
                new StreamCommand(),
                new StreamFilter3(),
                new SafeLoadAction(),
                new CommandHandler4(),
                new SafeWriteHandler(),
                new ReadBytesOperation(),
                new StreamWriteOperator(),
                new StreamReaderCommand(),
                new CommandHandler5(),
                new TextCodec(),
                new TypedSerializer(),
                new ConsoleFlushCommand(),
                new SafeInvokeAction(),
                new FlushHandler(),
                new FontNameBinding(),
                new FileSaveAction(),
                new VoidMarkerSerializer(),
                new TempFileCleanupAction(),
                new FileMoveStep(),
                new FileGlobExpander(),
                new DocumentWriteHandler(),
                new JgdSurrogate(),
                new ContainerCommand(),
                new TypeFilterRule(),
                new SupportedTypeProvider(),
                new ExecuteAction(),
                new ResetStep2()
            };
            return a;
        }
    }
}
