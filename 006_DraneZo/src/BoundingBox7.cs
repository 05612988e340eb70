/*
 * Holds eight integer fields (Left, Top, Right, Bottom, Depth, Flags, Mode, Level) and exposes
 * them through the integer-key member lookup inherited from MemberAccessor. Each field is
 * reachable by two keys: one reads or writes the field directly, and the other goes through its
 * Get/Set method, with the same result either way. GetField also returns PropertyAccessor objects
 * for method keys, and InvokeMethod dispatches those same keys to the getters, setters, checks,
 * FormatAll and ResetFields. Any unmatched key falls through to the base class, so a new member
 * needs its key added to each relevant switch and its name added to ListProperties.
 */
using System;

internal sealed class BoundingBox7 : MemberAccessor
{
    /// <summary>
    /// Public so the dispatch switches and outside callers can read and write it without the
    /// accessor methods; no range is enforced on any of the eight fields.
    /// </summary>
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Depth;
    public int Flags;
    public int Mode;
    public int Level;

    public BoundingBox7()
    {
        // Delegates to the static initializer, so every field is 0 after construction.
        InitializeFields(this);
    }

    /// <summary>
    /// Assigns 0 to every field of the given instance, which is the value int fields already hold
    /// by default; the order does not matter because no assignment reads another field. A null box
    /// throws NullReferenceException at the first assignment.
    /// </summary>
    protected static void InitializeFields(BoundingBox7 box)
    {
        box.Level = 0;
        box.Mode = 0;
        box.Flags = 0;
        box.Depth = 0;
        box.Bottom = 0;
        box.Right = 0;
        box.Top = 0;
        box.Left = 0;
    }

    /// <summary>
    /// Instance counterpart of InitializeFields, reachable by key through InvokeMethod; it returns
    /// nothing, so InvokeMethod reports null for it.
    /// </summary>
    public void ResetFields()
    {
        Left = 0;
        Top = 0;
        Right = 0;
        Bottom = 0;
        Depth = 0;
        Flags = 0;
        Mode = 0;
        Level = 0;
    }

    /// <summary>
    /// True only when Bottom, Right and Depth are all zero; Left and Top are ignored. Left=5 and
    /// Top=7 with the rest zero still counts as flat, while Depth=5 alone makes it false. The
    /// checks short-circuit in the order Bottom, Right, Depth.
    /// </summary>
    public bool IsFlat()
    {
        if (GetBottom() != 0)
        {
            return false;
        }
        if (GetRight() != 0)
        {
            return false;
        }
        return GetDepth() == 0;
    }

    /// <summary>
    /// Each HasNo* check tests one of the fields that IsFlat combines; GetField exposes them under
    /// their own keys as read-only values, with no matching write case.
    /// </summary>
    public bool HasNoBottom()
    {
        return GetBottom() == 0;
    }

    public bool HasNoDepth()
    {
        return GetDepth() == 0;
    }

    public bool HasNoRight()
    {
        return GetRight() == 0;
    }

    /// <summary>
    /// Strict comparison: Right=10 and Bottom=10 gives false, while Right=11 and Bottom=10 gives
    /// true. It reads the fields directly, and the getters would return the same values.
    /// </summary>
    public bool IsWider()
    {
        return Right > Bottom;
    }

    public int GetLeft()
    {
        return Left;
    }

    /// <summary>
    /// Each setter returns the value it stored, so InvokeMethod can hand that value straight back
    /// to the caller.
    /// </summary>
    public int SetLeft(int value)
    {
        Left = value;
        return value;
    }

    public int GetTop()
    {
        return Top;
    }

    public int SetTop(int value)
    {
        Top = value;
        return value;
    }

    public int GetBottom()
    {
        return Bottom;
    }

    public int SetBottom(int value)
    {
        Bottom = value;
        return value;
    }

    public int GetRight()
    {
        return Right;
    }

    public int SetRight(int value)
    {
        Right = value;
        return value;
    }

    public int GetDepth()
    {
        return Depth;
    }

    public int SetDepth(int value)
    {
        Depth = value;
        return value;
    }

    public int GetFlags()
    {
        return Flags;
    }

    public int SetFlags(int value)
    {
        Flags = value;
        return value;
    }

    public int GetMode()
    {
        return Mode;
    }

