/// <summary>
/// Evaluates a named math function for a script call, using the name fixed in the constructor. Bind
/// compares that name against a chain of decoded names. Each branch applies the matching
/// System.Math method to arguments read with AsDouble, except one branch, which takes no arguments
/// and draws from this instance's own Random. The double is wrapped by the render context's text
/// content through cami, passed to cs, and then returned. A name that matches no branch throws
/// ScriptException. Two-argument branches read args[1], so a shorter array throws
/// IndexOutOfRangeException. Round uses banker's rounding, so 2.5 gives 2 and 3.5 gives 4.
/// </summary>
internal sealed class MathFunctionNode : PropertySpec
{
    private IRenderContext3 renderContext;

    private System.Random random = new System.Random();

    public MathFunctionNode(IRenderContext3 renderContext, string op, ScriptValue value) : base(value)
    {
        SetName(op);
        this.renderContext = renderContext;
    }

    public override Operand Bind(CallInfo cs, VariableScope scope, Operand[] args)
    {
        Operand result;
        if (GetName() == StringDecoder2.GetString(1580572017))
        {
            result = renderContext.GetTextContent().cami(System.Math.Abs(args[0].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580835469))
        {
            result = renderContext.GetTextContent().cami(System.Math.Asin(args[0].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580232775))
        {
            result = renderContext.GetTextContent().cami(System.Math.Atan(args[0].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580835462))
        {
            result = renderContext.GetTextContent().cami(System.Math.Atan2(args[0].AsDouble(), args[1].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580835482))
        {
            result = renderContext.GetTextContent().cami(System.Math.Ceiling(args[0].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580648217))
        {
            result = renderContext.GetTextContent().cami(System.Math.Cos(args[0].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580221367))
        {
            result = renderContext.GetTextContent().cami(System.Math.Exp(args[0].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580223626))
        {
            result = renderContext.GetTextContent().cami(System.Math.Floor(args[0].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580435878))
        {
            result = renderContext.GetTextContent().cami(System.Math.Log(args[0].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580383375))
        {
            result = renderContext.GetTextContent().cami(System.Math.Max(args[0].AsDouble(), args[1].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580650873))
        {
            result = renderContext.GetTextContent().cami(System.Math.Min(args[0].AsDouble(), args[1].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580835503))
        {
            result = renderContext.GetTextContent().cami(System.Math.Pow(args[0].AsDouble(), args[1].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580569219))
        {
            result = renderContext.GetTextContent().cami(random.NextDouble());
        }
        else if (GetName() == StringDecoder2.GetString(1580454572))
        {
            result = renderContext.GetTextContent().cami(System.Math.Round(args[0].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580652546))
        {
            result = renderContext.GetTextContent().cami(System.Math.Sin(args[0].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580571939))
        {
            result = renderContext.GetTextContent().cami(System.Math.Sqrt(args[0].AsDouble()));
        }
        else if (GetName() == StringDecoder2.GetString(1580684562))
        {
            result = renderContext.GetTextContent().cami(System.Math.Tan(args[0].AsDouble()));
        }
        else
        {
            throw new ScriptException(StringDecoder2.GetString(1580838250));
        }

        cs.__nd2a6476ea86c7374ef07e1ce(result);
        return result;
    }

    public override string ToString()
    {
        string format = StringDecoder2.GetString(1580888175);
        return string.Format(format, GetName());
    }
}
