/*
 * Groups small helpers used when turning document content into HTML and CSS. It has a reference to
 * one array slot that can be read, written, merged and cloned, and compact CSS value types (a
 * one-or-two-number value, a max-width value and a border-radius list) whose equality and text
 * form depend on one packed kind or flags byte. It also has hash and url token nodes, a forwarding
 * Stream base, a path trimmer, an int-array comparer and a scanner over resolver items. A static
 * synchronizer copies section headers and footers into output elements. It records the fragments
 * it creates under each element's id, so that a later call for the same element with no headers or
 * footers can prepend deep clones of them instead.
 */
using ZenbeMex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.HtmlCss.Resources.Images;

/// <summary>
/// Points at one slot of an array by index, so the slot can be read and written like a variable
/// through the TypedBase interface. The 4 passed to the base constructor is the type code that
/// Merge checks.
/// </summary>
internal sealed class ArrayItemReference : TypedBase
{
    /// <summary>
    /// Held by reference, so writes through WriteValue change the caller's array and are not made
    /// on a copy.
    /// </summary>
    private Array array;

    /// <summary>
    /// Stored as a long and passed to the Array.GetValue/SetValue overloads that take one long
    /// index, so it addresses a one-dimensional array.
    /// </summary>
    private long index;

    public ArrayItemReference() : base(4)
    {
    }

    public Array GetArray()
    {
        return this.array;
    }


    public void SetArray(Array a)
    {
        this.array = a;
    }


    public long GetIndex()
    {
        return this.index;
    }


    public void SetIndex(long a)
    {
        this.index = a;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public override object ReadValue()
    {
        return this.array.GetValue(this.index);
    }


    [System.Runtime.CompilerServices.SpecialName]
    public override void WriteValue(object a)
    {
        this.array.SetValue(a, this.index);
    }


    /// <summary>
    /// Copies another array-slot reference into this one and returns this same instance. Only an
    /// argument whose type code is 4 is accepted; any other argument ends in
    /// ArgumentOutOfRangeException.
    /// </summary>
    public override ValueWrapper Merge(ValueWrapper a)
    {
        this.SetValueType(a.GetValueType());

        if (a.GetTypeCode() == 4)
        {
            ArrayItemReference @as = (ArrayItemReference) a;
            this.SetArray(@as.GetArray());
            this.SetIndex(@as.GetIndex());
            this.SetBoundType(@as.GetBoundType());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }

        return this;
    }


    /// <summary>
    /// Makes a new reference to the same array and index with the same bound and value types. The
    /// array itself is shared, not copied, so writes through either reference touch the same
    /// element.
    /// </summary>
    public override ValueWrapper Clone()
    {
        ArrayItemReference a = new ArrayItemReference();
        a.SetArray(this.array);
        a.SetIndex(this.index);
        a.SetBoundType(this.GetBoundType());
        a.SetValueType(this.GetValueType());
        return a;
    }


    /// <summary>
    /// Casts the argument without checking its type first, so passing any other TypedBase throws
    /// InvalidCastException. The array comparison is by reference, so two equal-looking arrays
    /// still do not match.
    /// </summary>
    public override bool IsCompatibleWith(TypedBase a)
    {
        ArrayItemReference @as = (ArrayItemReference) a;
        return this.GetIndex() == @as.GetIndex() && this.GetArray() == @as.GetArray();
    }
}

internal static class PathUtil
{


    /// <summary>
    /// Turns a path into one relative to the process's current directory. It resolves the full path
    /// and then drops the directory's length plus one separator character. For example, with
    /// current directory C:\work (7 characters), "docs\a.txt" resolves to C:\work\docs\a.txt and
    /// Substring(8) yields docs\a.txt. The input must resolve to a location inside the current
    /// directory.
    /// </summary>
    internal static string GetRelativePath(string a)
    {
        return global::System.IO.Path.GetFullPath(a).Substring(global::System.Environment.CurrentDirectory.Length + 1);
    }
}

/// <summary>
/// Holds one or two numbers, each either an int or a float, in 12 bytes. The int and float of each
/// number share the same offset, and the flags byte says which view is live. Bit 1 marks a
/// non-default value, bit 2 a float second, bit 4 a float first and bit 8 that both numbers are
/// equal. A pair equal to 1 and 1 collapses to flags 0, the default.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 4, CharSet = CharSet.Unicode)]
internal struct DualNumber : IDataValue, IDefaultValue, IEquatable<IDefaultValue>, IEquatable<DualNumber>
{
    [FieldOffset(0)]
    private readonly byte flags;

    /// <summary>
    /// Overlaps firstFloat, so whichever of the two is written last in a constructor decides the
    /// stored bits.
    /// </summary>
    [FieldOffset(4)]
    private readonly int firstInt;

    [FieldOffset(4)]
    private readonly float firstFloat;

    [FieldOffset(8)]
    private readonly int secondInt;

    [FieldOffset(8)]
    private readonly float secondFloat;

    public static readonly DualNumber DefaultValue;

    /// <summary>
    /// The empty static constructor leaves DefaultValue as the all-zero struct, which has flags 0
    /// and therefore reads as the default 1/1 value.
    /// </summary>
    static DualNumber()
    {
    }

