/*
 * Holds a list of document items as a window (Offset, Length) over a backing array that slices and
 * clones can share. Constructors and setters record this list in the `_parents` map of each nested
 * list, or in the `_parentsArr` map of each hidden item's section; `IsAncestorOf` follows these
 * links upward. `Apply` pushes either the whole list or, when disabled, its items one per call,
 * using `counter` as a cursor. `CloneAsUnresolvedReferences` deep-copies nested lists, defers
 * references back to lists already entered, and patches them once every clone exists.
 * Serialization stores Items, Offset, Length, Signed and the disabled state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

/// <summary>
/// Items are read through Offset-relative accessors, except `GetItem(DocumentItem)`, `MergeNodes`,
/// `FindNext` and `ClearItems`, which use absolute positions in the backing array.
/// </summary>
[Serializable()]
internal class ValueList3 : AttributeBase, ILayoutBuilder2, ISerializable, IFlagHolder2
{
    /// <summary>
    /// Array of objects
    /// </summary>
    protected internal DocumentItem[] Items;

    /// <summary>
    /// Zero index of Array object
    /// </summary>
    protected internal int Offset;

    /// <summary>
    /// Size of Array object
    /// </summary>
    protected internal int Length;

    /// <summary>
    /// Flag for Update Action
    /// </summary>
    protected bool Marked;

    /// <summary>
    /// Parent link
    /// </summary>
    protected IFlagHolder2 ParentLink;

    /// <summary>
    /// Returned by `IsDirty`; when true, a containing list's `CopyItems` and
    /// `CloneAsUnresolvedReferences` keep this list by reference instead of copying it.
    /// </summary>
    protected bool Signed;

    /// <summary>
    /// Created on first use by `GetArrayComparer` and shared by all instances for `_parents` keys
    /// and the visited sets of the ancestor walks.
    /// </summary>
    private static ComparerCache<ValueList3> arrayComparer;

    private static ComparerCache<ConfigSection> sectionComparer;

    /// <summary>
    /// -1 means no stepwise push is in progress; otherwise it is the window-relative index of the
    /// next item `Apply` pushes.
    /// </summary>
    private int counter = -1;

    /// <summary>
    /// Keys are the lists that hold this list as an item; the value written in this file is always
    /// '0', and only the keys are read.
    /// </summary>
    private Dictionary<ValueList3, char> _parents = new Dictionary<ValueList3, char>((IEqualityComparer<ValueList3>)GetArrayComparer());

    /// <summary>
    /// This file only reads these bindings, through `HasBinding`, the section overload of
    /// `IsAncestorOf` and the lookup in `MergeNodes`.
    /// </summary>
    internal Dictionary<ConfigSection, DocumentItem> Bindings = new Dictionary<ConfigSection, DocumentItem>((IEqualityComparer<ConfigSection>)GetSectionComparer());

    /// <summary>
    /// constructor
    /// </summary>
    protected internal ValueList3(bool flagByValue) : base(StringTable5.Lookup(-845022914), true)
    {
        // Items stays null and Offset and Length stay 0 here; `ClearItems` guards against the null
        // array.
        Signed = flagByValue;
    }

    /// <summary>
    /// constructor
    /// </summary>
    protected internal ValueList3(string type, DocumentItem[] indexs, int pos, int cnt, bool flagByValue) : base(type, true)
    {
        // The array is shared, not copied, so `Slice` and `Clone` produce views whose writes reach
        // every other view.
        Items = indexs;
        Offset = pos;
        Length = cnt;
        _type = 2;
        Signed = flagByValue;

        // Registration walks the whole backing array, not only the pos..pos+cnt window, so a slice
        // becomes a registered parent of items outside its own range.
        foreach (var obj in indexs)
        {
            if (obj == null)
            {
                continue;
            }

            // For a nested `ValueList3`, `GetParent` returns the list itself, so the containing
            // list is added to that list's `_parents`.
            if (obj.HasChildren)
            {
                var objList = obj.GetParent();
                // `Dictionary.Add` throws on a duplicate key, so the check keeps an item that
                // occurs twice in the array from failing construction.
                if (!objList._parents.ContainsKey(this))
                {
                    objList._parents.Add(this, '0');
                }
            }
            else if (obj.IsHidden())
            {
                // Hidden items are tracked through their section instead, in the section's own
                // parent map.
                var objSection = obj.GetDetails();
                if (!objSection._parentsArr.ContainsKey(this))
                {
                    objSection._parentsArr.Add(this, '0');
                }
            }
        }
    }

    /// <summary>
    /// constructor
    /// </summary>
    protected internal ValueList3(string type, DocumentItem[] indexs, int pos, int cnt, bool flagByValue, bool changed) : base(type, true)
    {
        Items = indexs;
        Offset = pos;
        Length = cnt;
        _type = 2;
        Signed = flagByValue;
        // Same as the previous constructor, but also carries over the Marked flag; `Clone` relies
        // on this overload.
        Marked = changed;

        foreach (var obj in indexs)
        {
            if (obj == null)
            {
                continue;
            }

            if (obj.HasChildren)
            {
                var objList = obj.GetParent();
                if (!objList._parents.ContainsKey(this))
                {
                    objList._parents.Add(this, '0');
                }
            }
            else if (obj.IsHidden())
            {
                var objSection = obj.GetDetails();
                if (!objSection._parentsArr.ContainsKey(this))
                {
                    objSection._parentsArr.Add(this, '0');
                }
            }
        }
    }

    /// <summary>
    /// constructor
    /// </summary>
    protected internal ValueList3(int count, bool flagByValue) : base(StringTable5.Lookup(-845022914), true)
    {
        // Every slot gets an `EmptyValue2` placeholder, so no element is null, and no parent links
        // are registered.
        Items = new DocumentItem[count];
        for (int i = 0; i < Items.Length; i++)
        {
            Items[i] = new EmptyValue2();
        }
        Offset = 0;
        Length = count;
        _type = 2;
        Signed = flagByValue;
    }

    /// <summary>
    /// constructor
    /// </summary>
    public ValueList3(DocumentItem[] list, bool flagByValue) : base(StringTable5.Lookup(-845022914), true)
    {
        // The window covers the whole array: Offset 0 and Length equal to the array length.
        Items = list;
        Offset = 0;
        Length = list.Length;
        _type = 2;
        Signed = flagByValue;

        foreach (var obj in list)
        {
            if (obj == null)
            {
                continue;
            }

            if (obj.HasChildren)
            {
                var objList = obj.GetParent();
                if (!objList._parents.ContainsKey(this))
                {
                    objList._parents.Add(this, '0');
                }
            }
            else if (obj.IsHidden())
            {
                var objSection = obj.GetDetails();
                if (!objSection._parentsArr.ContainsKey(this))
                {
                    objSection._parentsArr.Add(this, '0');
                }
            }
        }
    }

    /// <summary>
    /// constructor
    /// </summary>
    public ValueList3(DocumentItem[] list, bool flagByValue, bool changed) : base(StringTable5.Lookup(-845022914), true)
    {
        Items = list;
        Offset = 0;
        Length = list.Length;
        _type = 2;
        Signed = flagByValue;
        // Used by `Copy` to keep the Marked flag on the copied list.
        Marked = changed;

        foreach (var obj in list)
        {
            if (obj == null)
            {
                continue;
            }

            if (obj.HasChildren)
            {
                var objList = obj.GetParent();
                if (!objList._parents.ContainsKey(this))
                {
                    objList._parents.Add(this, '0');
                }
            }
            else if (obj.IsHidden())
            {
                var objSection = obj.GetDetails();
                if (!objSection._parentsArr.ContainsKey(this))
                {
                    objSection._parentsArr.Add(this, '0');
                }
            }
        }
    }

    /// <summary>
    /// constructor
    /// </summary>
    public ValueList3(int[] array, bool flagByValue) : this(array.Length, flagByValue)
    {
        // The count constructor first fills placeholders, which are then overwritten directly,
        // bypassing `Set`. For example, {3, 5} gives [IntegerValue(3), IntegerValue(5)] with
        // Offset 0 and Length 2.
        for (int i=0; i<array.Length; i++) 
        { 
            Items[i]=new IntegerValue(array[i]); 
        }
    }

    /// <summary>
    /// constructor
    /// </summary>
    public ValueList3(float[] array, bool flagByValue) : this(array.Length, flagByValue)
    {
        for (int i=0; i<array.Length; i++) 
        { 
            // Each float is widened to double, so the list stores `DoubleValue` items.
            Items[i]=new DoubleValue((double)array[i]); 
        }
    }

    /// <summary>
    /// constructor
    /// </summary>
    public ValueList3(double[] array, bool flagByValue) : this(array.Length, flagByValue)
    {
        for (int i=0; i<array.Length; i++) 
        { 
            Items[i]=new DoubleValue(array[i]); 
        }
    }

    /// <summary>
    /// Each string is wrapped in a `NamedKey` created with its flag set to true, whatever this
    /// list's `Enabled` state is.
    /// </summary>
    public ValueList3(string[] array, bool flagByValue): this(array.Length, flagByValue)
    {
        for (int i=0; i<array.Length; i++) 
        { 
            Items[i]=new NamedKey(array[i], true);
        }
    }

    /// <summary>
    /// constructor for Serialize/Deserialize
    /// </summary>
    public ValueList3(SerializationInfo info, StreamingContext context): base(StringTable5.Lookup(-845022914), true)
    {
        // Reads the same keys that `GetObjectData` writes. `_type`, Marked, Parent and counter are
        // not assigned here, and no parent links are registered.
        Items = (DocumentItem[])info.GetValue(StringTable5.Lookup(-844778006),typeof(DocumentItem[]));
        Offset = (int)info.GetValue(StringTable5.Lookup(-844727532),typeof(int));
        Length = (int)info.GetValue(StringTable5.Lookup(-844736312),typeof(int));
        Signed = (bool)info.GetValue(StringTable5.Lookup(-845023748),typeof(bool));

        // The last stored flag restores the disabled state.
        if ((bool)info.GetValue(StringTable5.Lookup(-845022772),typeof(bool)))
        {
            Disable();
        }
    }

    /// <summary>
    /// Pushes the array or, step by step, its items onto the stack
    /// </summary>
    public override bool Apply(EvalStack visitor)
    {
        // An enabled list is pushed as one value and the call reports completion.
        if (IsEnabled())
        {
            visitor.Push((DocumentItem)this);
            return true;
        }
        else
        {
            // The first call on a disabled list pushes a disabled clone with counter 0 into the
            // visitor's cleared read-only array area and returns false. The clone shares Items, so
            // stepping through it reads the same elements.
            if (counter == -1)
            {
                var cloneList = (ValueList3)Clone();
                cloneList.Disable();
                cloneList.counter = 0;
                visitor.ReadOnlyArrayMode().Clear();
                ((ObjectList)visitor.ReadOnlyArrayMode()).Push(cloneList);
                return false;
            }
            else
            {
                // Each later call pushes one item and returns false; the call after the last item
                // resets counter and returns true. For Size 2 the results are false (setup),
                // false, false, true.
                if (counter < Size())
                {
                    DocumentItem obj = GetItem(counter);
                    // A nested disabled list goes onto the main stack so it is expanded in turn;
                    // any other item, null included, goes into the read-only array area.
                    if (obj != null && obj.HasChildren && obj.GetParent().IsDisabled())
                    {
                        visitor.Push(obj);
                    }
                    else
                    {
                        ((ObjectList)visitor.ReadOnlyArrayMode()).Push(obj);
                    }

                    counter++;
                    return false;
                }
                else
                {
                    counter = -1;
                    return true;
                }
            }
        }
    }

    public override string GetName
    {
        get
        {
            return StringTable5.Lookup(-845022757);
        }
    }

    /// <summary>
    /// getter for <br>Items[key]</br> element, where key is an integer value.
    /// </summary>
    /// <param name="key">key</param>
    public virtual DocumentItem GetItem(DocumentItem key)
    {
        // The integer key indexes the backing array directly, ignoring Offset: on a slice with
        // Offset 2, key 0 reads Items[0]. Any non-integer key yields null.
        IntegerValue index = key as IntegerValue;
        if (index == null)
        {
            return null;
        }
        return Items[index.AsInt32()];
    }

    /// <summary>
    /// getter for <br>Items[Offset+index]</br> element.
    /// </summary>
    /// <param name="index">index</param>
    public virtual DocumentItem GetItem(int index)
    {
        // Window-relative: with Offset 2, index 1 reads Items[3]. Only the array bounds are
        // checked, not Length.
        return Items[Offset + index];
    }

    /// <summary>
    /// getter for <br>Items[Offset+index]</br> element as int.
    /// </summary>
    /// <param name="index">index</param>
    public virtual int GetInt(int index)
    {
        // Throws `InvalidCastException` when the item is not an `ActionTypeBase`; the same holds
        // for the double and float getters.
        return ((ActionTypeBase)(object)Items[Offset + index]).AsInt32();
    }

    /// <summary>
    /// getter for <br>Items[Offset+index]</br> element as double.
    /// </summary>
    /// <param name="index">index</param>
    public virtual double GetDouble(int index)
    {
        return ((ActionTypeBase)(object)Items[Offset + index]).AsDouble();
    }

    /// <summary>
    /// getter for <br>Items[Offset+index]</br> element as float.
    /// </summary>
    /// <param name="index">index</param>
    public virtual float GetFloat(int index)
    {
        return ((ActionTypeBase)(object)Items[Offset + index]).AsSingle();
    }

    /// <summary>
    /// getter for <br>(NamedKey)Items[Offset+index]</br> element
    /// </summary>
    /// <param name="index">index</param>
    public virtual NamedKey GetString(int index)
    {
        // The cast throws unless the item at that position is a `NamedKey`.
        return (NamedKey)(object)Items[Offset + index];
    }

    /// <summary>
    /// getter for <br>(ConfigSection)Items[Offset+index]</br> element
    /// </summary>
    /// <param name="index">index</param>
    public virtual ConfigSection GetTarget(int index)
    {
        return (ConfigSection)(object)Items[Offset + index];
    }

    /// <summary>
    /// Registers this list as a parent of the new element before storing it at the window-relative
    /// position; the element it replaces is not unregistered.
    /// </summary>
    public virtual void Set(int index, DocumentItem element)
    {
        if (element != null)
        {
            if (element.HasChildren)
            {
                var objList = element.GetParent();
                if (!objList._parents.ContainsKey(this))
                {
                    objList._parents.Add(this, '0');
                }
            }
            else if (element.IsHidden())
            {
                var objSection = element.GetDetails();
                if (!objSection._parentsArr.ContainsKey(this))
                {
                    objSection._parentsArr.Add(this, '0');
                }
            }
        }
        Items[Offset + index] = element;
    }

    /// <summary>
    /// Stores at an absolute index given by an `IntegerValue` key; any other key leaves the list
    /// unchanged. `CloneAsUnresolvedReferences` uses this to patch deferred slots.
    /// </summary>
    public virtual void MergeNodes(DocumentItem key, DocumentItem element)
    {
        if (key is IntegerValue)
        {
            bool isInsert = false;
            if (element != null)
            {
                if (element.HasChildren)
                {
                    var objList = element.GetParent();

                    if (!objList._parents.ContainsKey(this))
                    {
                        objList._parents.Add(this, '0');
                    }
                }
                else if (element.IsHidden())
                {
                    var objSection = element.GetDetails();
                    if (!objSection._parentsArr.ContainsKey(this))
                    {
                        objSection._parentsArr.Add(this, '0');
                    }

                    if (HasBinding(objSection))
                    {
                        isInsert = true;
                    }
                    else
                    {
                        // When the element's section is not bound here, the first binding whose
                        // section has that section as a referrer is dropped from that section's
                        // Entries, and the loop stops after one removal.
                        foreach (var item in Bindings)
                        {
                            if (item.Key.HasReferrer(objSection))
                            {
                                item.Key.Entries.ForgetKey(item.Value);
                                break;
                            }
                        }

                        if (IsAncestorOf(objSection))
                        {
                            isInsert = true;
                        }
                    }
                }
            }
            Items[((IntegerValue)key).AsInt32()] = element;
            if (isInsert)
            {
                ((IntegerValue)key).AsInt32();
            }
        }
    }

    public virtual void Set(int index, string val)
    {
        // The new `NamedKey` takes this list's `Enabled` flag.
        Set(index, (DocumentItem)new NamedKey(val, Enabled));
    }

    public virtual void Set(int index, double val)
    {
        Set(index, (DocumentItem)new DoubleValue(val));
    }

    public virtual void Set(int index, int val)
    {
        Set(index, (DocumentItem)new IntegerValue(val));
    }

    /// <summary>
    /// Writes window positions 0..n-1 through `Set(int, double)`; the array length is not checked
    /// against Length.
    /// </summary>
    public virtual void Set(double[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            Set(i, array[i]);
        }
    }

    public virtual void Set(float[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            Set(i, (double)array[i]);
        }
    }

    /// <summary>
    /// Clears the entire backing array, including slots outside the window and slots seen by every
    /// view that shares it.
    /// </summary>
    public virtual void ClearItems()
    {
        if (Items != null)
        {
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i] = null;
            }
        }
    }

    /// <summary>
    /// Searches in a circle over absolute indices: from fromIndex+1 to the end, then from 0 through
    /// fromIndex. With 4 items and fromIndex 2, the order is 3, 0, 1, 2. Only Items[0] is
    /// type-checked before the casts.
    /// </summary>
    public int FindNext(NamedKey val, int fromIndex)
    {
        if (!((object)Items[0] is NamedKey))
        {
            return -1;
        }

        for (int i = fromIndex + 1; i < Items.Length; i++)
        {
            if (((NamedKey)(object)Items[i]).Equals(val))
            {
                return i;
            }
        }

        for (int i = 0; i < fromIndex + 1; i++)
        {
            if (((NamedKey)(object)Items[i]).Equals(val))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// setter for <br>Items[Offset+index]=element</br> element
    /// </summary>
    /// <param name="index">index</param>
    /// <param name="element">element</param>
    public virtual void SetCell(int index, ActionBase2 element)
    {
        // Unlike `Set`, this registers no parent link for the stored element.
        Items[Offset + index] = element;
    }

    /// <summary>
    /// getter for <br>Length</br>
    /// </summary>
    public virtual int Size()
    {
        return Length;
    }

    /// <summary>
    /// Return clone of Array fragment
    /// </summary>
    /// <param name="fromIndex">start index</param>
    /// <param name="count">items count</param>
    public virtual ValueList3 Slice(int fromIndex, int count)
    {
        // Checks the requested range against the current window. With Length 5, Slice(2, 3) passes
        // (5 ≤ 5) and Slice(3, 3) throws (6 > 5).
        if (fromIndex < 0 || (fromIndex + count) > Length)
            throw new ArgumentException(StringTable5.Lookup(-845022731) + fromIndex.ToString() + StringTable5.Lookup(-844758424) + count.ToString() + StringTable5.Lookup(-845027290) + Length.ToString() + StringTable5.Lookup(-844757322));
        // The result shares Items with an absolute start of Offset + fromIndex; Offset 1 with
        // fromIndex 2 gives Offset 3.
        return new ValueList3(Label, Items, Offset + fromIndex, count, Signed);
    }

    /// <summary>
    /// GetHashCode
    /// </summary>
    public override int GetHashCode()
    {
        // Based on the backing array's identity, so slices and clones that share Items get the
        // same hash; `CloneAsUnresolvedReferences` keys its maps by this value.
        return Items.GetHashCode();
    }

    /// <summary>
    /// Equals
    /// </summary>
    public override bool Equals(object obj)
    {
        // Compares the two windows element by element with each item's `Equals`; the offsets may
        // differ, but the lengths must match.
        if (obj is ValueList3)
        {
            DocumentItem[] objList = ((ValueList3)obj).Items;
            if (Length != ((ValueList3)obj).Length)
            {
                return false;
            }
            for (int i = 0; i < Length; i++)
            {
                if (!Items[Offset + i].Equals(objList[((ValueList3)obj).Offset + i]))
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clone method
    /// </summary>
    public override object Clone()
    {
        // Shallow: shares Items and copies Offset, Length, Signed, Marked and the disabled state.
        // The new instance starts with counter -1.
        var result = new ValueList3(Label, Items, Offset, Length, Signed, Marked);
        if (IsDisabled())
        {
            result.Disable();
        }
        return result;
    }

    /// <summary>
    /// Clone method
    /// </summary>
    public override DocumentItem Copy()
    {
        // Copies only the windowed item references into a fresh array with Offset 0, so later
        // writes to this list no longer show in the copy.
        var result = new ValueList3(ToItemArray(), Signed, Marked);
        if (IsDisabled())
        {
            result.Disable();
        }
        return result;
    }

    /// <summary>
    /// return value flag Signed
    /// </summary>
    public bool IsDirty()
    {
        return Signed;
    }

    public virtual AttributeBase CreateLayout(bool changed)
    {
        // Starts a deep clone with empty tracking maps and fix-up enabled, so shared and cyclic
        // nested lists are resolved.
        return CloneAsUnresolvedReferences(new OrderedMap<int, Dictionary<int, List<DocumentItem>>>(), new Dictionary<int, DocumentItem>(), true, true);
    }

    protected DocumentItem[] CopyItems(bool changed)
    {
        // Result slots are window-relative; null items stay null.
        DocumentItem[] resultAarr = new DocumentItem[Length];
        for (int i = 0; i < Length; ++i)
        {
            DocumentItem item = GetItem(i);
            if (item != null)
            {
                if (item is ILayoutBuilder2) 
                {
                    ILayoutBuilder2 innerArray = (ILayoutBuilder2)item;

                    // A nested builder marked by `IsDirty` is kept by reference; any other builder
                    // is rebuilt through `CreateLayout`. Unlike `CloneAsUnresolvedReferences`,
                    // this keeps no record of repeated or cyclic references.
                    if (innerArray.IsDirty())
                    {
                        resultAarr[i] = item;
                    }
                    else
                    {
                        resultAarr[i] = innerArray.CreateLayout(changed);
                    }
                    
                    continue;
                }

                // Items that are not builders are copied individually.
                resultAarr[i] = item.Copy();
                continue;
            }
        }

        return resultAarr;
    }

    /// <summary>
    /// GetObjectData - for Serialize
    /// </summary>
    /// <param name="info">SerializationInfo</param>
    /// <param name="context">context</param>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The key order and types must match the deserialization constructor; the disabled state
        // is stored as a flag rather than as a field.
        info.AddValue(StringTable5.Lookup(-844778006),Items,typeof(DocumentItem[]));
        info.AddValue(StringTable5.Lookup(-844727532),Offset,typeof(int));
        info.AddValue(StringTable5.Lookup(-844736312),Length,typeof(int));
        info.AddValue(StringTable5.Lookup(-845023748),Signed,typeof(bool));
        info.AddValue(StringTable5.Lookup(-845022772),IsDisabled(),typeof(bool));
    }

    /// <summary>
    /// getter for int[] from array
    /// </summary>
    public virtual int[] GetInts()
    {
        int[] list = new int[Length];
        for (int i=0; i<Length; i++) 
        { 
            // Window-relative; every item must be an `ActionTypeBase`, or the cast throws. The
            // float and double versions below follow the same rule.
            list[i]=((ActionTypeBase)(object)GetItem(i)).AsInt32(); 
        }
        return list;
    }

    /// <summary>
    /// getter for float[] from array
    /// </summary>
    public virtual float[] ToFloatArray()
    {
        float[] list = new float[Length];
        for (int i = 0; i < Length; i++)
        {
            list[i] = ((ActionTypeBase)(object)GetItem(i)).AsSingle();
        }
        return list;
    }

    /// <summary>
    /// getter for double[] from array
    /// </summary>
    public virtual double[] ToDoubleArray()
    {
        double[] list = new double[Length];
        for (int i = 0; i < Length; i++)
        {
            list[i] = ((ActionTypeBase)(object)GetItem(i)).AsDouble();
        }
        return list;
    }

    /// <summary>
    /// getter for String[] from array
    /// </summary>
    public virtual string[] ToStringArray()
    {
        string[] list = new string[Length];
        for (int i=0; i<Length; i++) 
        {
            // Each item must be a `NamedKey`; its `Name()` supplies the string.
            list[i] = GetString(i).Name(); 
        }
        return list;
    }

    /// <summary>
    /// getter for bool[] from array
    /// </summary>
    public virtual bool[] ToBoolArray()
    {
        bool[] list = new bool[Length];
        for (int i=0; i<Length; i++) 
        { 
            // Each item must be a `BoolValue`.
            list[i]=((BoolValue)(object)GetItem(i)).GetValue(); 
        }
        return list;
    }

    /// <summary>
    /// getter for DocumentItem[] from array
    /// </summary>
    public virtual DocumentItem[] ToItemArray()
    {
        // Copies references only, so the nested items themselves are shared with this list.
        DocumentItem[] list = new DocumentItem[Length];
        for (int i = 0; i < Length; i++)
        {
            list[i] = GetItem(i);
        }
        return list;
    }

    public override string GetKind()
    {
        return ToString();
    }

    /// <summary>
    /// ToString() method
    /// </summary>
    public override string ToString()
    {
        // Shows the label, a marker when disabled, the absolute start and end of the window, and
        // the cursor. Offset 2 with Length 3 prints 2 and 5.
        string result = StringTable5.Lookup(-844955915) + (IsDisabled() ? StringTable5.Lookup(-844755688) : string.Empty) + Label + StringTable5.Lookup(-845040785) + Offset.ToString() + StringTable5.Lookup(-844754872) + (Offset + Length).ToString() + StringTable5.Lookup(-844758424) + counter.ToString() + StringTable5.Lookup(-845027279);
        return result;
    }

    public override string Describe()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // The opening and closing text depends on the disabled state; each item's `ToString` is
        // followed by one space.
        stringBuilder.Append(IsDisabled() ? StringTable5.Lookup(-845088589) : StringTable5.Lookup(-845090167));
        for (int i = 0; i < Size(); i++)
        {
            stringBuilder.Append(GetItem(i).ToString());
            stringBuilder.Append(' ');
        }
        stringBuilder.Append(IsDisabled() ? StringTable5.Lookup(-844751289) : StringTable5.Lookup(-844753667));
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Propagates the flag up the Parent chain, so marking a nested list also marks every holder
    /// above it.
    /// </summary>
    public void SetUpdated(bool value)
    {
        Marked = value;
        if (ParentLink != null)
        {
            ParentLink.SetUpdated(value);
        }
    }

    public bool IsMarked()
    {
        return Marked;
    }

    public IFlagHolder2 Parent
    {
        get
        {
            return ParentLink;
        }
        set
        {
            ParentLink = value;
        }
    }

    /// <summary>
    /// `pending` maps a target list's hash to owner hashes and their slot indices, where the
    /// owner's clone must receive the target's clone; `clones` maps a hash to its finished clone.
    /// </summary>
    public virtual AttributeBase CloneAsUnresolvedReferences(OrderedMap<int, Dictionary<int, List<DocumentItem>>> pending, Dictionary<int, DocumentItem> clones, bool resolve = true, bool fixUp = true)
    {
        DocumentItem[] resultArr = new DocumentItem[Length];
        // Registering this list before walking its items lets a nested list that refers back to it
        // be deferred instead of cloned again, which ends the recursion on cycles.
        if (!pending.ContainsKey(GetHashCode()))
        {
            pending[GetHashCode()] = new Dictionary<int, List<DocumentItem>>();
        }

        for (int i = 0; i < Length; i++)
        {
            DocumentItem item = Items[Offset + i];
            if (item is ILayoutBuilder2)
            {
                ILayoutBuilder2 innerArray = (ILayoutBuilder2)item;
                if (innerArray.IsDirty())
                {
                    resultArr[i] = item;
                }
                else if (pending.ContainsKey(item.GetHashCode()))
                {
                    if (!pending[item.GetHashCode()].ContainsKey(GetHashCode()))
                    {
                        pending[item.GetHashCode()][GetHashCode()] = new List<DocumentItem>();
                    }
                    pending[item.GetHashCode()][GetHashCode()].Add(new IntegerValue(i));
                }
                else
                {
                    // Nested calls pass fixUp false, so only the outermost call patches the
                    // deferred slots.
                    resultArr[i] = innerArray.CloneAsUnresolvedReferences(pending, clones, true, false);
                }
            }
            else if (item == null)
            {
                resultArr[i] = null;
            }
            else
            {
                // Items that are not builders are copied individually; null slots stay null.
                resultArr[i] = item.Copy();
            }
        }

        ValueList3 result = new ValueList3(resultArr, Signed);
        // With Offset 0, the window-relative slot indices recorded in pending match the absolute
        // indices `MergeNodes` writes.
        result.Offset = 0;
        result._type = _type;
        result.SetLabel(Label);
        if (IsDisabled())
        {
            result.Disable();
        }
        clones[GetHashCode()] = result;

        // Example: A holds B at index 1, and B holds A at index 0. Cloning B defers pending[A][B]
        // = [0]; after both clones exist, B's clone receives A's clone at slot 0 through
        // `MergeNodes`.
        if (fixUp)
        {
            foreach (int target in pending.GetKeys())
            {
                Dictionary<int, List<DocumentItem>> owners = pending[target];
                foreach (int owner in owners.Keys)
                {
                    foreach (DocumentItem slot in owners[owner])
                    {
                        ILayoutBuilder2 ownerClone = (ILayoutBuilder2)(object)clones[owner];
                        // A `FontMap` owner takes the clone through its entries dictionary, keyed
                        // by the recorded slot; other owners use `MergeNodes`.
                        if (ownerClone is FontMap)
                        {
                            ((FontMap)(object)ownerClone).GetEntries()[slot] = clones[target];
                        }
                        else
                        {
                            ownerClone.MergeNodes(slot, clones[target]);
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Created on first use, then shared by all instances.
    /// </summary>
    private static ComparerCache<ValueList3> GetArrayComparer()
    {
        if (arrayComparer == null)
        {
            arrayComparer = new ComparerCache<ValueList3>();
        }
        return arrayComparer;
    }

    private static ComparerCache<ConfigSection> GetSectionComparer()
    {
        if (sectionComparer == null)
        {
            sectionComparer = new ComparerCache<ConfigSection>();
        }
        return sectionComparer;
    }

    /// <summary>
    /// True when obj can be reached by following `_parents` links from this list, meaning obj holds
    /// this list directly or through nested lists.
    /// </summary>
    internal bool IsAncestorOf(ValueList3 obj)
    {
        if (_parents.ContainsKey(obj))
        {
            return true;
        }
        else
        {
            // The visited set starts with this list so that cyclic containment cannot loop
            // forever.
            var visited = new HashSet<ValueList3>((IEqualityComparer<ValueList3>)GetArrayComparer()) { this };
            foreach (var pairChar in _parents)
            {
                if (pairChar.Key.IsAncestorOf(obj, visited))
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool IsAncestorOf(ValueList3 obj, HashSet<ValueList3> visited)
    {
        // A list already visited returns false at once; this is what stops the recursion on
        // cycles.
        if (!visited.Add(this))
        {
            return false;
        }
        if (_parents.ContainsKey(obj))
        {
            return true;
        }
        foreach (var pairChar in _parents)
        {
            if (pairChar.Key.IsAncestorOf(obj, visited))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when obj is bound here or in any list reachable upward through `_parents`, with the
    /// same visited-set guard.
    /// </summary>
    private bool IsAncestorOf(ConfigSection obj)
    {
        if (Bindings.ContainsKey(obj))
        {
            return true;
        }
        else
        {
            var visited = new HashSet<ValueList3>((IEqualityComparer<ValueList3>)GetArrayComparer()) { this };
            foreach (var pairChar in _parents)
            {
                if (pairChar.Key.IsAncestorOf(obj, visited))
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool IsAncestorOf(ConfigSection obj, HashSet<ValueList3> visited)
    {
        if (!visited.Add(this))
        {
            return false;
        }
        if (Bindings.ContainsKey(obj))
        {
            return true;
        }
        foreach (var pairChar in _parents)
        {
            if (pairChar.Key.IsAncestorOf(obj, visited))
            {
                return true;
            }
        }
        return false;
    }

    internal void Seek(DocumentItem obj) 
    {
        for (var i = 0; i < Items.Length; i++)
        {
            if ((object)Items[i] == (object)obj)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Checks only this list's own bindings, without walking up through `_parents`.
    /// </summary>
    internal bool HasBinding(ConfigSection obj)
    {
        return Bindings.ContainsKey(obj);
    }

    public void Touch()
    {
    }

    /// <summary>
    /// Returning itself makes a nested list register containers in its own `_parents` map when it
    /// is added to another list.
    /// </summary>
    public override ValueList3 GetParent()
    {
        return this;
    }

    /// <summary>
    /// Always true, so the constructors and setters take the nested-list branch for any
    /// `ValueList3` item.
    /// </summary>
    public override bool HasChildren
    {
        get
        {
            return true;
        }
    }
}