    public int SetMode(int value)
    {
        Mode = value;
        return value;
    }

    public int GetLevel()
    {
        return Level;
    }

    public int SetLevel(int value)
    {
        Level = value;
        return value;
    }

    /// <summary>
    /// Alternates a looked-up separator with each field's text in the order Left, Top, Right,
    /// Bottom, Depth, Flags, Mode, Level. A leading label comes before Left, and Level has no
    /// trailing separator. The separators after Bottom and after Depth use the same table key.
    /// ToString and InvokeMethod both return this result.
    /// </summary>
    public string FormatAll()
    {
        string text = StringTable5.Lookup(-843732461);
        text = ValueConverter2.Concat(ValueConverter2.Concat(text, ValueConverter2.ToText(Left)), StringTable5.Lookup(-843732433));
        text = ValueConverter2.Concat(ValueConverter2.Concat(text, ValueConverter2.ToText(Top)), StringTable5.Lookup(-843732281));
        text = ValueConverter2.Concat(ValueConverter2.Concat(text, ValueConverter2.ToText(Right)), StringTable5.Lookup(-843732257));
        text = ValueConverter2.Concat(ValueConverter2.Concat(text, ValueConverter2.ToText(Bottom)), StringTable5.Lookup(-843732248));
        text = ValueConverter2.Concat(ValueConverter2.Concat(text, ValueConverter2.ToText(Depth)), StringTable5.Lookup(-843732248));
        text = ValueConverter2.Concat(ValueConverter2.Concat(text, ValueConverter2.ToText(Flags)), StringTable5.Lookup(-843732338));
        text = ValueConverter2.Concat(ValueConverter2.Concat(text, ValueConverter2.ToText(Mode)), StringTable5.Lookup(-843732314));
        return ValueConverter2.Concat(text, ValueConverter2.ToText(Level));
    }

    /// <summary>
    /// Numeric write path. The double is truncated toward zero before it is stored, so 3.9 stores 3
    /// and -3.9 stores -3, yet the original double is returned unchanged. The first eight keys
    /// assign fields directly and the last eight call the matching setters; both keys of a pair
    /// leave the field in the same state.
    /// </summary>
    public override double SetNumberField(string name, int key, double value, bool strict)
    {
        switch (key)
        {
            case 2083255042:
                Bottom = (int)value;
                return value;
            case 2078748249:
                Right = (int)value;
                return value;
            case 1750563870:
                Top = (int)value;
                return value;
            case 1746757504:
                Left = (int)value;
                return value;
            case 1220862532:
                Level = (int)value;
                return value;
            case 1220862531:
                Mode = (int)value;
                return value;
            case 566154705:
                Flags = (int)value;
                return value;
            case 996374898:
                Depth = (int)value;
                return value;
            // Setter-path keys; GetNumberField and GetField answer these same keys through the
            // getters.
            case 75142091:
                SetLevel((int)value);
                return value;
            case 505362284:
                SetMode((int)value);
                return value;
            case 735263651:
                SetFlags((int)value);
                return value;
            case 1165483844:
                SetDepth((int)value);
                return value;
            case 1374165931:
                SetRight((int)value);
                return value;
            case 1444517360:
                SetBottom((int)value);
                return value;
            case 1395013260:
                SetTop((int)value);
                return value;
            case 540146770:
                SetLeft((int)value);
                return value;
            default:
                return base.SetNumberField(name, key, value, strict);
        }
    }