    /// <summary>
    /// Every constructor assigns all five fields, as a struct constructor must. Because of the
    /// overlapping offsets, the int is written after its float so the int bits survive. Examples:
    /// (1,1) gives flags 0, (3,3) gives 9 and (3,4) gives 1.
    /// </summary>
    public DualNumber(int a, int b)
    {
        bool flag = a == b;

        if (flag && a == 1)
        {
            this.flags = 0;
            this.firstFloat = 0f;
            this.firstInt = 0;
            this.secondFloat = 0f;
            this.secondInt = 0;
            return;
        }

        this.firstFloat = 0f;
        this.firstInt = a;
        this.secondFloat = 0f;
        this.secondInt = b;

        if (flag)
        {
            this.flags = 9;
            return;
        }

        this.flags = 1;
    }

    /// <summary>
    /// Compares with MathHelper.AreClose rather than ==, so nearly equal floats count as a single
    /// value. Examples: (1f,1f) gives flags 0, (2.5f,2.5f) gives 15 (1|2|4|8) and (2.5f,3f) gives
    /// 7.
    /// </summary>
    public DualNumber(float a, float b)
    {
        bool flag = MathHelper.AreClose(a, b);

        if (flag && MathHelper.AreClose(a, 1f))
        {
            this.flags = 0;
            this.firstFloat = 0f;
            this.firstInt = 0;
            this.secondFloat = 0f;
            this.secondInt = 0;
            return;
        }

        this.firstInt = 0;
        this.secondInt = 0;
        this.firstFloat = a;
        this.secondFloat = b;

        if (flag)
        {
            this.flags = 15;
            return;
        }

        this.flags = 7;
    }

    /// <summary>
    /// When the float is close to the int, both numbers are stored as that int with flags 9, so (3,
    /// 3.0f) equals new DualNumber(3, 3). Otherwise the second number is kept as a float with flags
    /// 3 (non-default plus float second).
    /// </summary>
    public DualNumber(int a, float b)
    {
        bool flag = MathHelper.AreClose((float) a, b);

        if (flag && MathHelper.AreClose((float) a, 1f))
        {
            this.flags = 0;
            this.firstFloat = 0f;
            this.firstInt = 0;
            this.secondFloat = 0f;
            this.secondInt = 0;
            return;
        }

        this.firstFloat = 0f;
        this.firstInt = a;

        if (flag)
        {
            this.secondFloat = 0f;
            this.secondInt = a;
            this.flags = 9;
            return;
        }

        this.secondInt = 0;
        this.secondFloat = b;
        this.flags = 3;
    }

    /// <summary>
    /// The mirror of the int-float constructor. A close pair is stored as the int b twice with
    /// flags 9. Otherwise the first number stays a float with flags 5 (non-default plus float
    /// first).
    /// </summary>
    public DualNumber(float a, int b)
    {
        bool flag = MathHelper.AreClose(a, (float) b);

        if (flag && MathHelper.AreClose(a, 1f))
        {
            this.flags = 0;
            this.firstFloat = 0f;
            this.firstInt = 0;
            this.secondFloat = 0f;
            this.secondInt = 0;
            return;
        }

        this.secondFloat = 0f;
        this.secondInt = b;

        if (flag)
        {
            this.firstFloat = 0f;
            this.firstInt = b;
            this.flags = 9;
            return;
        }

        this.firstInt = 0;
        this.firstFloat = a;
        this.flags = 5;
    }

    public bool IsDefault
    {
        get
        {
            return this.flags == 0;
        }
    }


    /// <summary>
    /// The shift leaves 1 only when bit 8 is set, which is true for flags 9 and 15. The default
    /// also counts as a single value, standing for 1.
    /// </summary>
    public bool IsSingleValue()
    {
        return this.IsDefault || this.flags >> 3 == 1;
    }


    /// <summary>
    /// The default reports int views for both numbers, because its getters return the int 1.
    /// </summary>
    public bool FirstIsInt()
    {
        return this.IsDefault || (this.flags & 4) == 0;
    }


    public bool SecondIsInt()
    {
        return this.IsDefault || (this.flags & 2) == 0;
    }


    /// <summary>
    /// Returns 1 for the default, the stored int when the first number is an int, and throws when
    /// the first number is a float. Callers must check FirstIsInt first or use GetFirstFloat.
    /// </summary>
    public int GetFirstInt()
    {
        if (this.IsDefault)
        {
            return 1;
        }

        if (this.FirstIsInt())
        {
            return this.firstInt;
        }

        throw new InvalidOperationException(StringResolver.Resolve(-1069051498));
    }


    /// <summary>
    /// Never throws: an int first number is widened to float, so callers that do not care about the
    /// kind can always use this getter.
    /// </summary>
    public float GetFirstFloat()
    {
        if (this.IsDefault)
        {
            return 1f;
        }

        if (this.FirstIsInt())
        {
            return (float) this.firstInt;
        }

        return this.firstFloat;
    }


    public int GetSecondInt()
    {
        if (this.IsDefault)
        {
            return 1;
        }

        if (this.SecondIsInt())
        {
            return this.secondInt;
        }

        throw new InvalidOperationException(StringResolver.Resolve(-1069051458));
    }


    public float GetSecondFloat()
    {
        if (this.IsDefault)
        {
            return 1f;
        }

        if (this.SecondIsInt())
        {
            return (float) this.secondInt;
        }

        return this.secondFloat;
    }


