/*
 * Builds a script object that exposes numeric functions and constants under fixed names, and
 * supplies Max and Min over any number of operands. The constructor binds the owning render
 * context, then stores eighteen MathFunctionNode entries, each created with the same name as its
 * key, followed by seven numeric constants made through the context's text content. Max and Min
 * convert every argument to double and wrap the result the same way.
 */
using System;

[System.Serializable]
internal sealed class MathScope : ScriptValue
{
    /// <summary>
    /// Render context through which Max and Min reach the text content that wraps their results;
    /// set in the constructor before any entry is stored.
    /// </summary>
    private IRenderContext3 owner;

    public MathScope(IRenderContext3 context) : base(context.GetNamespaces().GetValueNode())
    {
        SetOwner(context);
        // Each function node gets the context, its own key and the same namespace value node that
        // the base constructor received.
        this[StringDecoder2.GetString(1580572017)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580572017), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580835576)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580835576), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580835469)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580835469), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580232775)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580232775), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580835462)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580835462), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580835482)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580835482), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580648217)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580648217), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580221367)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580221367), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580223626)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580223626), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580435878)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580435878), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580383375)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580383375), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580650873)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580650873), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580835503)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580835503), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580569219)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580569219), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580454572)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580454572), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580652546)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580652546), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580571939)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580571939), context.GetNamespaces().GetValueNode());
        this[StringDecoder2.GetString(1580684562)] = (Operand)new MathFunctionNode(context, StringDecoder2.GetString(1580684562), context.GetNamespaces().GetValueNode());
        // The constants, in order, are e, ln 2, ln 10, log base 2 of e, π, √0.5 and √2, each
        // computed once at construction.
        this[StringDecoder2.GetString(1580565802)] = (Operand)context.GetTextContent().cami(2.718281828459045);
        this[StringDecoder2.GetString(1580835489)] = (Operand)context.GetTextContent().cami(System.Math.Log(2d));
        this[StringDecoder2.GetString(1580835515)] = (Operand)context.GetTextContent().cami(System.Math.Log(10d));
        // Math.Log(e, 2) is log base 2 of e, about 1.4427, the reciprocal of ln 2.
        this[StringDecoder2.GetString(1580838220)] = (Operand)context.GetTextContent().cami(System.Math.Log(2.718281828459045, 2d));
        this[StringDecoder2.GetString(1581219711)] = (Operand)context.GetTextContent().cami(3.141592653589793);
        this[StringDecoder2.GetString(1580838208)] = (Operand)context.GetTextContent().cami(System.Math.Sqrt(0.5));
        this[StringDecoder2.GetString(1580838230)] = (Operand)context.GetTextContent().cami(System.Math.Sqrt(2d));
    }

    public IRenderContext3 Owner()
    {
        return owner;
    }

    public void SetOwner(IRenderContext3 value)
    {
        owner = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetLabel()
    {
        return StringDecoder2.GetString(1580443982);
    }

    /// <summary>
    /// With no arguments it returns a fixed entry from the text content instead of a number.
    /// Otherwise it seeds with the first argument and folds Math.Max over all of them, the first
    /// one again included, which leaves the result unchanged: for 3, 7 and 5 it goes 3, 3, 7, 7 and
    /// returns 7. Math.Max returns NaN when either input is NaN, so one NaN argument makes the
    /// result NaN.
    /// </summary>
    public Operand Max(ScriptValue scope, Operand[] args)
    {
        if (args.Length == 0)
        {
            return Owner().GetTextContent()[StringDecoder2.GetString(1580890164)];
        }
        double result = args[0].AsDouble();
        foreach (Operand arg in args)
        {
            result = System.Math.Max(arg.AsDouble(), result);
        }
        return Owner().GetTextContent().cami(result);
    }

    /// <summary>
    /// Works like Max but uses Math.Min and its own fixed entry for the empty case; for 3, 7 and 5
    /// it returns 3.
    /// </summary>
    public Operand Min(ScriptValue scope, Operand[] args)
    {
        if (args.Length == 0)
        {
            return Owner().GetTextContent()[StringDecoder2.GetString(1580890332)];
        }
        double result = args[0].AsDouble();
        foreach (Operand arg in args)
        {
            result = System.Math.Min(arg.AsDouble(), result);
        }
        return Owner().GetTextContent().cami(result);
    }
}
