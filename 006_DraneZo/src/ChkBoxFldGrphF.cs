/*
 * Holds a reflection type lookup and a set of CSS value-syntax classes for a style engine. The
 * keyword syntaxes each fill a static Registry2 table once, in a static constructor, and hand it
 * back through GetValueTable. The matchers consult that table when the token's kind code is 35 and
 * defer to their base class for any other token. PropertyNode carries an integer index that is
 * parsed from text, applied to a render context and written back out as text. ListValueSyntax
 * accepts one or two values and pads a single value to two before combining.
 */
using System;

/// <summary>
/// Process-wide map from a type's FullName to the type, guarded by a lock on the dictionary itself.
/// </summary>
internal sealed class TypeRegistry2
{
    public static void RegisterType(Type type)
    {
        // A null type is ignored rather than rejected.
        if (!(type != null))
        {
            return;
        }
        lock (TypeRegistry2.types)
        {
            // The first type registered under a FullName wins, and later types with the same name
            // are skipped without error.
            if (!TypeRegistry2.types.ContainsKey(type.FullName))
            {
                TypeRegistry2.types.Add(type.FullName, type);
            }
        }
    }

    /// <summary>
    /// Returns the method at a position in the order Type.GetMethods yields; an index past the end
    /// gives null instead of throwing.
    /// </summary>
    public static System.Reflection.MethodInfo GetMethod(string typeName, int index)
    {
        Type type;
        lock (TypeRegistry2.types)
        {
            // The dictionary indexer throws KeyNotFoundException for a name that was never
            // registered.
            type = TypeRegistry2.types[typeName];
        }
        // Only the type lookup is locked, because reflection on the type needs no shared state.
        System.Reflection.MethodInfo[] methods = type.GetMethods();
        if (!(index >= methods.Length))
        {
            return methods[index];
        }
        return null;
    }

    private static System.Collections.Generic.Dictionary<string, Type> types = new System.Collections.Generic.Dictionary<string, Type>();
}

/// <summary>
/// Base for properties that store a single integer index, with -1 meaning no value.
/// </summary>
internal abstract class PropertyNode : ValueBase3
{
    public abstract bool IsImportant();

    public abstract override string Name();

    public virtual int GetValueIndex()
    {
        return this.valueIndex;
    }

    public virtual void SetValueIndex(int value)
    {
        this.valueIndex = value;
    }

    /// <summary>
    /// Skips the first two characters and parses the rest as an int, so "ab12" sets the index to
    /// 12; int.Parse throws on non-numeric text, and strings of two characters or fewer leave the
    /// index unchanged. The result is always 0.
    /// </summary>
    public override int ParseValue(string encoded)
    {
        if (encoded.Length > 2)
        {
            this.valueIndex = int.Parse(encoded.Substring(2));
        }
        return 0;
    }

    /// <summary>
    /// Does nothing unless the index lies in 0 to 32767, so the default -1 is never applied; the
    /// metrics fetched for the index are passed on together with IsImportant.
    /// </summary>
    public override void Apply(RenderContext2 context)
    {
        if (this.valueIndex >= 0 && this.valueIndex < 32768)
        {
            FontMetrics metrics = context.__n44a1b102c91f815ae024bc8d().__n0bac7cfae19aeafc4595ba1d(this.valueIndex);
            context.__nb905b5d755922750d24dffae().__n32d6d67932a436da7a7439aa(metrics, this.IsImportant());
        }
    }

    /// <summary>
    /// Appends the index and a semicolon to the given prefix, for example "f" with index 5 gives
    /// "f5;"; an unset (negative) index yields an empty string, not the prefix.
    /// </summary>
    public string AppendIndex(string code)
    {
        if (this.valueIndex >= 0)
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(code);
            stringBuilder.Append(this.valueIndex);
            stringBuilder.Append(';');
            return stringBuilder.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Starts at -1, which both Apply and AppendIndex treat as unset.
    /// </summary>
    internal int valueIndex = -1;
}

/// <summary>
/// Holds a FillKind set once at construction; only subclasses can create it.
/// </summary>
internal class ValueHolder5
{
    protected ValueHolder5(FillKind store)
    {
        this.store = store;
    }

    public FillKind GetStore()
    {
        return this.store;
    }

    private readonly FillKind store;
}

internal abstract class ValueMatcher : kqx
{
    public abstract Registry2<CssValue> GetValueTable();