    /// <summary>
    /// Object write path over the same sixteen keys as SetNumberField. ValueConverter2.ToInt turns
    /// the incoming object into the stored int, and the return is the unconverted object rather
    /// than that int.
    /// </summary>
    public override object SetField(string name, int key, object value, bool strict)
    {
        switch (key)
        {
            case 2083255042:
                Bottom = ValueConverter2.ToInt(value);
                return value;
            case 2078748249:
                Right = ValueConverter2.ToInt(value);
                return value;
            case 1750563870:
                Top = ValueConverter2.ToInt(value);
                return value;
            case 1746757504:
                Left = ValueConverter2.ToInt(value);
                return value;
            case 1220862532:
                Level = ValueConverter2.ToInt(value);
                return value;
            case 1220862531:
                Mode = ValueConverter2.ToInt(value);
                return value;
            case 566154705:
                Flags = ValueConverter2.ToInt(value);
                return value;
            case 996374898:
                Depth = ValueConverter2.ToInt(value);
                return value;
            case 75142091:
                SetLevel(ValueConverter2.ToInt(value));
                return value;
            case 505362284:
                SetMode(ValueConverter2.ToInt(value));
                return value;
            case 735263651:
                SetFlags(ValueConverter2.ToInt(value));
                return value;
            case 1165483844:
                SetDepth(ValueConverter2.ToInt(value));
                return value;
            case 1374165931:
                SetRight(ValueConverter2.ToInt(value));
                return value;
            case 1444517360:
                SetBottom(ValueConverter2.ToInt(value));
                return value;
            case 1395013260:
                SetTop(ValueConverter2.ToInt(value));
                return value;
            case 540146770:
                SetLeft(ValueConverter2.ToInt(value));
                return value;
            default:
                return base.SetField(name, key, value, strict);
        }
    }

