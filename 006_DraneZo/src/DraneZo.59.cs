/*
 * Collects several small internal helpers that share no state. RemoteCache hands almost every
 * operation to an invoker from RuntimeHost, passing a key string and an argument array whose first
 * entry is the instance; only its two read-and-reset getters work on fields directly, under locks.
 * RewriterWrapper forwards each Rewrite call to a visitor built by RewriterFactory.
 * LineCapAttribute, ParameterReader and FloatArrayAttribute read values from attributes, tokens or
 * text and later write them to a graphics writer or a result sink. ResourceRefs copies fixed
 * object-table entries into fields, and ValidationHandler only throws when an argument's
 * expression is invalid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Numeric source whose setters, array accessors and setup run inside the invoker, while
/// GetDecimalValue and GetLongValue read slot 0 of their totals and clear it.
/// </summary>
internal sealed class RemoteCache : INumericValueSource
{
    private static readonly INumericValueSource instance;
    /// <summary>
    /// Slot 0 holds the running decimal total; it is read and reset only while decimalLock is held.
    /// </summary>
    private decimal[] decimalTotals;
    /// <summary>
    /// Slot 0 of its array holds the long total, guarded by longLock in GetLongValue.
    /// </summary>
    private AtomicValue<long> longTotals;
    private readonly object longLock;
    private readonly object decimalLock;
    /// <summary>
    /// Filled in by InitializeFields together with firstLock, before InitializeInstance runs.
    /// </summary>
    private AtomicValue<long> firstCounter;
    private readonly object firstLock;
    /// <summary>
    /// The attribute's arguments (scale 0, positive sign, high and middle words 0, low word 100)
    /// describe the constant 100.
    /// </summary>
    [DecimalConstant(0, 0, 0u, 0u, 100u)]
    private static readonly DecimalScale Hundred;
    private AtomicValue<long> secondCounter;
    private AtomicValue<long> thirdCounter;
    private AtomicValue<int> intCounter;
    private object secondLock;
    private object thirdLock;
    private AtomicValue<long> fourthCounter;
    private object fourthLock;
    private AtomicValue<long> fifthCounter;
    private object fifthLock;

    /// <summary>
    /// Fields are filled before InitializeInstance, so they already hold their values when the
    /// instance is handed to the invoker.
    /// </summary>
    private RemoteCache()
    {
        InitializeFields(ref decimalTotals, ref longTotals, ref longLock, ref decimalLock, ref firstCounter, ref firstLock);
        InitializeInstance();
    }

    /// <summary>
    /// Runs once, before the type is first used; it passes no arguments, so its work can touch only
    /// static state.
    /// </summary>
    static RemoteCache()
    {
        Invoker invoker = RuntimeHost.GetInvoker();
        Stream code = RuntimeHost.GetCodeStream();
        invoker.Execute(code, "MGd;J=&r=g", null);
    }

    /// <summary>
    /// The result of Evaluate is cast to the interface; a non-null object of another type throws
    /// InvalidCastException.
    /// </summary>
    public static INumericValueSource Create()
    {
        return (INumericValueSource)RuntimeHost.GetInvoker().Evaluate(RuntimeHost.GetCodeStream(), "9N\"_a=&r=h", null);
    }

    /// <summary>
    /// Every public getter follows this pattern: the instance goes in slot 0, Evaluate runs the
    /// keyed routine, and its result is cast to the declared return type.
    /// </summary>
    public long[] GetLongArray()
    {
        object[] args = new object[] { this };
        return (long[])RuntimeHost.GetInvoker().Evaluate(RuntimeHost.GetCodeStream(), "ohnX`=&r=h", args);
    }

    /// <summary>
    /// Execute returns nothing; slot 0 is the instance and slot 1 the new value, the layout every
    /// setter below also uses.
    /// </summary>
    private void SetLongArray(long[] values)
    {
        object[] args = new object[] { this, values };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "%oQ8$=&r=j", args);
    }

    public long[] GetSecondLongArray()
    {
        object[] args = new object[] { this };
        return (long[])RuntimeHost.GetInvoker().Evaluate(RuntimeHost.GetCodeStream(), "6;gZW=&r=i", args);
    }

    private void SetSecondLongArray(long[] values)
    {
        object[] args = new object[] { this, values };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "l;CJU=&r=j", args);
    }

    public int[] GetIntArray()
    {
        object[] args = new object[] { this };
        return (int[])RuntimeHost.GetInvoker().Evaluate(RuntimeHost.GetCodeStream(), "k#,&Q=&r=T", args);
    }

    private void SetIntArray(int[] values)
    {
        object[] args = new object[] { this, values };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "APuB%=&r=U", args);
    }

    public object GetObjectValueAlt()
    {
        object[] args = new object[] { this };
        return RuntimeHost.GetInvoker().Evaluate(RuntimeHost.GetCodeStream(), "j\\erP=&r=U", args);
    }

    private void SetObjectValueAlt(object value)
    {
        object[] args = new object[] { this, value };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), ">Z+Eq=&r=O", args);
    }

    public object GetObjectValueThird()
    {
        object[] args = new object[] { this };
        return RuntimeHost.GetInvoker().Evaluate(RuntimeHost.GetCodeStream(), "8lAM_=&r=V", args);
    }

    private void SetObjectValueThird(object value)
    {
        object[] args = new object[] { this, value };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "$W9hu=&r=O", args);
    }

    public long[] GetThirdLongArray()
    {
        object[] args = new object[] { this };
        return (long[])RuntimeHost.GetInvoker().Evaluate(RuntimeHost.GetCodeStream(), "02bYD=&r=i", args);
    }

    private void SetThirdLongArray(long[] values)
    {
        object[] args = new object[] { this, values };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "78cuZ=&r=S", args);
    }

    public object GetObjectValueFourth()
    {
        object[] args = new object[] { this };
        return RuntimeHost.GetInvoker().Evaluate(RuntimeHost.GetCodeStream(), "02bYD=&r=V", args);
    }

    private void SetObjectValueFourth(object value)
    {
        object[] args = new object[] { this, value };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "nkr=]=&r=O", args);
    }

    public long[] GetFourthLongArray()
    {
        object[] args = new object[] { this };
        return (long[])RuntimeHost.GetInvoker().Evaluate(RuntimeHost.GetCodeStream(), "YYn=p=&r=i", args);
    }

    private void SetFourthLongArray(long[] values)
    {
        object[] args = new object[] { this, values };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "+Au'5=&r=S", args);
    }

    public object GetObjectValueFifth()
    {
        object[] args = new object[] { this };
        return RuntimeHost.GetInvoker().Evaluate(RuntimeHost.GetCodeStream(), "KMkZD=&r=V", args);
    }

    private void SetObjectValueFifth(object value)
    {
        object[] args = new object[] { this, value };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "K2YWD=&r<k", args);
    }

    /// <summary>
    /// The unboxing cast needs a boxed long exactly; a boxed int or other numeric type throws
    /// InvalidCastException.
    /// </summary>
    private long LoadLongValue()
    {
        object[] args = new object[] { this };
        return (long)RuntimeHost.GetInvoker().Evaluate(RuntimeHost.GetCodeStream(), "d8Nn==&r<f", args);
    }

    private void StoreLongValue(long value)
    {
        // The long is boxed into the argument array, so the invoker gets a copy, not the caller's
        // variable.
        object[] args = new object[] { this, value };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "n5E1\\=&r<q", args);
    }

    public void SetDecimalValue(decimal value)
    {
        object[] args = new object[] { this, value };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "bYqA8=&r<l", args);
    }

    public void SetLongValue(long value)
    {
        object[] args = new object[] { this, value };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "4B#*R=&r<s", args);
    }

    /// <summary>
    /// The check flag goes in slot 2, after the instance and the value.
    /// </summary>
    public void SetLongValueChecked(long value, bool check)
    {
        object[] args = new object[] { this, value, check };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "3E&dO=&r<n", args);
    }

    public void SetDecimalValueChecked(decimal value, bool check)
    {
        object[] args = new object[] { this, value, check };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), ":fC4f=&r=?", args);
    }

    /// <summary>
    /// Returns the total and zeroes it in one step under decimalLock, so two callers can never both
    /// receive the same amount. Example: with 12.5 stored, the first call returns 12.5 and the next
    /// returns 0 unless something was added in between. A null or empty decimalTotals throws.
    /// </summary>
    public decimal GetDecimalValue()
    {
        decimal value;
        lock (decimalLock)
        {
            value = decimalTotals[0];
            decimalTotals[0] = 0m;
        }
        return value;
    }

    /// <summary>
    /// GetArray is called twice under the same lock; the reset reaches the stored total only if
    /// both calls return the same array. It reads and clears like GetDecimalValue, so a total of 40
    /// is returned once and later calls return 0.
    /// </summary>
    public long GetLongValue()
    {
        long value = 0L;
        lock (longLock)
        {
            value = longTotals.GetArray()[0];
            longTotals.GetArray()[0] = 0L;
        }
        return value;
    }

    /// <summary>
    /// Ref parameters cannot be stored by reference in an object array, so their values are copied
    /// in, the invoker may replace array entries, and the finally block copies them back. Because
    /// the copy-back is in finally, anything the invoker wrote before throwing still reaches the
    /// fields before the exception propagates.
    /// </summary>
    private static void InitializeFields(ref decimal[] totals, ref AtomicValue<long> longValues, ref object longSync, ref object decimalSync, ref AtomicValue<long> counter, ref object counterSync)
    {
        object[] args = new object[6];
        args[0] = totals;
        args[1] = longValues;
        args[2] = longSync;
        args[3] = decimalSync;
        args[4] = counter;
        args[5] = counterSync;
        Invoker invoker = RuntimeHost.GetInvoker();
        Stream code = RuntimeHost.GetCodeStream();
        try
        {
            invoker.Execute(code, "8lAM_=&r=l", args);
        }
        finally
        {
            totals = (decimal[])args[0];
            longValues = (AtomicValue<long>)args[1];
            longSync = args[2];
            decimalSync = args[3];
            counter = (AtomicValue<long>)args[4];
            counterSync = args[5];
        }
    }

    /// <summary>
    /// Gets the instance only after its fields were set by the constructor.
    /// </summary>
    private void InitializeInstance()
    {
        object[] args = new object[] { this };
        RuntimeHost.GetInvoker().Execute(RuntimeHost.GetCodeStream(), "-rNo==&r=m", args);
    }
}

internal sealed class NullRecord : DashBinderBase
{
    /// <summary>
    /// Leaves all state unchanged.
    /// </summary>
    protected override void Reset()
    {
    }
}

/// <summary>
/// Forwards all five Rewrite overloads to one visitor that RewriterFactory builds from this
/// wrapper.
/// </summary>
internal sealed class RewriterWrapper : RewriterBase, IObjectVisitor
{
    private readonly RewriterBase inner;
    private readonly IObjectVisitor visitor;

    /// <summary>
    /// With no argument the wrapper is its own inner rewriter.
    /// </summary>
    public RewriterWrapper()
    {
        inner = this;
        visitor = RewriterFactory.Create<RewriterWrapper>(this);
    }

    private RewriterWrapper(RewriterBase rewriter)
    {
        inner = rewriter;
        visitor = RewriterFactory.Create<RewriterWrapper>(this);
    }

    /// <summary>
    /// The constraint needs a type that is both a RewriterBase and an IObjectVisitor; the given
    /// rewriter is kept in inner, while the visitor is still built from the new wrapper.
    /// </summary>
    public static IObjectVisitor Wrap<TRewriter>(TRewriter rewriter) where TRewriter : RewriterBase, IObjectVisitor
    {
        return new RewriterWrapper(rewriter);
    }

    public object Rewrite(StatementNode node)
    {
        return visitor.Rewrite(node);
    }

    public object Rewrite(QueryNode node)
    {
        return visitor.Rewrite(node);
    }

    public object Rewrite(TypeNode node)
    {
        return visitor.Rewrite(node);
    }

    public object Rewrite(ClauseNode node)
    {
        return visitor.Rewrite(node);
    }

    public object Rewrite(LiteralNode node)
    {
        return visitor.Rewrite(node);
    }
}

internal sealed class LineCapAttribute : AttributeBase
{
    private Attribute2 lineCap;

    /// <summary>
    /// Does nothing while no line-cap attribute is stored; otherwise its integer is turned into a
    /// LineCapValue and applied to the writer's buffer state, which needs a writer that also
    /// implements IBufferedWriter or the cast throws.
    /// </summary>
    public override void WriteTo(IGraphicsStateWriter2 writer)
    {
        if (lineCap != null)
        {
            int style = AttributeBase.GetIntValue(lineCap);
            LineCapValue value = LineCapFactory.FromInt(style);
            ((IBufferedWriter)writer).GetBufferState().ApplyLineCap(value);
        }
    }

    public override string Key()
    {
        // Uses code 113, the same tag that Write emits after the attribute.
        return AttributeBase.GetName(113);
    }

    public override void Write(DataWriter writer)
    {
        // The attribute is written before the tag.
        AttributeBase.WriteAttribute(lineCap, writer);
        writer.WriteTag(113);
    }

    protected internal override void ReadAttribute(Attribute2 attribute)
    {
        // Only the line-cap-style attribute is kept, and a later one replaces an earlier one; all
        // other attributes are ignored.
        if (attribute.GetName() == Aspose.Pcl.Creader.Attr.AttrName.LineCapStyle)
        {
            lineCap = attribute;
        }
    }

    public Attribute2 GetLineCap()
    {
        return lineCap;
    }

    public void SetLineCap(Attribute2 attribute)
    {
        lineCap = attribute;
    }
}

/// <summary>
/// Subclasses name the expected value types in order and build a result from the floats and bools
/// collected here.
/// </summary>
internal abstract class ParameterReader
{
    protected abstract ParseResult CreateResult();

    protected abstract List<Type> GetValueTypes();

    /// <summary>
    /// These buffers grow across calls until ClearBuffers empties them.
    /// </summary>
    protected List<float> floats = new List<float>();
    protected List<bool> bools = new List<bool>();

    protected ParameterReader()
    {
    }

    internal void ClearBuffers()
    {
        floats.Clear();
        bools.Clear();
    }

    /// <summary>
    /// Moves one token ahead before each expected type and stops at the first failure without
    /// adding to the sink; values read before that failure stay in the buffers. Types other than
    /// float and bool still use up a token but read nothing.
    /// </summary>
    internal virtual bool ReadValues(TokenStream tokens, ValueSink sink)
    {
        bool ok = true;
        foreach (Type type in GetValueTypes())
        {
            tokens.MoveNext();
            if (type == typeof(float))
            {
                ok = ReadFloat(tokens);
            }
            else if (type == typeof(bool))
            {
                ok = ReadBool(tokens);
            }
            if (!ok)
            {
                return false;
            }
        }
        sink.Add(CreateResult());
        return true;
    }

    protected bool ReadBool(TokenStream tokens)
    {
        // Kind 36 stores false and kind 37 true; any other kind stores nothing and reports
        // failure.
        int kind = tokens.GetCurrent().GetStart();
        if (kind == 36)
        {
            bools.Add(false);
        }
        else if (kind == 37)
        {
            bools.Add(true);
        }
        else
        {
            return false;
        }
        return true;
    }

    protected bool ReadFloat(TokenStream tokens)
    {
        INodeList2 token = tokens.GetCurrent();
        float value;
        // Kind 17 is parsed as a float, kind 24 as a long that is then widened to float, and a bad
        // label throws FormatException.
        switch (token.GetStart())
        {
            case 17:
                value = float.Parse(token.GetLabel(), CultureSettings.Culture);
                break;
            case 24:
                value = long.Parse(token.GetLabel(), CultureSettings.Culture);
                break;
            default:
                return false;
        }
        // Looks one token ahead for an exponent (kind 15), whose label after its first character
        // is a power of ten. Example: value 3 and exponent text 2 store 300. Any other token is
        // stepped back over, so the next read starts on it.
        if (tokens.MoveNext())
        {
            token = tokens.GetCurrent();
            if (token.GetStart() == 15)
            {
                value *= (float)Math.Pow(10d, long.Parse(token.GetLabel().Substring(1), CultureSettings.Culture));
            }
            else
            {
                tokens.MoveBack();
            }
        }
        floats.Add(value);
        return true;
    }
}

/// <summary>
/// Holds a list of floats parsed from command text and passes them to the writer's context as a
/// color space.
/// </summary>
internal sealed class FloatArrayAttribute : CommandBase
{
    private float[] values;

    public override string Key()
    {
        return StringTable.Get(-259406925);
    }

    public float[] Values()
    {
        return values;
    }

    public void SetValues(float[] newValues)
    {
        values = newValues;
    }

    /// <summary>
    /// Skips the first two characters and splits the rest on a separator from StringTable, sizing
    /// the array from the token count. Text of two characters or fewer leaves values unchanged, and
    /// the method always returns 0.
    /// </summary>
    public override int Parse(string text)
    {
        if (text.Length > 2)
        {
            TokenReader reader = new TokenReader(text.Substring(2), StringTable.Get(-259406879));
            values = new float[reader.CountTokens()];
            int index = 0;
            while (reader.HasMoreTokens())
            {
                values[index++] = float.Parse(reader.NextToken(), CommandBase.NumberFormat);
            }
        }
        return 0;
    }

    public override void WriteTo(IGraphicsStateWriter2 writer)
    {
        IGraphicsContext context = writer.GetBlendMode();
        // Values may still be null here if Parse never filled them.
        context.SetColorSpace(values, false);
    }

    /// <summary>
    /// Writes the key text, each value followed by a comma, then removes the last comma and adds a
    /// semicolon. Example: two values give the key, the two formatted numbers separated by one
    /// comma, and ";". With null or empty values the result is the key plus ";".
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringTable.Get(-259406925));
        foreach (float value in values ?? new float[0])
        {
            builder.Append(FormatNumber(value, null));
            builder.Append(',');
        }
        if (values != null && values.Length > 0)
        {
            builder.Remove(builder.Length - 1, 1);
        }
        builder.Append(';');
        return builder.ToString();
    }
}

internal sealed class ResourceRefs
{
    public Reference2 TopLeft;
    public Reference2 TopRight;
    public Reference2 BottomLeft;
    public Reference2 BottomRight;
    public Reference Ascender;
    public Reference Descender;

    /// <summary>
    /// Looks up six fixed entries in the table: four become Reference2 values and the two at the
    /// end plain Reference values.
    /// </summary>
    public ResourceRefs(ObjectTable table)
    {
        TopLeft = table.GetEntry(151).ToReference2();
        TopRight = table.GetEntry(148).ToReference2();
        BottomLeft = table.GetEntry(149).ToReference2();
        BottomRight = table.GetEntry(150).ToReference2();
        Ascender = table.GetEntry(225).ToReference();
        Descender = table.GetEntry(224).ToReference();
    }
}

/// <summary>
/// Never resolves a type; it only checks argument expressions.
/// </summary>
internal sealed class ValidationHandler : ITypeResolver
{
    /// <summary>
    /// Returns false and leaves type untouched in every case; a null node is skipped, and a node
    /// whose expression is invalid throws ValidationException carrying the node's line and column.
    /// </summary>
    bool ITypeResolver.TryResolveType(ArgumentNode node, ref Type type)
    {
        if (node != null)
        {
            if (!node.GetExpression().IsValid())
            {
                throw new ValidationException(node.GetLine(), node.GetColumn(), string.Format(StringTable.Get(-258831979), node.GetExpression()));
            }
        }
        return false;
    }
}