    /// <summary>
    /// Builds the text from one format string. The default fills it with a fixed resolved token, a
    /// single value with that one number, and a pair with both numbers joined by a resolved
    /// separator. Floats use the invariant culture so the decimal point does not depend on the
    /// machine's locale.
    /// </summary>
    public string SerializeDefault()
    {
        if (this.IsDefault)
        {
            return string.Format(StringResolver.Resolve(-1069051578), StringResolver.Resolve(-1069084612));
        }

        float a;
        int b;
        string value;

        if (this.IsSingleValue())
        {
            if (!this.FirstIsInt())
            {
                a = this.GetFirstFloat();
                value = a.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                b = this.GetFirstInt();
                value = b.ToString();
            }

            return string.Format(StringResolver.Resolve(-1069051578), value);
        }

        string value2;
        if (!this.FirstIsInt())
        {
            a = this.GetFirstFloat();
            value2 = a.ToString(CultureInfo.InvariantCulture);
        }
        else
        {
            b = this.GetFirstInt();
            value2 = b.ToString();
        }

        string text = value2;

        string value3;
        if (!this.SecondIsInt())
        {
            a = this.GetSecondFloat();
            value3 = a.ToString(CultureInfo.InvariantCulture);
        }
        else
        {
            b = this.GetSecondInt();
            value3 = b.ToString();
        }

        string text2 = value3;
        return string.Format(StringResolver.Resolve(-1069051578), text + StringResolver.Resolve(-1069084250) + text2);
    }


    /// <summary>
    /// Flags must match exactly before values are compared. This is why the constructors normalize
    /// close int/float pairs to ints: (3, 3.0f) and (3, 3) then both have flags 9. Float parts are
    /// compared with AreClose, int parts exactly.
    /// </summary>
    private static bool AreEqual(DualNumber a, DualNumber b)
    {
        if (a.flags != b.flags)
        {
            return false;
        }

        return (a.FirstIsInt() ? a.firstInt == b.firstInt : MathHelper.AreClose(a.firstFloat, b.firstFloat)) &&
               (a.SecondIsInt() ? a.secondInt == b.secondInt : MathHelper.AreClose(a.secondFloat, b.secondFloat));
    }


    private static bool AreEqual(DualNumber a, object b)
    {
        if (!(b is DualNumber))
        {
            return false;
        }

        return AreEqual(a, (DualNumber) b);
    }


    public static bool operator ==(DualNumber a, DualNumber b)
    {
        return AreEqual(a, b);
    }


    public static bool operator !=(DualNumber a, DualNumber b)
    {
        return !AreEqual(a, b);
    }


    public bool Equals(DualNumber a)
    {
        return AreEqual(this, a);
    }


    /// <summary>
    /// The argument is passed on as an object, so only a boxed DualNumber can compare equal; any
    /// other IDefaultValue gives false.
    /// </summary>
    public bool Equals(IDefaultValue a)
    {
        return AreEqual(this, (object) a);
    }


    public override bool Equals(object a)
    {
        if (a == null)
        {
            return false;
        }

        return a is DualNumber && this.Equals((DualNumber) a);
    }


    /// <summary>
    /// Mixes every field, including both overlapping views, using the common multiply-by-397 then
    /// XOR pattern.
    /// </summary>
    public override int GetHashCode()
    {
        return (((this.flags.GetHashCode() * 397 ^ this.firstInt) * 397 ^ this.firstFloat.GetHashCode()) * 397 ^ this.secondInt) * 397 ^
               this.secondFloat.GetHashCode();
    }


    /// <summary>
    /// A single number is passed as both halves. An integer 1 therefore yields the default, and any
    /// other value yields a single-value flag.
    /// </summary>
    public static DualNumber Read(NumericValue a)
    {
        if (a.GetKind() == NumericValue.NumericKind.Integer)
        {
            return new DualNumber(a.AsInt(), a.AsInt());
        }

        return new DualNumber(a.AsFloat(), a.AsFloat());
    }


    /// <summary>
    /// Picks the constructor from the two numbers' kinds. Any combination not matched above,
    /// including two floats, ends up in the float-float constructor.
    /// </summary>
    public static DualNumber ReadPair(NumericValue a, NumericValue b)
    {
        if (a.GetKind() == NumericValue.NumericKind.Integer && b.GetKind() == NumericValue.NumericKind.Integer)
        {
            return new DualNumber(a.AsInt(), b.AsInt());
        }

        if (a.GetKind() == NumericValue.NumericKind.Integer && b.GetKind() == NumericValue.NumericKind.Float)
        {
            return new DualNumber(a.AsInt(), b.AsFloat());
        }

        if (a.GetKind() == NumericValue.NumericKind.Float && b.GetKind() == NumericValue.NumericKind.Integer)
        {
            return new DualNumber(a.AsFloat(), b.AsInt());
        }

        return new DualNumber(a.AsFloat(), b.AsFloat());
    }
}

/// <summary>
/// Token node for a CSS hash token, such as the kind used in ID selectors. It carries a flag that
/// IsId reports.
/// </summary>
internal sealed class HashTokenNode : NamedDeclarationBase
{
    private readonly bool isId;

    public HashTokenNode(TextSpan a, string b, bool c) : base(a, b)
    {
        this.isId = c;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public override CssTokenKind GetParent()
    {
        return CssTokenKind.HashToken;
    }


    public bool IsId()
    {
        return this.isId;
    }


    /// <summary>
    /// Prefixes the stored name with a resolved marker string.
    /// </summary>
    public override string ToString()
    {
        return StringResolver.Resolve(-1069086803) + this.GetName();
    }
}

/// <summary>
/// The value of a max-width declaration. The kind byte means 0 unset, 1 an explicit length, and 2
/// to 4 one of three keywords. Instances are created only through the static keyword fields and
/// FromLength, since both constructors are private.
/// </summary>
internal struct MaxWidthValue : ICssValue, IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<MaxWidthValue>
{
    public const string Name = "max-width";

