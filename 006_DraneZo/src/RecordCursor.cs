/*
 * Steps through an ElementList3 one item at a time and exposes its state through integer-id
 * dispatch on MemberAccessor. Position and items are read and written by id. Two ids either call
 * IsSupported and GetValue or return PropertyAccessor objects bound to them. IsSupported reports
 * whether items remain, and GetValue returns the current item and advances. CastTo either returns
 * the cursor itself or copies its named members into a cursor of another element type.
 */
using System.Linq;
internal sealed partial class RecordCursor<T> : MemberAccessor, ICastable, ICollectionLike, IPropertyAccessor
{
    public RecordCursor(ElementList3<T> source)
    {
        // Sets position to 0 and stores the source list, so a new cursor starts at the first item.
        RecordCursor<object>.InitializeFields<T>(this, source);
    }
    protected static void InitializeFields<TItem>(RecordCursor<TItem> cursor, ElementList3<TItem> source)
    {
        cursor.position = 0;
        cursor.items = source;
    }
    public static object Adapt<TTarget>(ICastable value)
    {
        // A null input yields null rather than throwing.
        if (value == null)
        {
            return null;
        }
        return value.CastTo<TTarget>();
    }
    public object CastTo<TTarget>()
    {
        // When cpzi accepts the two element types, the same instance is returned, not a copy.
        if (ValueConverter2.cpzi(typeof(T), typeof(TTarget)))
        {
            return this;
        }
        RecordCursor<TTarget> copy = new RecordCursor<TTarget>((BaseArgs)null);
        ElementList3<string> names = ReflectionHelper.ctti(this);
        int nameIndex = 0;
        // For each name from ctti, the result of ctte on this cursor and that name is handed to
        // cttf with the copy and the same name.
        while (nameIndex < names.eviz)
        {
            string name = names[nameIndex++];
            ReflectionHelper.cttf(copy, name, ReflectionHelper.ctte(this, name));
        }
        return copy;
    }
    public bool IsSupported()
    {
        // True while position is below eviz of items; with position 3 and eviz 3 the cursor is
        // finished.
        return position < items.eviz;
    }
    public object GetValue()
    {
        // The index is captured before advancing, so the first call on a fresh cursor pairs the
        // item with index 0 and leaves position at 1.
        T item = items[position];
        int index = position;
        position = index + 1;
        return new DataBuffer(new int[] { 834174833 }, new object[] { item }, new int[] { 5343647 }, new double[] { index });
    }
    public override double SetNumberField(string name, int id, double value, bool flag)
    {
        int fieldId = id;
        if (fieldId == 1273207865)
        {
            // The cast truncates toward zero, so 2.7 sets position to 2.
            this.position = (int)value;
            return value;
        }
        else
        {
            return base.SetNumberField(name, id, value, flag);
        }
    }
    public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
    {
        int fieldId = id;
        if (fieldId == 630156697)
        {
            // Replaces the list without resetting position, so a position past the new list's end
            // makes IsSupported false.
            items = (ElementList3<T>)(ElementList3<object>.Unwrap<T>((IAttributeMap2)(value)));
            return value;
        }
        else if (fieldId == 1273207865)
        {
            position = ValueConverter2.cpzl(value);
            return value;
        }
        else
        {
            return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
        }
    }
    public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3)
    {
        int fieldId = id;
        if (fieldId == 407283053)
        {
            // The id InvokeMethod maps to IsSupported; here it yields an accessor bound to this
            // cursor instead of calling it.
            return new PropertyAccessor(this, StringTable5.Lookup(-843739819), 407283053);
        }
        else if (fieldId == 630156697)
        {
            return items;
        }
        else if (fieldId == 1224901875)
        {
            // The id InvokeMethod maps to GetValue, returned as an accessor rather than invoked.
            return new PropertyAccessor(this, StringTable5.Lookup(-844716092), 1224901875);
        }
        else if (fieldId == 1273207865)
        {
            return position;
        }
        else
        {
            return base.GetField(name, id, flag1, flag2, flag3);
        }
    }
    public override double GetNumberField(string name, int id, bool flag1, bool flag2)
    {
        int fieldId = id;
        if (fieldId == 1273207865)
        {
            return position;
        }
        return base.GetNumberField(name, id, flag1, flag2);
    }
    public override object InvokeMethod(string name, int id, object[] arguments)
    {
        int methodId = id;
        if (methodId == 407283053)
        {
            return IsSupported();
        }
        else if (methodId == 1224901875)
        {
            return GetValue();
        }
        return base.InvokeMethod(name, id, arguments);
    }
    public override void ListProperties(ElementList3<string> names)
    {
        // Two names are added before the base class appends its own.
        names.Add(StringTable5.Lookup(-844778006));
        names.Add(StringTable5.Lookup(-844991597));
        base.ListProperties(names);
    }
    public int position;
    public ElementList3<T> items;
}