    /// <summary>
    /// Read path. Field keys return the boxed current value. Method keys return a new
    /// PropertyAccessor carrying this instance, a looked-up name and the same key, and each of
    /// those keys has a case in InvokeMethod. The keys for HasNoRight, IsFlat, HasNoBottom and
    /// HasNoDepth return the computed bool directly and have no write case, so writing them reaches
    /// the base class.
    /// </summary>
    public override object GetField(string name, int key, bool strict, bool forWrite, bool quiet)
    {
        switch (key)
        {
            case 10899767:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729757), 10899767);
            case 75142091:
                return GetLevel();
            case 203636438:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729583), 203636438);
            case 214973026:
                return new PropertyAccessor(this, StringTable5.Lookup(-843732144), 214973026);
            case 254911342:
                return new PropertyAccessor(this, StringTable5.Lookup(-843732290), 254911342);
            case 405712935:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731986), 405712935);
            case 428858830:
                return new PropertyAccessor(this, StringTable5.Lookup(-843732058), 428858830);
            case 505362284:
                return GetMode();
            case 540146770:
                return GetLeft();
            case 566154705:
                return Flags;
            case 645193219:
                return new PropertyAccessor(this, StringTable5.Lookup(-843732204), 645193219);
            case 648153001:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729710), 648153001);
            case 685131535:
                return new PropertyAccessor(this, StringTable5.Lookup(-843732110), 685131535);
            case 713113210:
                return new PropertyAccessor(this, StringTable5.Lookup(-843732022), 713113210);
            case 735263651:
                return GetFlags();
            case 946786476:
                return new PropertyAccessor(this, StringTable5.Lookup(-844386471), 946786476);
            case 990656801:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729550), 990656801);
            case 996374898:
                return Depth;
            case 1044927241:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729920), 1044927241);
            case 1143333403:
                return new PropertyAccessor(this, StringTable5.Lookup(-843732094), 1143333403);
            case 1165483844:
                return GetDepth();
            case 1169883633:
                return HasNoRight();
            case 1220862531:
                return Mode;
            case 1220862532:
                return Level;
            case 1233592653:
                return IsFlat();
            case 1242554293:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729862), 1242554293);
            case 1315088685:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729838), 1315088685);
            case 1374165931:
                return GetRight();
            case 1395013260:
                return GetTop();
            case 1444517360:
                return GetBottom();
            case 1517824914:
                return HasNoBottom();
            case 1559423682:
                return new PropertyAccessor(this, StringTable5.Lookup(-843732036), 1559423682);
            case 2122976390:
                return new PropertyAccessor(this, StringTable5.Lookup(-843732170), 2122976390);
            case 1907586745:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729815), 1907586745);
            case 1905302421:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729883), 1905302421);
            case 1907640394:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729686), 1907640394);
            case 1632953018:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729780), 1632953018);
            case 1625831145:
                return new PropertyAccessor(this, StringTable5.Lookup(-843729735), 1625831145);
            case 2083255042:
                return Bottom;
            case 2078748249:
                return Right;
            case 1750563870:
                return Top;
            case 1746757504:
                return Left;
            case 1973125664:
                return HasNoDepth();
            default:
                return base.GetField(name, key, strict, forWrite, quiet);
        }
    }

    /// <summary>
    /// Numeric read path over the same sixteen keys as SetNumberField. Each int widens to double
    /// exactly, so a number written with SetNumberField reads back as its truncated integer.
    /// </summary>
    public override double GetNumberField(string name, int key, bool strict, bool quiet)
    {
        switch (key)
        {
            case 2083255042:
                return Bottom;
            case 2078748249:
                return Right;
            case 1750563870:
                return Top;
            case 1746757504:
                return Left;
            case 1220862532:
                return Level;
            case 1220862531:
                return Mode;
            case 566154705:
                return Flags;
            case 996374898:
                return Depth;
            case 75142091:
                return GetLevel();
            case 505362284:
                return GetMode();
            case 735263651:
                return GetFlags();
            case 1165483844:
                return GetDepth();
            case 1374165931:
                return GetRight();
            case 1444517360:
                return GetBottom();
            case 1395013260:
                return GetTop();
            case 540146770:
                return GetLeft();
            default:
                return base.GetNumberField(name, key, strict, quiet);
        }
    }

    /// <summary>
    /// Runs a member by the key that GetField attached to its PropertyAccessor. Setter keys read
    /// only args[0] and convert it with ValueConverter2.ToInt, so they need at least one argument;
    /// an empty array throws IndexOutOfRangeException, and extra arguments are ignored.
    /// </summary>
    public override object InvokeMethod(string name, int key, object[] args)
    {
        switch (key)
        {
            case 10899767:
                return HasNoDepth();
            case 203636438:
                return IsFlat();
            case 214973026:
                return GetLevel();
            case 254911342:
                return SetLevel(ValueConverter2.ToInt(args[0]));
            case 405712935:
                return SetDepth(ValueConverter2.ToInt(args[0]));
            case 428858830:
                return SetRight(ValueConverter2.ToInt(args[0]));
            case 645193219:
                return GetMode();
            case 648153001:
                return GetLeft();
            case 685131535:
                return SetMode(ValueConverter2.ToInt(args[0]));
            case 713113210:
                return GetFlags();
            case 946786476:
                return FormatAll();
            case 2122976390:
                return SetFlags(ValueConverter2.ToInt(args[0]));
            case 1143333403:
                return GetDepth();
            case 1559423682:
                return GetRight();
            case 1315088685:
                return SetBottom(ValueConverter2.ToInt(args[0]));
            case 1907586745:
                return GetBottom();
            case 1044927241:
                return SetTop(ValueConverter2.ToInt(args[0]));
            case 1905302421:
                return GetTop();
            case 1242554293:
                return SetLeft(ValueConverter2.ToInt(args[0]));
            case 1907640394:
                return IsWider();
            case 1632953018:
                return HasNoRight();
            case 1625831145:
                return HasNoBottom();
            // ResetFields returns nothing, so the caller receives null.
            case 990656801:
                ResetFields();
                return null;
            default:
                return base.InvokeMethod(name, key, args);
        }
    }

    /// <summary>
    /// Adds twenty names and then the base class's names. The list is written out by hand and not
    /// derived from the switch keys, so a new member must be added here separately to be listed.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843738132));
        names.Add(StringTable5.Lookup(-843738233));
        names.Add(StringTable5.Lookup(-843729650));
        names.Add(StringTable5.Lookup(-843729625));
        names.Add(StringTable5.Lookup(-843729616));
        names.Add(StringTable5.Lookup(-843729460));
        names.Add(StringTable5.Lookup(-843729433));
        names.Add(StringTable5.Lookup(-843729423));
        names.Add(StringTable5.Lookup(-843729522));
        names.Add(StringTable5.Lookup(-843729501));
        names.Add(StringTable5.Lookup(-843729474));
        names.Add(StringTable5.Lookup(-843729334));
        names.Add(StringTable5.Lookup(-843729308));
        names.Add(StringTable5.Lookup(-843729286));
        names.Add(StringTable5.Lookup(-843729392));
        names.Add(StringTable5.Lookup(-843729368));
        names.Add(StringTable5.Lookup(-843729216));
        names.Add(StringTable5.Lookup(-843729190));
        names.Add(StringTable5.Lookup(-843729163));
        names.Add(StringTable5.Lookup(-843729266));
        base.ListProperties(names);
    }

    /// <summary>
    /// Returns the same text as FormatAll, so string conversions show all eight fields.
    /// </summary>
    public override string ToString()
    {
        return FormatAll();
    }
}
