/*
 * Implements a growable list backed by the array Items, where Length counts the slots in use and
 * Items.Length is the capacity. Adding and inserting grow the array when it is full, while
 * ExtractRange, SetRange and a shrinking RemoveAt shift later items down and reset freed slots to
 * default. Negative start indexes count back from Length. Shared settings live on the
 * ElementList3<object> instantiation, so every element type sees one ToStringDepth and
 * InitialCapacity. The field-access overrides expose Length and Items by fixed hash values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

#region Array
/// <summary>
/// Internal helper class for arrays
/// </summary>
internal sealed partial class ElementList3<T> : MemberAccessor, IAttributeMap2, ICollectionLike, IPropertyAccessor {
    #region Static
    /// <summary>
    /// Converts an attribute map to an object
    /// </summary>
    /// <param name="map">The map</param>
    /// <returns>The object</returns>
    public static object Unwrap<TValue>(IAttributeMap2 map) {
        // A null map yields null; otherwise the map's own GetValue<TValue> result is returned as
        // an object.
        if (map == null) return null;

        return map.GetValue<TValue>();
    }

    /// <summary>
    /// Creates an array from an original array.
    /// It doesn't copy any element.
    /// </summary>
    /// <param name="array">An array of the array element types.</param>
    /// <returns>An array from an original array.</returns>
    public static ElementList3<X> FromArray<X>(X[] array) {
        // The list wraps the given array, so changes made through either one are seen by both, and
        // Length equals the array's full length.
        return new ElementList3<X>(array);
    }

    /// <summary>
    /// Creates an array knowing its size.
    /// </summary>
    /// <param name="length">Length of the array.</param>
    /// <returns>An array knowing its size.</returns>
    public static ElementList3<Y> Allocate<Y>(int length)
    {
        // Length equals length at once, so every slot counts as an item holding default(Y).
        return new ElementList3<Y>(new Y[length]);
    }
    #endregion

    #region Methods
    /// <summary>
    /// Set by the first static constructor run, so the defaults below are assigned only once; it is
    /// read and written only on ElementList3&lt;object&gt;.
    /// </summary>
    private static bool staticInitialized = false;//type static constructor flag
    public static int ToStringDepth;
    public static int InitialCapacity;

    /// <summary>
    /// Gets the length of the array.
    /// </summary>
    public int Length;

    /// <summary>
    /// Gets the items of the array.
    /// </summary>
    public T[] Items;

    /// <summary>
    /// Runs once per closed type, but every run reads and writes the ElementList3&lt;object&gt;
    /// fields. The first run sets the shared defaults, and later runs return early.
    /// </summary>
    static ElementList3()
    {
        if (ElementList3<object>.staticInitialized) return;
        ElementList3<object>.staticInitialized = true;

        ElementList3<object>.ToStringDepth = 0;
        ElementList3<object>.InitialCapacity = 4;
    }

    public ElementList3(T[] items)
    {
        ElementList3<object>.Initialize<T>(this, items);
    }

    public ElementList3()
    {
        ElementList3<object>.Initialize<T>(this);
    }

    /// <summary>
    /// Length is taken from the array as passed, so all of its slots count as items.
    /// </summary>
    private static void Initialize<TItem>(ElementList3<TItem> list, TItem[] items)
    {
        list.Length = items.Length;
        list.Items = items;
    }

    private static void Initialize<TItem>(ElementList3<TItem> list)
    {
        list.Length = 0;
        list.Items = new TItem[0];
    }
    #endregion

    /// <summary>
    /// Adds an array to this array.
    /// </summary>
    /// <param name="array">An array</param>
    /// <returns>A new array with items.</returns>
    public ElementList3<T> Concat(ElementList3<T> array)
    {
        // Copies only the first Length items of each list, so spare capacity is dropped, and
        // neither input is changed. For example, lengths 2 and 3 give a new list of 5.
        int newLength = this.Length + array.Length;

        T[] newArray = new T[newLength];

        Array.Copy(this.Items, 0, newArray, 0, this.Length);
        Array.Copy(array.Items, 0, newArray, this.Length, array.Length);
		
        return new ElementList3<T>(newArray);
    }

    #region Array methods
    /// <summary>
    /// Writes into spare capacity when the values fit; otherwise it allocates an array of exactly
    /// the new length, with no extra room. Example: Length 3, capacity 4 and two values give 5 &gt;
    /// 4, so a 5-slot array is built.
    /// </summary>
    public void AddRange(T[] values) {
        T[] items = this.Items;
        int p = this.Length + values.Length;
        if (items.Length >= p) {
            Array.Copy(values, 0, items, this.Length, values.Length);

        } else {
            T[] newList = new T[p];

            Array.Copy(items, 0, newList, 0, this.Length);
            Array.Copy(values, 0, newList, this.Length, values.Length);
            this.Items = newList;
        }

        this.Length = p;
    }

    /// <summary>
    /// Capacity becomes 4 for an empty list and twice Length otherwise, so 4 full slots become 8.
    /// The return value is the new count, not the index of the added item.
    /// </summary>
    public int Add(T item)
    {
        if (this.Length >= this.Items.Length) {
            int capacity = (this.Length == 0) ? 4 : (this.Length << 1);
            T[] newArray = new T[capacity];
            this.Items.CopyTo(newArray, 0);
            this.Items = newArray;
        }

        this.Items[this.Length] = item;
        return this.Length = this.Length + 1;
    }

    /// <summary>
    /// Copies the items from start up to, but not including, end. When end.ctdq is false, the range
    /// runs to Length; a negative end.ctdp counts back from Length, and any end past Length is cut
    /// to Length. Example: Length 5, start -2 and no end give start 3 and end 5, so items 3 and 4
    /// are copied. If end falls before start, the result is an empty list.
    /// </summary>
    public ElementList3<T> GetRange(int start, Tolerance<int> end)
    {
        if (start < 0) {
            start = this.Length + start;
            if (start < 0) start = 0;
        }

        if (!end.ctdq) {
            end = new Tolerance<int>(Length, true);
        } else if (end.ctdp < 0) {
            end = new Tolerance<int>(this.Length + end.ctdp, true);
        }

        if (end.ctdp > this.Length) {
            end = new Tolerance<int>(this.Length, true);
        }

        int numItems = end.ctdp - start;
        if (numItems < 0) return new ElementList3<T>();

        T[] newArray = new T[numItems];
        Array.Copy(this.Items, start, newArray, 0, numItems);

        return new ElementList3<T>(newArray);
    }

    public void ForEach(ComparerBase action)
    {
        if (this.Length == 0) {
            return;
        }

        // Passes the inclusive bounds 0 and Length - 1. An empty list returns first because its
        // upper bound would be -1.
        evjo(0, this.Length - 1, action);
    }

    /// <summary>
    /// Removes count items beginning at start and returns them as a new list; later items move down
    /// and the freed end slots are reset to default. Example: Length 6, start 1 and count 2 return
    /// items 1 and 2, move items 3 to 5 into slots 1 to 3, set Length to 4 and clear slots 4 and 5.
    /// </summary>
    public ElementList3<T> ExtractRange(int start, int count)
    {
        if (count < 0) return new ElementList3<T>();

        if (start < 0) {
            start = this.Length + start;
            if (start < 0) start = 0;
        }

        // A start past the end removes nothing, and a count reaching past the end is cut to the
        // items that remain.
        if (start > this.Length) {
            start = 0;
            count = 0;
        } else if (start + count > this.Length) {
            count = this.Length - start;
            if (count < 0) count = 0;
        }

        T[] arr1 = this.Items;
        T[] newArr = new T[count];
        Array.Copy(arr1, start, newArr, 0, count);
        ElementList3<T> outArray = new ElementList3<T>(newArr);

        for (int i = start + count; i < this.Length; i++) {
            arr1[i - count] = arr1[i];
        }

        this.Length -= count;

        while (--count >= 0) {
            arr1[this.Length + count] = default(T);
        }

        return outArray;
    }

    /// <summary>
    /// Follows the same removal steps as ExtractRange, but drops the removed items instead of
    /// returning them; a negative count removes nothing.
    /// </summary>
    public void SetRange(int start, int count) {
        int deleteCount = count;
        if (deleteCount < 0) return;

        int i = start;
        if (i < 0) {
            i = this.Length + i;
            if (i < 0) i = 0;
        }

        if (i > this.Length) {
            i = 0;
            deleteCount = 0;
        } else if (i + deleteCount > this.Length) {
            deleteCount = this.Length - i;
            if (deleteCount < 0) deleteCount = 0;
        }

        T[] arr1 = this.Items;

        for (int j = i + deleteCount; j < this.Length; j++) {
            arr1[j - deleteCount] = arr1[j];
        }

        this.Length -= deleteCount;

        while (--deleteCount >= 0) {
            arr1[this.Length + deleteCount] = default(T);
        }
    }

    /// <summary>
    /// Once nesting reaches five levels, returns a fixed table string instead of formatting again,
    /// which stops a list that contains itself from recursing without end. The depth counter is
    /// shared by all element types and is lowered on both the normal and the failing path. A
    /// failure is stored in ExceptionCapture.LastException and rethrown in wrapped form.
    /// </summary>
    public string GetKey()
    {
        if (ElementList3<object>.ToStringDepth >= 5) return StringTable5.Lookup(-844336599);

        ElementList3<object>.ToStringDepth++;
        try {
            string s = GetValueText();
            ElementList3<object>.ToStringDepth--;
            return s;
        } catch (Exception ex) {
            ExceptionCapture.LastException = ex;
            object error = ExceptionWrapper.FromObject(ex).GetExceptionObject();
            ElementList3<object>.ToStringDepth--;
            throw (Exception)ExceptionWrapper.Wrap(error);
        }
    }

    /// <summary>
    /// Insert an element at the beginning of the list.
    /// </summary>
    /// <param name="x">Value to insert.</param>
    public void AddFirst(T x)
    {
        // When full, grows to twice Length plus one (1 for an empty array) and copies the old
        // items one slot to the right. Otherwise Array.Copy shifts them in place, which it handles
        // for overlapping ranges.
        T[] items = this.Items;
        int length = this.Length;
        if (length >= items.Length) {
            int capacity = (length << 1) + 1;
            T[] newArray = new T[capacity];
            Array.Copy(items, 0, newArray, 1, length);
            this.Items = newArray;
        } else {
            Array.Copy(items, 0, items, 1, length);
        }

        this.Items[0] = x;
        this.Length++;
    }

    /// <summary>
    /// A negative index counts back from Length and stops at 0. An index at or past the end goes to
    /// Add, and index 0 goes to AddFirst. Otherwise, a full list is rebuilt at twice Length plus
    /// one with a gap at index, and a list with room shifts its tail one slot right. Example:
    /// Length 3 with index -1 inserts at index 2, before the last item.
    /// </summary>
    public void Insert(int index, T item)
    {
        int i = this.Length;
        if (index < 0) {
            index = i + index;
            if (index < 0) index = 0;
        }

        if (index >= i) {
            Add(item);
            return;
        }

        if (index == 0) {
            AddFirst(item);
            return;
        }

        if (i >= this.Items.Length) {
            int capacity = (this.Length << 1) + 1;
            T[] newArray = new T[capacity];

            Array.Copy(this.Items, 0, newArray, 0, index);
            newArray[index] = item;
            Array.Copy(this.Items, index, newArray, index + 1, i - index);

            this.Items = newArray;
            this.Length++;
            return;
        }

        T[] array = this.Items;
        Array.Copy(array, index, array, index + 1, i - index);
        Array.Copy(array, 0, array, 0, index);
        array[index] = item;
        this.Length++;
    }

    /// <summary>
    /// Clones the array to a new object
    /// </summary>
    public ElementList3<T> Clone()
    {
        // Makes a shallow copy trimmed to Length, so the clone's capacity equals its count.
        int length = this.Length;
        T[] items = this.Items;
        T[] destinationArray = new T[length];

        Array.Copy(items, 0, destinationArray, 0, length);
        return new ElementList3<T>(destinationArray);
    }

    /// <summary>
    /// Creates a cursor over this array
    /// </summary>
    public ListCursor<T> AsSegment()
    {
        return new ListCursor<T>(this);
    }

    /// <summary>
    /// Creates a record cursor over this array
    /// </summary>
    public RecordCursor<T> AsEnumerable()
    {
        return new RecordCursor<T>(this);
    }

    /// <summary>
    /// The argument is the new length. Growing extends Length and resizes Items only when the array
    /// is too short. Shrinking goes through SetRange, which clears the dropped slots.
    /// </summary>
    public void RemoveAt(int length) {
        if (this.Length < length) {
            if (this.Items.Length < length) Array.Resize<T>(ref this.Items, length);

            this.Length = length;
        } else if (this.Length > length) {
            SetRange(length, this.Length - length);
        }
    }

    /// <summary>
    /// An index exactly at capacity grows the array to twice the index plus one, so capacity 4 with
    /// index 4 gives 9; any index farther out gives exactly index + 1 slots. Writing past Length
    /// raises Length to index + 1, so any skipped slots count as items.
    /// </summary>
    public T SetItem(int index, T item)
    {
        uint i = (uint)index;
        T[] items = this.Items;

        if (i >= (uint)items.Length)
        {
            uint newLength = i + 1u;
            if (i == (uint)items.Length) newLength = (i << 1) + 1u;

            T[] arr = new T[newLength];
            items.CopyTo(arr, 0);

            this.Items = items = arr;
        }

        if (i >= (uint)this.Length) this.Length = (int)i + 1;

        return items[i] = item;
    }

    /// <summary>
    /// Sets an element at an index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="item">The item.</param>
    /// <returns>Value.</returns>
    public T Replace(int index, T item)
    {
        // Unlike SetItem, writes straight into Items without growing it or changing Length. An
        // index past the array throws, and an index between Length and capacity stays outside the
        // list.
        this.Items[index] = item;
        return item;
    }
    #endregion

    #region Field access
    /// <summary>
    /// Hash 520590566 is the Length field, and the double is truncated to int; any other hash goes
    /// to the base class.
    /// </summary>
    public override double SetNumberField(string name, int hash, double value, bool alloSetter) {
        if (hash != 520590566) {
            return base.SetNumberField(name, hash, value, alloSetter);
        }

        this.Length = (int)value;
        return value;
    }

    /// <summary>
    /// Uses the same Length hash, plus 4745537 for Items. Assigning Items leaves Length unchanged.
    /// </summary>
    public override object __nccbf0bf152ed9c36c4ffae95(string name, int hash, object value, bool alloSetter) {
        switch (hash)
        {
            case 520590566:
                this.Length = ValueConverter2.cpzl(value);
                return value;
            case 4745537:
                this.Items = (T[])value;
                return value;
        }

        return base.__nccbf0bf152ed9c36c4ffae95(name, hash, value, alloSetter);
    }

    /// <summary>
    /// Each listed hash returns a PropertyAccessor bound to this list, with a name from
    /// StringTable5 and the same hash. The Items and Length hashes return the field values
    /// directly, and any other hash falls through to the base class.
    /// </summary>
    public override object GetField(string name, int hash, bool c, bool d, bool e)
    {
        switch (hash)
        {
            case 1621420777:
                return new PropertyAccessor(this, StringTable5.Lookup(-843914172), 1621420777);
            case 1620824029:
                return new PropertyAccessor(this, StringTable5.Lookup(-843916361), 1620824029);
            case 1916009602:
                return new PropertyAccessor(this, StringTable5.Lookup(-843912177), 1916009602);
            case 1915412854:
                return new PropertyAccessor(this, StringTable5.Lookup(-843912109), 1915412854);
            case 1257164128:
                return new PropertyAccessor(this, StringTable5.Lookup(-843918899), 1257164128);
            case 2025055113:
                return new PropertyAccessor(this, StringTable5.Lookup(-844386532), 2025055113);
            case 1352786672:
                return new PropertyAccessor(this, StringTable5.Lookup(-843916108), 1352786672);
            case 1282943179:
                return new PropertyAccessor(this, StringTable5.Lookup(-843918822), 1282943179);
            case 1280845662:
                return new PropertyAccessor(this, StringTable5.Lookup(-845007701), 1280845662);
            case 2127021138:
                return new PropertyAccessor(this, StringTable5.Lookup(-845016196), 2127021138);
            case 2082663554:
                return new PropertyAccessor(this, StringTable5.Lookup(-844386555), 2082663554);
            case 1247875546:
                return new PropertyAccessor(this, StringTable5.Lookup(-844424416), 1247875546);
            case 1181037546:
                return new PropertyAccessor(this, StringTable5.Lookup(-844424952), 1181037546);
            case 1623148745:
                return new PropertyAccessor(this, StringTable5.Lookup(-844386514), 1623148745);
            case 1532710347:
                return new PropertyAccessor(this, StringTable5.Lookup(-843916924), 1532710347);
            case 1204816148:
                return new PropertyAccessor(this, StringTable5.Lookup(-845033092), 1204816148);
            case 142301684:
                return new PropertyAccessor(this, StringTable5.Lookup(-845014250), 142301684);
            case 328878574:
                return new PropertyAccessor(this, StringTable5.Lookup(-843811669), 328878574);
            case 1103412149:
                return new PropertyAccessor(this, StringTable5.Lookup(-844991044), 1103412149);
            case 87367608:
                return new PropertyAccessor(this, StringTable5.Lookup(-844736820), 87367608);
            case 746281503:
                return new PropertyAccessor(this, StringTable5.Lookup(-845011223), 746281503);
            case 5442204:
                return new PropertyAccessor(this, StringTable5.Lookup(-844671644), 5442204);
            case 76061764:
                return new PropertyAccessor(this, StringTable5.Lookup(-845011311), 76061764);
            case 501039929:
                return new PropertyAccessor(this, StringTable5.Lookup(-843661073), 501039929);
            case 946786476:
                return new PropertyAccessor(this, StringTable5.Lookup(-844386471), 946786476);
            case 1067353468:
                return new PropertyAccessor(this, StringTable5.Lookup(-844386551), 1067353468);
            case 452737314:
                return new PropertyAccessor(this, StringTable5.Lookup(-844986838), 452737314);
            case 5594513:
                return new PropertyAccessor(this, StringTable5.Lookup(-844779475), 5594513);
            case 359333139:
                return new PropertyAccessor(this, StringTable5.Lookup(-844386512), 359333139);
            case 4745537:
                return this.Items;
            case 520590566:
                return this.Length;
        }

        return base.GetField(name, hash, c, d, e);
    }

    public override double GetNumberField(string name, int hash, bool getter, bool alloGetter)
    {
        if (hash == 520590566) {
            return this.Length;
        }
        return base.GetNumberField(name, hash, getter, alloGetter);
    }

    /// <summary>
    /// Adds this class's two names before the base class adds its own.
    /// </summary>
    public override void ListProperties(ElementList3<string> list)
    {
        list.Add(StringTable5.Lookup(-843928950));
        list.Add(StringTable5.Lookup(-844736312));
        base.ListProperties(list);
    }
    #endregion

    #region Properties

    /// <summary>
    /// The setter goes through SetItem, so assigning past the end grows the list instead of
    /// throwing.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("hlza")]
    public T this[int index] {
        get {
            return evjz(index);
        }
        set {
            SetItem(index, value);
        }
    }

    /// <summary>
    /// The value is cast to T, so an object of another type throws InvalidCastException.
    /// </summary>
    object IAttributeMap2.this[int index] {
        get {
            return evjz(index);
        }
        set {
            SetItem(index, (T)value);
        }
    }

    #endregion

    #region Overridden methods
    /// <summary>
    /// Goes through GetKey, so nested lists share the depth limit.
    /// </summary>
    public override string ToString() {
        return GetKey();
    }
    #endregion
}
#endregion