    private readonly byte kind;

    private readonly Length length;

    public static readonly MaxWidthValue Unset = new MaxWidthValue(0);

    public static readonly MaxWidthValue Keyword2 = new MaxWidthValue(2);

    public static readonly MaxWidthValue Keyword3 = new MaxWidthValue(3);

    public static readonly MaxWidthValue Keyword4 = new MaxWidthValue(4);

    /// <summary>
    /// Used only for the unset and keyword kinds. Their length is always Length.UnitlessZero, so
    /// equality between two keyword values of the same kind comes down to the kind byte.
    /// </summary>
    private MaxWidthValue(byte a)
    {
        this.kind = a;
        this.length = Length.UnitlessZero;
    }

    private MaxWidthValue(Length a)
    {
        this.kind = 1;
        this.length = a;
    }


    [SpecialName]
    public string PropertyName()
    {
        return StringResolver.Resolve(-1069045933);
    }


    [SpecialName]
    public bool IsSerializable()
    {
        return false;
    }


    [SpecialName]
    public ValueKind Category()
    {
        return ValueKind.MaxWidth;
    }


    public bool IsDefault
    {
        get
        {
            return this.kind == 0;
        }
    }


    [SpecialName]
    public bool IsKeyword()
    {
        return this.kind >= 2 && this.kind <= 4;
    }


    [SpecialName]
    public bool IsLength()
    {
        return this.kind == 1;
    }


    [SpecialName]
    public Length GetLength()
    {
        if (this.IsLength())
        {
            return this.length;
        }

        throw new InvalidOperationException(StringResolver.Resolve(-1069121487));
    }


    /// <summary>
    /// Maps the kind to its CSS text: a resolved keyword for kinds 0, 2, 3 and 4, or the length's
    /// own serialization for kind 1. Any other byte throws, which the private constructors never
    /// produce.
    /// </summary>
    [SpecialName]
    public string GetValueText()
    {
        switch (this.kind)
        {
            case 0:
                return StringResolver.Resolve(-1069024623);
            case 1:
                return this.length.SerializeDefault();
            case 2:
                return StringResolver.Resolve(-1069031508);
            case 3:
                return StringResolver.Resolve(-1069031580);
            case 4:
                return StringResolver.Resolve(-1069031620);
            default:
                throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), this.kind));
        }
    }


    /// <summary>
    /// Writes the property name and value text through MarkupWriter. The TextWriter overload below
    /// streams the same pair instead of building a string.
    /// </summary>
    public string Serialize(ISerializationOptions a)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069045933), this.GetValueText(), a);
    }


    public void SerializeTo(ISerializationOptions a, TextWriter b)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069045933), this.GetValueText(), a, b);
    }


    public bool Equals(MaxWidthValue a)
    {
        return this.kind == a.kind && this.length == a.length;
    }


    /// <summary>
    /// The argument is typed as an interface, so this resolves to Equals(object). Only a boxed
    /// MaxWidthValue can therefore match.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue a)
    {
        return this.Equals(a);
    }


    public override bool Equals(object a)
    {
        if (a == null)
        {
            return false;
        }

        return a is MaxWidthValue && this.Equals((MaxWidthValue) a);
    }


    public override int GetHashCode()
    {
        return this.kind.GetHashCode() * 397 ^ this.length.GetHashCode();
    }


    public static bool operator ==(MaxWidthValue a, MaxWidthValue b)
    {
        return a.Equals(b);
    }


    public static bool operator !=(MaxWidthValue a, MaxWidthValue b)
    {
        return !a.Equals(b);
    }


    /// <summary>
    /// Rejects unitless lengths with ArgumentOutOfRangeException, so a kind-1 value always carries
    /// a length with a real unit.
    /// </summary>
    public static MaxWidthValue FromLength(Length a)
    {
        if (a.UnitType == LengthUnitType.Unitless)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069106370));
        }

        return new MaxWidthValue(a);
    }
}

/// <summary>
/// Has no state or behavior beyond a public parameterless constructor.
/// </summary>
internal sealed class EmptyMarker4
{

    public EmptyMarker4()
    {
    }
}

/// <summary>
/// Looks back through a resolver's declaration collections, from the newest item to the oldest, and
/// reads a value from the first collection that contains a given property.
/// </summary>
internal sealed class ItemSearch
{
    private readonly Resolver resolver;

    internal ItemSearch(Resolver a)
    {
        this.resolver = a;
    }


    /// <summary>
    /// Removes a resolved substring from the content value's text and converts what is left with
    /// Convert.ToChar. That call throws FormatException unless exactly one character remains.
    /// Returns a space when no item has the property.
    /// </summary>
    internal char FindLastChar()
    {
        for (int a = this.resolver.GetItemCount() - 1; a >= 0; a--)
        {
            DeclarationCollection b = this.resolver.GetItems()[a];

            if (b.Contains(StringResolver.Resolve(-1069074400)))
            {
                return Convert.ToChar(b.GetDeclaration<ContentValue2>().GetValueText()
                    .Replace(StringResolver.Resolve(-1069182790), string.Empty));
            }
        }

        return ' ';
    }


