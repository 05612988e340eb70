/*
 * Supplies a fixed list of fifteen child handlers, built by the nested ItemFactory and obtained
 * through a static PerThreadCache whose value factory is ItemFactory.CreateItems. The class does
 * no processing of its own: Process always throws, and work is left to the children. Subclasses
 * can call IsQttItem to test whether the current scope's canvas is a RecordingCanvas.
 */
using System;

#nullable disable

[Serializable]
internal class ItemProvider2 : ArgumentHandler
{
    private static PerThreadCache<ArgumentHandler[]> childCache = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(ItemFactory.Instance.CreateItems));

    public override ArgumentHandler[] GetChildren()
    {
        // The array comes from the cache; CreateItems is reached only through the cache's factory
        // delegate, never called directly here.
        ArgumentHandler[] items = childCache.GetValue();
        return items;
    }

    public override bool Process(ExecutionContext context)
    {
        // Every call throws, with the concrete runtime type appended to the message, so a subclass
        // that must process has to override this.
        throw new Exception("xhm.gddh(1580233120)" + GetType()?.ToString());
    }

    protected bool IsQttItem(ExecutionContext context)
    {
        return context.GetCurrentScope().GetCanvas() is RecordingCanvas;
    }

    [Serializable]
    private sealed class ItemFactory
    {
        /// <summary>
        /// Single instance whose CreateItems method is bound as the cache's value factory delegate.
        /// </summary>
        public static readonly ItemProvider2.ItemFactory Instance = new ItemProvider2.ItemFactory();

        internal ArgumentHandler[] CreateItems()
        {
            // Each call builds new handler objects, one of each of the fifteen kinds, in this
            // fixed order.
            return new ArgumentHandler[]
            {
                new ResetCommand(),
                new FlushOperation(),
                new RemoveItemCommand(),
                new ClipFillCommand(),
                new FillPathCommand(),
                new RegionVisibilityFilter(),
                new TransformRecord(),
                new FormatItem(),
                new MatrixCommand(),
                new OperatorRewriter(),
                new ClipStateAction(),
                new ValueSurrogate(),
                new ValueReader3(),
                new ShadingSetter(),
                new FlagSerializer()
            };
        }
    }
}
