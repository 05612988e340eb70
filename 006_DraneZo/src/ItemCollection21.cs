using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal class ItemCollection21 : ArgumentHandler
{
    private bool initialized = false;
    public ItemCollection21() : base (){}

    public ItemCollection21(SerializationInfo info, StreamingContext context) : base()
    {}

    /// <summary>
    /// Each thread builds its own child handler array the first time it asks, so the handlers are
    /// never shared across threads.
    /// </summary>
    static PerThreadCache<ArgumentHandler[]> children = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(ItemFactory.Instance.CreateItems));

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581234090);
    }

    public override ArgumentHandler[] GetChildren()
    {
        ArgumentHandler[] items = children.GetValue();
        return items;
    }

    /// <summary>
    /// This handler only groups its children. Running it directly always throws.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        throw new Exception(StringDecoder2.GetString(1580233120) + this.GetType());
    }

    /// <summary>
    /// The resize comes first so that the fill covers the new area.
    /// </summary>
    protected internal void SetSize(ExecutionContext context, Size size)
    {
        context.GetCurrentScope().ResizeTo(size);
        context.GetCurrentScope().FillBackground();
    }

    [Serializable]
    private sealed class ItemFactory
    {
        public static readonly ItemFactory Instance = new ItemFactory();

        internal ArgumentHandler[] CreateItems()
        {
            ArgumentHandler[] items = new ArgumentHandler[] { new PageSizeOperation(), new A4PageSetup(), new PageSizeRule(), new PageSetup(), new PageSizeOperator(), new PageSettings(), new PageSettings2() };
            return items;
        }
    }
}