    /// <summary>
    /// The table lookup uses the token text exactly as written, so matching is case-sensitive here.
    /// </summary>
    public override CssValue Match(Token4 token, ParseContext context)
    {
        if (token.__n8122039cc8f56f8135d1af73() == 35)
        {
            CssValue computedValue = this.GetValueTable().guzd(token.__nbdf3de18be5b39524ca52f8e());
            // Unknown text for this token kind is an error rather than a fall-through to the base
            // matcher.
            if (computedValue == null)
            {
                throw ErrorFactory.dwyi(token.__nbdf3de18be5b39524ca52f8e());
            }
            return computedValue;
        }
        else
        {
            return base.Match(token, context);
        }
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("CSSPrimitiveValue")]
[Priority((PriorityLevel)3)]
internal abstract class PrimitiveValue : CssValue
{
    /// <summary>
    /// Always passes 1 to the CssValue base; the primitive type code is fixed for the life of the
    /// object.
    /// </summary>
    protected PrimitiveValue(ushort primitiveType) : base(1)
    {
        this.primitiveType = primitiveType;
    }

    [DomName("primitiveType")]
    public ushort PrimitiveType
    {
        get
        {
            return this.primitiveType;
        }
    }

    [DomName("setFloatValue")]
    public abstract void SetFloatValue(ushort unitType, float floatValue);

    [DomName("getFloatValue")]
    public abstract float GetFloatValue(ushort unitType);

    public abstract void SetIntegerValue(ushort unitType, int intValue);

    public abstract int GetIntegerValue(ushort unitType);

    [DomName("setStringValue")]
    public abstract void SetStringValue(ushort stringType, string stringValue);

    [DomName("getStringValue")]
    public abstract string GetStringValue();

    [DomName("getCounterValue")]
    public abstract zbn GetCounterValue();

    [DomName("getRectValue")]
    public abstract RectBounds GetRectValue();

    [DomName("getRGBColorValue")]
    public abstract msk GetRgbColorValue();

    private readonly ushort primitiveType;
}

/// <summary>
/// The initial value is the same object as the table's first entry, so an omitted value and that
/// keyword resolve to one shared default.
/// </summary>
internal sealed class CounterValueSyntax : ColorKeywordBase
{
    public override string SyntaxName()
    {
        return StringTable5.Lookup(-844953681);
    }

    public override ValueKind3 Kind()
    {
        return (ValueKind3)130;
    }

    public override bool IsFunctional()
    {
        return true;
    }

    public override CssValue GetInitialValue()
    {
        return Registry6.Defaults.emyt;
    }

    public override Registry2<CssValue> GetValueTable()
    {
        return CounterValueSyntax.valueTable;
    }

    /// <summary>
    /// Runs once per type before first use, so every instance shares the same three-entry table.
    /// </summary>
    static CounterValueSyntax()
    {
        CounterValueSyntax.valueTable = new Registry2<CssValue>();
        CounterValueSyntax.valueTable.guzc(StringTable5.Lookup(-844725559), Registry6.Defaults.emyt);
        CounterValueSyntax.valueTable.guzc(StringTable5.Lookup(-844714816), Registry6.Defaults.emzn);
        CounterValueSyntax.valueTable.guzc(StringTable5.Lookup(-844714791), Registry6.Defaults.emzo);
    }

    private static Registry2<CssValue> valueTable;
}

/// <summary>
/// Same flow as ValueMatcher, except that the token text is lowercased before lookup.
/// </summary>
internal abstract class CaseInsensitiveMatcher2 : uxc
{
    public abstract Registry2<CssValue> GetValueTable();

    public override CssValue Match(Token4 token, ParseContext context)
    {
        if (token.__n8122039cc8f56f8135d1af73() == 35)
        {
            // ToLowerInvariant makes keywords match in any letter case without depending on the
            // current culture.
            CssValue computedValue = this.GetValueTable().guzd(token.__nbdf3de18be5b39524ca52f8e().ToLowerInvariant());
            if (computedValue == null)
            {
                // The error reports the original spelling rather than the lowercased form.
                throw ErrorFactory.dwyi(token.__nbdf3de18be5b39524ca52f8e());
            }
            return computedValue;
        }
        else
        {
            return base.Match(token, context);
        }
    }
}

/// <summary>
/// Plain pair of integers; no ordering between start and end is enforced.
/// </summary>
internal sealed class IntRange2
{
    public IntRange2(int start, int end)
    {
        this.start = start;
        this.end = end;
    }

    public int GetStart()
    {
        return this.start;
    }

    public int GetEnd()
    {
        return this.end;
    }

    private int start;

    private int end;
}

internal sealed class SingleValueSyntax : ValueTokenParser
{
    public override string SyntaxName()
    {
        return StringTable5.Lookup(-844953747);
    }

    public override ValueKind3 Kind()
    {
        return (ValueKind3)119;
    }

    public override bool IsFunctional()
    {
        return true;
    }

