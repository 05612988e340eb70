/*
 * Holds a labelled protocol message that carries config items, parallel range arrays and segment
 * tables, and answers two lookups over them. FindSegment asks each table in turn for a value at a
 * point, and Classify tests whether a position falls inside a keyed range. Starts, ends and keys
 * are read by the same index, so ends and keys need at least as many elements as Starts. Clone
 * shares every array with the copy, while CloneMessage gives the copy its own arrays, cloned items
 * and duplicated tables. Neither copy carries over enabled, dirty, Depth or degree.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SegmentedText2 : ProtocolMessage
{
    internal enum SegmentKind
    {
        None = 0,
        Outside = 1,
        Inside = 2
    }

    private string labelValue;

    internal int[]
        Indices =
            null;

    internal int
        Version;

    private ConfigTable[]
        items = null;

    /// <summary>
    /// Inclusive lower bounds of the ranges. ends holds the matching inclusive upper bound and keys
    /// the key at the same index.
    /// </summary>
    internal int[]
        Starts = null;

    internal int[]
        ends =
            null;

    internal int[]
        keys =
            null;

    internal int
        Depth =
            0;

    private int
        degree =
            1;

    private int
        mode =
            0;

    private bool
        dirty =
            false;

    internal bool
        enabled =
            false;

    /// <summary>
    /// Searched in array order by FindSegment. It must be non-null before that call, because its
    /// length is read without a check.
    /// </summary>
    internal SegmentTable[]
        tables =
            null;

    /// <summary>
    /// Initializes a new instance of the <see cref="SegmentedText2"/> class.
    /// </summary>
    public SegmentedText2()
        : base(
            StringDecoder2.GetString(1580594602),
            true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SegmentedText2"/> class.
    /// </summary>
    public SegmentedText2(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext
            context)
        : base(StringDecoder2.GetString(1580594602), true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SegmentedText2"/> class.
    /// </summary>
    public SegmentedText2(string label, ConfigTable[] tableItems)
        : base(StringDecoder2.GetString(1580594602), true)
    {
        labelValue = label;
        // Stores the caller's array itself; only CloneMessage produces separate copies of the
        // items.
        items = tableItems;
    }

    /// <summary>
    /// Returns a two-element array: the index of the first table whose ValueAt gives a non-null
    /// value, boxed, and that value. When no table matches, the result is { -1, null }. If only
    /// tables[2] has a value at (x, y), the answer is { 2, value }, and tables after it are not
    /// asked.
    /// </summary>
    internal object[] FindSegment(int x, int y)
    {
        int index = -1;
        object value = null;
        for (int i = 0; i < tables.Length; i++)
        {
            if ((value = tables[i].ValueAt(x, y)) != null)
            {
                index = i;
                break;
            }
        }


        object[] result = new object[]
                         {
                             index, value
                         };
        return result;
    }

    /// <summary>
    /// Scans the ranges in order and stops at the first one whose key equals key and whose
    /// inclusive bounds contain x, returning Inside. Every other range visited sets Outside, and
    /// with no ranges at all the answer stays None. With Starts { 0, 10 }, ends { 5, 20 } and keys
    /// { 1, 1 }, Classify(12, 1) marks range 0 as Outside and then returns Inside on range 1, while
    /// Classify(7, 1) ends as Outside.
    /// </summary>
    internal SegmentKind Classify(int x, int key)
    {
        SegmentKind result = SegmentKind.None;

        for (int i = 0; i < Starts.Length; i++)
        {
            if (keys[i] == key && x >= Starts[i] && x <= ends[i])
            {
                result = SegmentKind.Inside;
                break;
            }

            result = SegmentKind.Outside;
        }

        return result;
    }

    internal bool IsEnabled8()
    {
        return enabled;
    }

    internal void SetDirty(bool value)
    {
        dirty = value;
    }

    /// <summary>
    /// Метод - защищенный виртуальный интерфейс сравнения объектов
    /// </summary>
    /// <param name="obj">сравниваемый объект</param>
    /// <returns>результат сравнения</returns>
    public override bool Equals(object obj)
    {
        bool result;

        if (obj == null)
        {
            result = false;
        }
        else if ((object)this == obj)
        {
            result = true;
        }
        else if (obj.GetType() != GetType())
        {
            result = false;
        }
        else
        {
            // The type test above guarantees this cast succeeds, so equality comes down to
            // comparing labels; all other fields are ignored.
            SegmentedText2 myObj =
                obj as SegmentedText2;

            if (myObj.label.Equals(label))
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// Метод - получить хэшкод
    /// </summary>
    /// <returns>хэшкод</returns>
    public override int GetHashCode()
    {
        // Hashes the same label that Equals compares, so equal messages give equal hash codes.
        return label.GetHashCode();
    }

    /// <summary>
    /// Метод - клонирование объекта
    /// </summary>
    /// <returns>клонированный объект</returns>
    public override object Clone()
    {
        // Copies the array references, not the arrays, so a change to an element through either
        // object shows in the other.
        SegmentedText2
            newObj
                = new SegmentedText2(label, items);
        newObj.Indices
            =
            Indices;
        newObj.Version
            = Version;
        newObj.mode =
            mode;
        newObj.Starts = Starts;
        newObj.ends =
            ends;
        newObj.tables =
            tables;
        newObj.keys =
            keys;
        return newObj;
    }

    /// <summary>
    /// Метод - создание копии данного объекта
    /// </summary>
    public override ProtocolMessage CloneMessage()
    {
        SegmentedText2 copy;

        ConfigTable[] newItems = null;
        if (items != null &&
            items.Length != 0)
        {
            newItems =
                new ConfigTable
                    [items.Length];

            for (int i = 0;
                 i <
                 items.Length;
                 i++)
            {
                // A null slot in items is left null in newItems.
                ConfigTable item = items[i] as ConfigTable;

                if (item != null)
                {
                    newItems[i] = (ConfigTable)item.CloneMessage();
                }
            }
        }

        // The label is rebuilt from its characters, so the copy holds a distinct string instance.
        // A null label throws NullReferenceException here.
        copy
            = new SegmentedText2(new string(label.ToCharArray()), newItems);

        if (Indices != null)
        {
            copy.Indices = new int[Indices.Length];
            Array.Copy(Indices, 0, copy.Indices, 0, Indices.Length);
        }

        copy.Version = Version;
        copy.mode = mode;
        // ends and keys are copied only inside this branch, so they stay null in the copy whenever
        // Starts is null or empty.
        if (Starts != null &&
            Starts.Length != 0)
        {
            copy.Starts = new int[Starts.Length];
            Array.Copy(
                Starts,
                0,
                copy.Starts,
                0,
                Starts.Length);

            copy.ends = new int[ends.Length];
            Array.Copy(
                ends,
                0,
                copy.ends,
                0,
                ends.Length);

            copy.keys = new int[keys.Length];
            Array.Copy(
                keys,
                0,
                copy.keys,
                0,
                keys.Length);
        }

        // Each table is duplicated on its own. A null or empty tables array leaves the copy's
        // tables null.
        if (tables != null &&
            tables.Length != 0)
        {
            copy.tables =
                new SegmentTable[tables.Length];

            for (int j = 0;
                 j <
                 tables.Length;
                 ++j)
            {
                copy.tables[j]
                    =
                    tables[j].Duplicate();
            }
        }

        return copy;
    }

    public string GetLabel()
    {
        return labelValue;
    }

    public void SetLabel5(string value)
    {
        labelValue = value;
    }

    public ConfigTable[] GetItems()
    {
        return items;
    }

    public void SetItems(ConfigTable[] value)
    {
        items = value;
    }

    public int GetMode()
    {
        return mode;
    }

    public void SetMode(int value)
    {
        mode =
            value;
    }

    [
        System.Runtime.CompilerServices.SpecialName()]
    public override string GetDescription()
    {
        return
            StringDecoder2.GetString(1580233584);
    }
}