    /// <summary>
    /// Returns whatever the last matching collection's FontFamilyValue gives from IsNamedKeyword,
    /// or null when no item has the property.
    /// </summary>
    internal string FindLastString()
    {
        for (int a = this.resolver.GetItemCount() - 1; a >= 0; a--)
        {
            DeclarationCollection b = this.resolver.GetItems()[a];

            if (b.Contains(StringResolver.Resolve(-1069069137)))
            {
                return b.GetDeclaration<FontFamilyValue>().IsNamedKeyword();
            }
        }

        return null;
    }
}

internal static partial class HeaderFooterSynchronizer
{

    /// <summary>
    /// Keyed by the target element's id, so repeated calls for the same element share one record of
    /// the header and footer fragments created for it. syncRoot guards both the dictionary and the
    /// lists inside each record.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<Guid, SyncState> states =
        new System.Collections.Generic.Dictionary<Guid, SyncState>();

    private static readonly object syncRoot = new object();

    /// <summary>
    /// When the section has no headers or footers, the fragments recorded earlier for this element
    /// are deep-cloned and prepended, or nothing happens if none were recorded. Otherwise a record
    /// is found or created, and only a FooterPrimary entry gets a new styled fragment. That
    /// fragment is prepended to b, added to the record's header list and then filled by
    /// ProcessContent.
    /// </summary>
    internal static void SyncHeaders(Section a, Element3 b, CssStylesheet c)
    {
        HeaderFooterCollection headersFooters = a.HeadersFooters;
        Guid key = b.As().GetId();
        SyncState state;
        lock (syncRoot)
        {
            states.TryGetValue(key, out state);
        }

        // Each clone is prepended in turn, so the last recorded fragment ends up first among them.
        if (headersFooters.Count == 0)
        {
            if (state == null)
            {
                return;
            }

            lock (syncRoot)
            {
                foreach (FragmentElement item in state.GetHeaders())
                {
                    Element3 clone = item.DeepClone();
                    b.PrependElement<Element3>(clone);
                }
            }

            return;
        }

        if (state == null)
        {
            // Checks the dictionary again inside the lock, because another thread may have added
            // the record since the first unlocked lookup.
            lock (syncRoot)
            {
                if (!states.TryGetValue(key, out state))
                {
                    state = new SyncState();
                    states.Add(key, state);
                }
            }
        }

        foreach (HeaderFooter headerFooter in headersFooters)
        {
            if (headerFooter == null)
            {
                continue;
            }

            HeaderFooterType headerFooterType = headerFooter.HeaderFooterType;
            // Created before the switch, so an entry of a type not named in the cases still gets
            // its content processed into a fragment that is never attached or recorded.
            FragmentElement fragment = new FragmentElement();
            switch (headerFooterType)
            {
                case HeaderFooterType.HeaderEven:
                case HeaderFooterType.HeaderPrimary:
                case HeaderFooterType.FooterEven:
                case HeaderFooterType.HeaderFirst:
                case HeaderFooterType.FooterFirst:
                    {
                        continue;
                    }
                case HeaderFooterType.FooterPrimary:
                    {
                        DeclarationBlock e = new DeclarationBlock(new DeclarationCollection(new CssDeclaration2(StringResolver.Resolve(-1069178389), StringResolver.Resolve(-1069178377))));
                        fragment.GetAttributes().Add(e);
                        b.PrependElement<FragmentElement>(fragment);
                        lock (syncRoot)
                        {
                            // Records the same instance that ProcessContent fills just after this,
                            // so a later DeepClone replay includes the processed content.
                            state.GetHeaders().Add(fragment);
                        }
                        break;
                    }
            }

            ProcessContent(headerFooter, fragment, c);
        }
    }