    public override CssValue GetInitialValue()
    {
        return Registry6.Defaults.emyt;
    }

    public override Registry2<CssValue> GetValueTable()
    {
        return SingleValueSyntax.valueTable;
    }

    /// <summary>
    /// Only one keyword is accepted, and it maps to the same default that GetInitialValue returns.
    /// </summary>
    static SingleValueSyntax()
    {
        SingleValueSyntax.valueTable = new Registry2<CssValue>();
        SingleValueSyntax.valueTable.guzc(StringTable5.Lookup(-844725559), Registry6.Defaults.emyt);
    }

    private static Registry2<CssValue> valueTable;
}

internal sealed class ListValueSyntax : ColorValueBase
{
    public override string SyntaxName()
    {
        return StringTable5.Lookup(-844957019);
    }

    public override ValueKind3 Kind()
    {
        return (ValueKind3)37;
    }

    public override bool IsFunctional()
    {
        return false;
    }

    public override CssValue GetInitialValue()
    {
        return new ValueList(new CssValue[]
        {
            Registry6.Defaults.emxn
        });
    }

    /// <summary>
    /// Matches each token in the chain with the base matcher, following the next-token link until
    /// it is null, and collects the results. More than two values throws with the list's CSS text;
    /// an empty chain yields an empty list.
    /// </summary>
    public override CssValue Match(Token4 token, ParseContext context)
    {
        ValueList list = new ValueList();
        while (token != null)
        {
            list.hbeh(base.Match(token, context));
            token = token.__n9974b8eb284b77717ada0960();
        }
        if (list.Length > 2)
        {
            throw ParseErrors.fapf(list.CSSText);
        }
        return list;
    }

    /// <summary>
    /// Expects inValue to be a ValueList; a single entry is duplicated, so [a] becomes [a, a] and
    /// the base always receives two values from one-value input.
    /// </summary>
    public override CssValue Combine(Element6 element, ParseContext context, DataType2 pseudoElement, CssStyleDeclaration declaration, CssValue inValue, int index)
    {
        ValueList list = (ValueList)inValue;
        if (list.Length == 1)
        {
            list.hbeh(list[0]);
        }
        return base.Combine(element, context, pseudoElement, declaration, list, index);
    }
}

internal sealed class ComponentValueSyntax : BaseDescriptor
{
    public override string SyntaxName()
    {
        return StringTable5.Lookup(-844736820);
    }

    public override ValueKind3 Kind()
    {
        return (ValueKind3)342;
    }

    public override bool IsFunctional()
    {
        return false;
    }

    public override CssValue GetInitialValue()
    {
        return Registry6.Defaults.emys;
    }

    public override Registry2<CssValue> GetValueTable()
    {
        return ComponentValueSyntax.valueTable;
    }

    /// <summary>
    /// One keyword, mapped to the same default returned by GetInitialValue.
    /// </summary>
    static ComponentValueSyntax()
    {
        ComponentValueSyntax.valueTable = new Registry2<CssValue>();
        ComponentValueSyntax.valueTable.guzc(StringTable5.Lookup(-844747028), Registry6.Defaults.emys);
    }

    private static Registry2<CssValue> valueTable;
}

internal sealed class NamedColorSyntax : ColorKeywordBase
{
    public override string SyntaxName()
    {
        return StringTable5.Lookup(-844704610);
    }

    public override ValueKind3 Kind()
    {
        return (ValueKind3)4;
    }

    public override bool IsFunctional()
    {
        return false;
    }

    public override CssValue GetInitialValue()
    {
        return Registry6.Defaults.emzm;
    }

    public override Registry2<CssValue> GetValueTable()
    {
        return NamedColorSyntax.valueTable;
    }

    /// <summary>
    /// Twelve keywords, filled once; the first entry is the same object GetInitialValue returns.
    /// </summary>
    static NamedColorSyntax()
    {
        NamedColorSyntax.valueTable = new Registry2<CssValue>();
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844750239), Registry6.Defaults.emzm);
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844991941), Registry6.Defaults.enag);
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844704553), Registry6.Defaults.enah);
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844704539), Registry6.Defaults.enai);
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844991982), Registry6.Defaults.enab);
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844991967), Registry6.Defaults.enac);
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844992000), Registry6.Defaults.emzz);
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844704514), Registry6.Defaults.enaa);
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844990823), Registry6.Defaults.enad);
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844991098), Registry6.Defaults.enae);
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844728025), Registry6.Defaults.enaj);
        NamedColorSyntax.valueTable.guzc(StringTable5.Lookup(-844704639), Registry6.Defaults.enaf);
    }

    private static Registry2<CssValue> valueTable;
}
