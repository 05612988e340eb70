/*
 * Provides the operator table and shared routines that set the current scope's colour. The handler
 * array comes from a PerThreadCache whose factory is OperatorFactory.CreateOperators, and
 * GetChildren returns whatever that cache yields. TryDispatch maps pairs of operator strings to
 * the gray, RGB or CMYK setters, which read their operands through PeekDnh with the last component
 * first. SetSpaceColor instead sends its operands through the scope's current colour space and
 * transform.
 */
using System;
using System.Drawing;

[Serializable]
internal class OperatorSet : ArgumentHandler
{
    private static PerThreadCache<ArgumentHandler[]> operatorClasses = new PerThreadCache<ArgumentHandler[]>(
        new PerThreadCache<ArgumentHandler[]>.ValueFactory(OperatorFactory.Instance.CreateOperators));

    public override ArgumentHandler[] GetChildren()
    {
        return operatorClasses.GetValue();
    }

    /// <summary>
    /// Always throws with the concrete type's name appended, so this base cannot act as an operator
    /// itself.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        Type type = GetType();
        throw new Exception(StringDecoder2.GetString(1580233120) + (type != null ? type.ToString() : null));
    }

    protected internal bool TryDispatch(string op, ExecutionContext context)
    {
        // Either of two operator strings selects each colour model. Any other string returns false
        // without reading from the context.
        if (op.Equals(StringDecoder2.GetString(1580633118)) || op.Equals(StringDecoder2.GetString(1580222789)))
        {
            SetGray(context);
            return true;
        }
        else if (op.Equals(StringDecoder2.GetString(1580633129)) || op.Equals(StringDecoder2.GetString(1580292625)))
        {
            SetRgb(context);
            return true;
        }
        else if (op.Equals(StringDecoder2.GetString(1580633103)) || op.Equals(StringDecoder2.GetString(1580292651)))
        {
            SetCmyk(context);
            return true;
        }
        return false;
    }
    protected internal void SetGray(ExecutionContext context)
    {
        // Reads a single operand and converts it from float to a gray colour.
        NumericValue3 gray = context.PeekDnh();
        context.GetCurrentScope().SetColor(ColorMath2.GrayFromFloat(gray.ToSingle()));
    }
    protected internal void SetRgb(ExecutionContext context)
    {
        try
        {
            // The first value read becomes blue and the third becomes red, so the operands are
            // consumed in reverse of red-green-blue order.
            NumericValue3 blue = context.PeekDnh();
            NumericValue3 green = context.PeekDnh();
            NumericValue3 red = context.PeekDnh();
            context.GetCurrentScope().SetColor(ColorMath2.FromFloatRgb(red.ToSingle(), green.ToSingle(), blue.ToSingle()));
        }
        catch (NullReferenceException)
        {
            throw;
        }
    }
    protected internal void SetCmyk(ExecutionContext context)
    {
        // Reads four values with black first and cyan last, then blends them over white to produce
        // the colour.
        NumericValue3 black = context.PeekDnh();
        NumericValue3 yellow = context.PeekDnh();
        NumericValue3 magenta = context.PeekDnh();
        NumericValue3 cyan = context.PeekDnh();
        context.GetCurrentScope().SetColor(ColorMath2.BlendOverWhiteFloat(cyan.ToSingle(), magenta.ToSingle(), yellow.ToSingle(), black.ToSingle()));
    }
    protected internal bool SetSpaceColor(string op, ExecutionContext context)
    {
        // A transform must already be set on the scope; without one this throws before any operand
        // is read.
        ColorTransform5 transform = context.GetCurrentScope().GetColorTransform();
        if (transform == null)
        {
            throw new Exception(StringDecoder2.GetString(1580222814));
        }
        if (op.Equals(StringDecoder2.GetString(1580222721)))
        {
            NumericValue3 value = context.PeekDnh();
            // The cast assumes FromOperands built a ColorTransform4 for this operator string; any
            // other space type throws InvalidCastException.
            Color color = ((ColorTransform4)context.GetCurrentScope().GetColorSpace()).ComputeColor(new double[] { value.ToDouble() }, transform, context);
            context.GetCurrentScope().SetColor(color);
            return true;
        }
        else if (op.Equals(StringDecoder2.GetString(1580222737)))
        {
            // Three operands are read in reverse, so the value read last fills the first slot of
            // the input array.
            NumericValue3 third = context.PeekDnh();
            NumericValue3 second = context.PeekDnh();
            NumericValue3 first = context.PeekDnh();
            Color color = ((CurveColorConverter)context.GetCurrentScope().GetColorSpace()).ComputeColor(new double[] { first.ToDouble(), second.ToDouble(), third.ToDouble() }, transform, context);
            context.GetCurrentScope().SetColor(color);
            return true;
        }
        // Any operator string other than the two above throws.
        throw new Exception(StringDecoder2.GetString(1580222755));
    }

    [Serializable]
    private sealed class OperatorFactory
    {
        public static readonly OperatorFactory Instance = new OperatorFactory();

        /// <summary>
        /// Each call returns a new array of new handler instances; the cache decides how often this
        /// runs.
        /// </summary>
        internal ArgumentHandler[] CreateOperators()
        {
            ArgumentHandler[] operatorClasses = new ArgumentHandler[] {
new ExecutableItem(), new ApplyOperation(), new AddFormatAction(), new StackItemOperation(), new EnableFlagAction(), new CommitAction(), new DupOp(), new WriteValueOperation(),
new PassThroughFilter2(), new TypeBinding(), new ClearSelectionCommand(), new ReadSspCommand(), new StatusReplyHandler(), new TypeListHandler(), new IntegerPushOperator(),
new ValueWriterSerializer(), new MarkOperation(), new TypeFilter(), new BoolPushOperation(), new StoreValueOperation(), new FloatArrayWithCountState(), new SerializationGuard(),
new TextMessageHandler(), new DrawOperator(), new FloatArrayState(), new SerializableTypeHandler(), new FloatArrayConverter(), new SetColorOperation(), new ColorApplier(),
new ResourceFormatter(), new FloatSeriesWriter(), new FourPartCodec(), new ScaleState() };
            return operatorClasses;
        }
    }
}