    /// <summary>
    /// Follows the same steps as SyncHeaders, but only a HeaderPrimary entry creates a fragment,
    /// which is recorded in the footer list. Unlike SyncHeaders, a header/footer type not named in
    /// the switch throws ArgumentOutOfRangeException here.
    /// </summary>
    internal static void SyncFooters(Section a, Element3 b, CssStylesheet c)
    {
        HeaderFooterCollection headersFooters = a.HeadersFooters;
        Guid key = b.As().GetId();
        SyncState state;
        lock (syncRoot)
        {
            states.TryGetValue(key, out state);
        }

        if (headersFooters.Count == 0)
        {
            if (state == null)
            {
                return;
            }

            lock (syncRoot)
            {
                foreach (FragmentElement item in state.GetFooters())
                {
                    Element3 clone = item.DeepClone();
                    b.PrependElement<Element3>(clone);
                }
            }

            return;
        }

        if (state == null)
        {
            lock (syncRoot)
            {
                if (!states.TryGetValue(key, out state))
                {
                    state = new SyncState();
                    states.Add(key, state);
                }
            }
        }

        foreach (HeaderFooter headerFooter in headersFooters)
        {
            if (headerFooter == null)
            {
                continue;
            }

            HeaderFooterType headerFooterType = headerFooter.HeaderFooterType;
            FragmentElement fragment = new FragmentElement();
            switch (headerFooterType)
            {
                case HeaderFooterType.HeaderEven:
                case HeaderFooterType.FooterEven:
                case HeaderFooterType.FooterPrimary:
                case HeaderFooterType.HeaderFirst:
                case HeaderFooterType.FooterFirst:
                    {
                        continue;
                    }
                case HeaderFooterType.HeaderPrimary:
                    {
                        DeclarationBlock e = new DeclarationBlock(new DeclarationCollection(new CssDeclaration2(StringResolver.Resolve(-1069178389), StringResolver.Resolve(-1069178470))));
                        fragment.GetAttributes().Add(e);
                        b.PrependElement<FragmentElement>(fragment);
                        lock (syncRoot)
                        {
                            state.GetFooters().Add(fragment);
                        }
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069178451), headerFooterType,
                        StringResolver.Resolve(-1069175338));
            }

            ProcessContent(headerFooter, fragment, c);
        }
    }


    /// <summary>
    /// Copies one header into c only when GetHeader finds one and it has child nodes, so a missing
    /// or empty header leaves c unchanged.
    /// </summary>
    internal static void CopyHeader(Section a, int b, FragmentElement c, CssStylesheet d)
    {
        HeaderFooter headerFooter = GetHeader(a, b);
        if (headerFooter == null || !headerFooter.HasChildNodes)
        {
            return;
        }

        AppendHeaderFooter(c, headerFooter, d, b);
    }


    internal static void CopyFooter(Section a, int b, FragmentElement c, CssStylesheet d)
    {
        HeaderFooter headerFooter = GetFooter(a, b);
        if (headerFooter == null || !headerFooter.HasChildNodes)
        {
            return;
        }

        AppendHeaderFooter(c, headerFooter, d, b);
    }


    /// <summary>
    /// Prepends a fresh fragment to a and tags it with a class name built from a header or footer
    /// format and the index d, so each copy can be styled on its own. The header's children are
    /// then converted into that fragment.
    /// </summary>
    private static void AppendHeaderFooter(Element3 a, HeaderFooter b, CssStylesheet c, int d)
    {
        FragmentElement fragment = a.PrependElement(new FragmentElement());
        string text = b.IsHeader ? string.Format(StringResolver.Resolve(-1069178555), d) : string.Format(StringResolver.Resolve(-1069178442), d);
        fragment.GetAttributes().GetClassNames().Add(text);
        NodeCollectionProcessor.ProcessNodes(b.ChildNodes, fragment, c);
    }


    /// <summary>
    /// Returns the first section entry that the cached header predicate accepts, or null when none
    /// matches. The delegate is created on first use and stored in PredicateCache, so later calls
    /// reuse it.
    /// </summary>
    internal static HeaderFooter GetHeader(Section a, int b)
    {
        return CollectionHelpers.FindInArray(a.HeadersFooters.ToArray(),
            PredicateCache.headerPredicate ?? (PredicateCache.headerPredicate = new Predicate<HeaderFooter>(PredicateCache.instance.MatchHeader)), null);
    }


    private static HeaderFooter GetFooter(Section a, int b)
    {
        return CollectionHelpers.FindInArray(a.HeadersFooters.ToArray(),
            PredicateCache.footerPredicate ?? (PredicateCache.footerPredicate = new Predicate<HeaderFooter>(PredicateCache.instance.MatchFooter)), null);
    }


    /// <summary>
    /// Before converting, each child may lose the first descendant of node type 18 that the cached
    /// node predicate accepts. Removing it changes the source document's child nodes, not a copy.
    /// Nulls are skipped, and then all children of a are converted into b.
    /// </summary>
    private static void ProcessContent(CompositeNode a, Element3 b, CssStylesheet c)
    {
        NodeCollection childNodes = a.ChildNodes;
        foreach (CompositeNode item in childNodes)
        {
            if (item == null)
            {
                continue;
            }

            Node first = CollectionHelpers.FindInArray(item
                .GetChildNodes((NodeType) 18, false).ToArray(),
                PredicateCache.nodePredicate ?? (PredicateCache.nodePredicate = new Predicate<Node>(PredicateCache.instance.MatchNode)), null);
            if (first != null)
            {
                // Removes the node from the grandchild level, not from the collection being
                // enumerated, so the foreach over childNodes is not disturbed.
                item.ChildNodes.Remove(first);
            }
        }

        NodeCollectionProcessor.ProcessNodes(childNodes, b, c);
    }

    private sealed partial class SyncState
    {

        /// <summary>
        /// Both lists start empty, so GetHeaders and GetFooters return a list from the moment a
        /// record is created.
        /// </summary>
        internal SyncState()
        {
            this.SetFooters(new System.Collections.Generic.List<FragmentElement>());
            this.SetHeaders(new System.Collections.Generic.List<FragmentElement>());
        }
    }

    [System.Serializable]
    private sealed partial class PredicateCache
    {
        /// <summary>
        /// Lazily filled delegate slots shared by every call. Each one wraps a method on the single
        /// instance below.
        /// </summary>
        public static Predicate<HeaderFooter> headerPredicate;

        public static Predicate<HeaderFooter> footerPredicate;

        public static Predicate<Node> nodePredicate;

        public static readonly PredicateCache instance = new PredicateCache();

        public PredicateCache()
        {
        }
    }
}

/// <summary>
/// A Stream that passes positioning, length and flushing straight to an inner stream. Read and
/// Write always throw NotSupportedException, so byte access has to go through subclasses or
/// ToBytes.
/// </summary>
internal abstract class StreamWrapper : Stream
{
    protected Stream inner;

    protected StreamWrapper(Stream a)
    {
        this.inner = a;
    }

    /// <summary>
    /// Hands the whole inner stream to TagCodes.ToByteArray and does not go through this wrapper's
    /// own Read.
    /// </summary>
    public byte[] ToBytes()
    {
        return TagCodes.ToByteArray(this.inner);
    }

    public override void Flush()
    {
        this.inner.Flush();
    }

    public override long Seek(long a, SeekOrigin b)
    {
        return this.inner.Seek(a, b);
    }

