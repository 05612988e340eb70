/// <summary>
/// Owns a DynamicArray of items and exposes it through integer-keyed member dispatch. SetMember and
/// GetFlags route one id to the items field. GetFlags returns TargetMethodBinding objects for two
/// method ids, and Invoke runs the matching handler. Each handler passes a shared comparer
/// instance, created on first use, to items.ForEach. Any other id falls through to the base node.
/// </summary>
internal class PdfDictionaryHolder : IntervalNode
{
    public DynamicArray<object> items;

    public PdfDictionaryHolder() : base((Handle3)0)
    {
        // Node setup runs before the array is created, so a new holder always starts with an empty
        // items array.
        InitializeCollection(this);
    }

    protected static void InitializeCollection(PdfDictionaryHolder a)
    {
        IntervalNode.InitializeNode(a);
        a.items = new DynamicArray<object>();
    }

    public static void AttachSingleton(DynamicArray<object> a)
    {
        PositionComparer2 comparer;
        // The comparer is created on first use and stored in the static Instance, and later calls
        // reuse that object.
        if (PositionComparer2.Instance == null)
        {
            comparer = new PositionComparer2();
            PositionComparer2.Instance = comparer;
        }
        else
        {
            comparer = PositionComparer2.Instance;
        }
        a.ForEach(comparer);
    }

    public virtual void AttachDefaultHandler()
    {
        OrderComparer2 comparer;
        if (OrderComparer2.Instance == null)
        {
            comparer = new OrderComparer2();
            OrderComparer2.Instance = comparer;
        }
        else
        {
            comparer = OrderComparer2.Instance;
        }
        items.ForEach(comparer);
    }

    public virtual void AttachHandler()
    {
        AttachSingleton(items);
    }

    public override object SetMember(string a, int b, object c, bool d)
    {
        if (b == 480335491)
        {
            // The incoming value is resolved into a DynamicArray that replaces items, but the
            // original c is what gets returned.
            items = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)c);
            return c;
        }
        return base.SetMember(a, b, c, d);
    }

    public override object GetFlags(string a, int b, bool c, bool d, bool e)
    {
        if (b == 480335491)
        {
            return items;
        }
        if (b == 508000089)
        {
            // Each binding carries the same id that Invoke later matches, so calling it through
            // the binding reaches the handler below.
            return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579448548), 508000089);
        }
        if (b == 1525654211)
        {
            return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579448514), 1525654211);
        }
        return base.GetFlags(a, b, c, d, e);
    }

    public override object Invoke(string a, int b, object[] c)
    {
        if (b == 508000089)
        {
            AttachDefaultHandler();
            return null;
        }
        if (b != 1525654211)
        {
            return base.Invoke(a, b, c);
        }
        AttachHandler();
        return null;
    }

    public override void SetHandler(DynamicArray<string> a)
    {
        a.Add(StringDecoder2.DecodeString(1579448191));
        base.SetHandler(a);
    }
}