    public override void SetLength(long a)
    {
        this.inner.SetLength(a);
    }


    public override bool CanSeek
    {
        get { return this.inner.CanSeek; }
    }

    public override long Length
    {
        get { return this.inner.Length; }
    }

    public override long Position
    {
        get { return this.inner.Position; }
        set { this.inner.Position = value; }
    }


    public override int Read(byte[] a, int b, int c)
    {
        throw new NotSupportedException();
    }

    public override void Write(byte[] a, int b, int c)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Closes and disposes the inner stream only on an explicit Dispose. On the finalizer path (a
    /// is false) it leaves the inner stream alone, because that managed object may already have
    /// been finalized.
    /// </summary>
    protected override void Dispose(bool a)
    {
        if (!a)
        {
            return;
        }

        this.inner.Close();
        this.inner.Dispose();
    }
}

internal static class ArrayUtil
{

    /// <summary>
    /// Two references to the same array, or two nulls, count as equal, and exactly one null does
    /// not. Otherwise lengths must match, and the elements are compared in order until the first
    /// difference: for example, [1,2] and [1,3] fail at index 1.
    /// </summary>
    public static bool ArraysEqual(int[] a, int[] b)
    {
        if (a == b)
        {
            return true;
        }

        if (a == null || b == null)
        {
            return false;
        }

        if (a.Length != b.Length)
        {
            return false;
        }

        for (int i = 0; i < a.Length; ++i)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }

        return true;
    }
}

/// <summary>
/// A border-radius style list of optional lengths with one packed byte. Bits 0 and 1 hold the
/// ValueKind (0 not specified, 1 corner, 2 side, 3 angle), bits 2 and 3 the corner or side, and bit
/// 4 the important marker. The angle field matters only for the Angle kind.
/// </summary>
internal sealed class BorderRadius : CssValueList, IEquatable<BorderRadius>, IEmbeddedImage, IImage
{
    private byte flags;
    private Angle angle;

    private BorderRadius(byte a, Angle b, OptionalLength c, OptionalLength d) : base(c, d)
    {
        this.flags = a;
        this.angle = b;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public bool GetCount()
    {
        return (this.flags & 16) == 16;
    }


    /// <summary>
    /// Masking with 15 clears bit 4 and keeps the kind and corner/side bits.
    /// </summary>
    public void SetImportant(bool a)
    {
        if (a)
        {
            this.flags |= 16;
            return;
        }

        this.flags &= 15;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public string GetImportantText()
    {
        return string.Format(StringResolver.Resolve(-1069052789), this.GetCount() ? StringResolver.Resolve(-1069052794) : string.Empty, StringResolver.Resolve(-1069049955));
    }


    /// <summary>
    /// Reads the low two bits. For example, flags 25 (16|8|1) gives 25 &amp; 3 = 1, the Corner
    /// kind.
    /// </summary>
    internal ValueKind GetKind()
    {
        return (ValueKind) (byte) (this.flags & 3);
    }


    /// <summary>
    /// Shifts out the kind bits and keeps two bits. With flags 25: 25 &gt;&gt; 2 = 6 and 6 &amp; 3
    /// = 2, the corner whose byte value is 2. Any kind other than Corner throws.
    /// </summary>
    internal Corner GetCorner()
    {
        if (this.GetKind() == ValueKind.Corner)
        {
            return (Corner) (byte) (this.flags >> 2 & 3);
        }

        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069052779), this.GetKind()));
    }


    private static string GetCornerName(Corner a)
    {
        switch (a)
        {
            case Corner.TopLeft:
                return StringResolver.Resolve(-1069052841);
            case Corner.TopRight:
                return StringResolver.Resolve(-1069052832);
            case Corner.BottomLeft:
                return StringResolver.Resolve(-1069052816);
            case Corner.BottomRight:
                return StringResolver.Resolve(-1069052922);
            default:
                throw new InvalidEnumArgumentException(StringResolver.Resolve(-1069052885), (int) (byte) a, a.GetType());
        }
    }


    internal Side GetSide()
    {
        if (this.GetKind() == ValueKind.Side)
        {
            return (Side) (byte) (this.flags >> 2 & 3);
        }

        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069052890), this.GetKind()));
    }


    internal Angle GetAngle()
    {
        if (this.GetKind() == ValueKind.Angle)
        {
            return this.angle;
        }

        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069051934), this.GetKind()));
    }


    /// <summary>
    /// Builds a kind-specific prefix: the angle followed by the separator, or a resolved marker
    /// plus the corner name or lowercased side name. That prefix is combined with the important
    /// text and the base list's own text through one format string.
    /// </summary>
    public override string ToString()
    {
        string str;
        if (this.GetKind() == ValueKind.Angle)
        {
            str = this.angle.SerializeDefault() + StringResolver.Resolve(-1069084250);
        }
        else if (this.GetKind() == ValueKind.Corner)
        {
            str = StringResolver.Resolve(-1069051987) + GetCornerName(this.GetCorner()) + StringResolver.Resolve(-1069084250);
        }
        else if (this.GetKind() == ValueKind.Side)
        {
            str = StringResolver.Resolve(-1069051987) + this.GetSide().ToString().ToLowerInvariant() + StringResolver.Resolve(-1069084250);
        }
        else
        {
            str = string.Empty;
        }

        return string.Format(StringResolver.Resolve(-1069051973), this.GetImportantText(), str, base.ToString());
    }


    /// <summary>
    /// Equal flags already imply the same kind, corner or side, and importance. The angle is
    /// compared only for the Angle kind, because the other kinds always store Angle.Zero. The
    /// lengths are compared by the base list.
    /// </summary>
    private static bool EqualsCore(BorderRadius a, BorderRadius b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }

        if ((object) a == null || (object) b == null)
        {
            return false;
        }

        if (a.flags != b.flags || a.GetKind() == ValueKind.Angle && a.angle != b.angle ||
            !CssValueList.AreEqual(a, b))
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// A non-BorderRadius argument gives false instead of throwing.
    /// </summary>
    private static bool EqualsCore(BorderRadius a, object b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }

        if ((object) a == null)
        {
            return false;
        }

        BorderRadius other = b as BorderRadius;
        if (other == null)
        {
            return false;
        }

        return EqualsCore(a, other);
    }


    public static bool operator ==(BorderRadius a, BorderRadius b)
    {
        return EqualsCore(a, b);
    }


    public static bool operator !=(BorderRadius a, BorderRadius b)
    {
        return !EqualsCore(a, b);
    }


    public bool Equals(BorderRadius a)
    {
        return EqualsCore(this, a);
    }


    public override bool Equals(object a)
    {
        return EqualsCore(this, a);
    }


    /// <summary>
    /// Builds a NotSpecified-kind value, which is flags 0 or just the important bit 16.
    /// </summary>
    public static BorderRadius CreateDefault(bool a, OptionalLength b, OptionalLength c)
    {
        return new BorderRadius(a ? (byte) 16 : (byte) 0, Angle.Zero, b, c);
    }


    /// <summary>
    /// Rejects corners not defined by the enum, then packs the corner above the kind bits. For
    /// example, a corner with byte value 2 and important set gives 2 &lt;&lt; 2 | 1 = 9, then 9 |
    /// 16 = 25.
    /// </summary>
    public static BorderRadius CreateCorner(bool a, Corner b, OptionalLength c, OptionalLength d)
    {
        if (!Enum.IsDefined(typeof(Corner), b))
        {
            throw new InvalidEnumArgumentException(StringResolver.Resolve(-1069052885), (int) (byte) b, b.GetType());
        }

        byte b2 = (byte) ((byte) b << 2 | 1);
        if (a)
        {
            b2 |= 16;
        }

        return new BorderRadius(b2, Angle.Zero, c, d);
    }


    public static BorderRadius CreateSide(bool a, Side b, OptionalLength c, OptionalLength d)
    {
        if (!Enum.IsDefined(typeof(Side), b))
        {
            throw new InvalidEnumArgumentException(StringResolver.Resolve(-1069062327), (int) (byte) b, b.GetType());
        }

        byte b2 = (byte) ((byte) b << 2 | 2);
        if (a)
        {
            b2 |= 16;
        }

        return new BorderRadius(b2, Angle.Zero, c, d);
    }


    /// <summary>
    /// The kind bits are 3, so GetAngle works on the result and the given angle is stored.
    /// </summary>
    public static BorderRadius CreateAngle(bool a, Angle b, OptionalLength c, OptionalLength d)
    {
        byte b2 = 3;
        if (a)
        {
            b2 |= 16;
        }

        return new BorderRadius(b2, b, c, d);
    }


    /// <summary>
    /// Needs at least two entries and throws otherwise. The SortedList returns its values in
    /// ascending key order, so the lowest-keyed length becomes the first list item, the next one
    /// the second, and the rest are appended in order.
    /// </summary>
    public static BorderRadius CreateFromList(bool a, Angle b, System.Collections.Generic.SortedList<float, OptionalLength> c)
    {
        if (c == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069052087));
        }

        if (c.Count < 2)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069052090), c.Count, StringResolver.Resolve(-1069052077));
        }

        System.Collections.Generic.IList<OptionalLength> values = c.Values;
        BorderRadius result = CreateAngle(a, b, values[0], values[1]);
        for (int i = 2; i < values.Count; ++i)
        {
            result.Append(values[i]);
        }

        return result;
    }


    /// <summary>
    /// Parses the text with CssParser and returns null when the parsed value is not a BorderRadius,
    /// because of the as cast.
    /// </summary>
    public static BorderRadius Parse(string a)
    {
        ValueItemList items = ValueItemList.Empty;
        return CssParser.ParseString(a, items) as BorderRadius;
    }

    internal enum ValueKind : byte
    {
        NotSpecified,

        Corner,

        Side,

        Angle
    }
}

/// <summary>
/// Token node for a CSS url token. A flag marks a malformed url, which makes GetParent report
/// BadUrlToken instead of UrlToken. Unlike HashTokenNode, the constructor takes the flag before the
/// name.
/// </summary>
internal sealed class UrlTokenNode : NamedDeclarationBase
{
    private readonly bool isBadUrl;

    public UrlTokenNode(TextSpan a, bool b, string c) : base(a, c)
    {
        this.isBadUrl = b;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public override CssTokenKind GetParent()
    {
        if (!this.isBadUrl)
        {
            return CssTokenKind.UrlToken;
        }

        return CssTokenKind.BadUrlToken;
    }


    public bool IsBadUrl()
    {
        return this.isBadUrl;
    }


    /// <summary>
    /// Wraps the stored name between two resolved strings.
    /// </summary>
    public override string ToString()
    {
        return StringResolver.Resolve(-1069069099) + this.GetName() + StringResolver.Resolve(-1069084235);
    }
}
