/*
 * Centralizes how the program raises errors, so a call site needs only one method call. Most
 * helpers pair a fixed numeric code with two strings from StringDecoder2.GetString and an empty
 * argument array. The rest throw ArgumentException or one of several dedicated exception types
 * with a formatted message. The Create variants build the same DomException without throwing it,
 * so the caller decides when to throw. ConditionalNode is an immutable three-child expression
 * node: Update rebuilds it only when a child differs by reference, Rewrite hands its children to
 * an enumerator, and Accept dispatches to a visitor.
 */
using System;
using System.Collections.Concurrent;
internal static partial class ThrowHelper
{
    /// <summary>
    /// The generic return type lets a call stand where a value of type T is expected, though the
    /// method always throws before returning.
    /// </summary>
    public static T ThrowArgument<T>(string message)
    {
        throw new System.ArgumentException(message);
    }
    public static void ThrowArgument(string message)
    {
        throw new System.ArgumentException(message);
    }
    /// <summary>
    /// The second argument goes to ArgumentException's paramName, so the exception's ParamName
    /// reports which parameter was rejected.
    /// </summary>
    public static void ThrowArgumentPair(string message, string paramName)
    {
        throw new System.ArgumentException(message, paramName);
    }
    /// <summary>
    /// Each numbered helper passes its code, then two decoded strings, then an empty argument
    /// array, so nothing is substituted into the message.
    /// </summary>
    public static void ThrowError52()
    {
        RaiseError((ushort)52, StringDecoder2.GetString(1580423871), StringDecoder2.GetString(1580360754), System.Array.Empty<object>());
    }
    public static void ThrowError1()
    {
        RaiseError((ushort)1, StringDecoder2.GetString(1580360843), StringDecoder2.GetString(1580360854), System.Array.Empty<object>());
    }
    public static void ThrowError2()
    {
        RaiseError((ushort)2, StringDecoder2.GetString(1580361566), StringDecoder2.GetString(1580361569), System.Array.Empty<object>());
    }
    public static void ThrowError3()
    {
        RaiseError((ushort)3, StringDecoder2.GetString(1580361524), StringDecoder2.GetString(1580361688), System.Array.Empty<object>());
    }
    public static void ThrowError4()
    {
        RaiseError((ushort)4, StringDecoder2.GetString(1580361600), StringDecoder2.GetString(1580361643), System.Array.Empty<object>());
    }
    public static void ThrowError5()
    {
        RaiseError((ushort)5, StringDecoder2.GetString(1580361309), StringDecoder2.GetString(1580361313), System.Array.Empty<object>());
    }
    public static void ThrowError6()
    {
        RaiseError((ushort)6, StringDecoder2.GetString(1580361239), StringDecoder2.GetString(1580361278), System.Array.Empty<object>());
    }
    public static void ThrowError7()
    {
        RaiseError((ushort)7, StringDecoder2.GetString(1580361359), StringDecoder2.GetString(1580361390), System.Array.Empty<object>());
    }
    public static void ThrowError8()
    {
        RaiseError((ushort)8, StringDecoder2.GetString(1580360004), StringDecoder2.GetString(1580360016), System.Array.Empty<object>());
    }
    /// <summary>
    /// The generic form lets a call sit in a return or assignment; default(T) is reached only if
    /// the RaiseError call comes back.
    /// </summary>
    public static T ThrowError9<T>()
    {
        RaiseError((ushort)9, StringDecoder2.GetString(1580359944), StringDecoder2.GetString(1580359952), System.Array.Empty<object>());
        return default(T);
    }
    public static void ThrowError9()
    {
        RaiseError((ushort)9, StringDecoder2.GetString(1580359944), StringDecoder2.GetString(1580359952), System.Array.Empty<object>());
    }
    public static void ThrowError10()
    {
        RaiseError((ushort)10, StringDecoder2.GetString(1580360142), StringDecoder2.GetString(1580360144), System.Array.Empty<object>());
    }
    /// <summary>
    /// Uses the same code 11 and the same first decoded string as ThrowError11Default, but takes
    /// the caller's format and arguments instead of the stored message.
    /// </summary>
    public static void ThrowError11(string format, object[] args)
    {
        RaiseError((ushort)11, StringDecoder2.GetString(1580360177), format, args);
    }
    public static void ThrowError11Default()
    {
        RaiseError((ushort)11, StringDecoder2.GetString(1580360177), StringDecoder2.GetString(1580360089), System.Array.Empty<object>());
    }
    /// <summary>
    /// Builds the same exception that ThrowError12 raises but returns it unthrown, so it can be
    /// stored or thrown later.
    /// </summary>
    public static DomException CreateError12()
    {
        return CreateError((ushort)12, StringDecoder2.GetString(1580360112), StringDecoder2.GetString(1580359746), System.Array.Empty<object>());
    }
    public static void ThrowError12()
    {
        RaiseError((ushort)12, StringDecoder2.GetString(1580360112), StringDecoder2.GetString(1580359746), System.Array.Empty<object>());
    }
    public static void ThrowError13()
    {
        RaiseError((ushort)13, StringDecoder2.GetString(1580359689), StringDecoder2.GetString(1580359726), System.Array.Empty<object>());
    }
    public static void ThrowError14()
    {
        RaiseError((ushort)14, StringDecoder2.GetString(1580359896), StringDecoder2.GetString(1580359911), System.Array.Empty<object>());
    }
    public static void ThrowError15()
    {
        RaiseError((ushort)15, StringDecoder2.GetString(1580359849), StringDecoder2.GetString(1580359856), System.Array.Empty<object>());
    }
    public static void ThrowError16()
    {
        RaiseError((ushort)16, StringDecoder2.GetString(1580360700), StringDecoder2.GetString(1580360586), System.Array.Empty<object>());
    }
    public static void ThrowError17()
    {
        RaiseError((ushort)17, StringDecoder2.GetString(1580360374), StringDecoder2.GetString(1580363102), System.Array.Empty<object>());
    }
    public static void ThrowError18()
    {
        RaiseError((ushort)18, StringDecoder2.GetString(1580363121), StringDecoder2.GetString(1580363037), System.Array.Empty<object>());
    }
    /// <summary>
    /// Caller-formatted variant of code 19; the Default helpers below use a stored message instead
    /// of the caller's format.
    /// </summary>
    public static void ThrowError19(string format, object[] args)
    {
        RaiseError((ushort)19, StringDecoder2.GetString(1580363068), format, args);
    }
    public static void ThrowError19Default()
    {
        RaiseError((ushort)19, StringDecoder2.GetString(1580363068), StringDecoder2.GetString(1580363209), System.Array.Empty<object>());
    }
    public static DomException CreateError19Default()
    {
        return CreateError((ushort)19, StringDecoder2.GetString(1580363068), StringDecoder2.GetString(1580363209), System.Array.Empty<object>());
    }
    /// <summary>
    /// Formats the caller's arguments into the message immediately, because CreateError runs
    /// string.Format before constructing the exception.
    /// </summary>
    public static DomException CreateError19(string format, object[] args)
    {
        return CreateError((ushort)19, StringDecoder2.GetString(1580363068), format, args);
    }
    public static void ThrowError20()
    {
        RaiseError((ushort)20, StringDecoder2.GetString(1580363241), StringDecoder2.GetString(1580363256), System.Array.Empty<object>());
    }
    public static void ThrowError21()
    {
        RaiseError((ushort)21, StringDecoder2.GetString(1580363163), StringDecoder2.GetString(1580363168), System.Array.Empty<object>());
    }
    public static void ThrowError22()
    {
        RaiseError((ushort)22, StringDecoder2.GetString(1580362832), StringDecoder2.GetString(1580362875), System.Array.Empty<object>());
    }
    public static void ThrowError23()
    {
        RaiseError((ushort)23, StringDecoder2.GetString(1580362775), StringDecoder2.GetString(1580362784), System.Array.Empty<object>());
    }
    public static void ThrowError24()
    {
        RaiseError((ushort)24, StringDecoder2.GetString(1580362945), StringDecoder2.GetString(1580362986), System.Array.Empty<object>());
    }
    public static void ThrowError25()
    {
        RaiseError((ushort)25, StringDecoder2.GetString(1580362928), StringDecoder2.GetString(1580363615), System.Array.Empty<object>());
    }
    /// <summary>
    /// Unlike the numbered helpers, these calls pass no code, only the two decoded strings and an
    /// empty argument array.
    /// </summary>
    public static void ThrowUnspecified1()
    {
        RaiseError(StringDecoder2.GetString(1580363642), StringDecoder2.GetString(1580363526), System.Array.Empty<object>());
    }
    public static void ThrowUnspecified2()
    {
        RaiseError(StringDecoder2.GetString(1580363712), StringDecoder2.GetString(1580363753), System.Array.Empty<object>());
    }
    public static void ThrowUnspecified3()
    {
        RaiseError(StringDecoder2.GetString(1580393813), StringDecoder2.GetString(1580363652), System.Array.Empty<object>());
    }
    /// <summary>
    /// Uses the same two strings as ThrowUnspecified3 but keeps the caught exception as the inner
    /// exception, so its stack trace is preserved.
    /// </summary>
    public static void ThrowUnspecified3Wrapped(System.Exception inner)
    {
        RaiseErrorWrapped(StringDecoder2.GetString(1580393813), StringDecoder2.GetString(1580363652), inner);
    }
    /// <summary>
    /// Passes code 0 explicitly, together with the ThrowUnspecified3 strings and the inner
    /// exception, and returns the result without throwing.
    /// </summary>
    public static DomException CreateUnspecified(System.Exception inner)
    {
        return CreateErrorWrapped((ushort)0, StringDecoder2.GetString(1580393813), StringDecoder2.GetString(1580363652), inner);
    }
    public static void ThrowUnspecified4()
    {
        RaiseError(StringDecoder2.GetString(1580363351), StringDecoder2.GetString(1580363389), System.Array.Empty<object>());
    }
    public static void ThrowUnspecified5()
    {
        RaiseError(StringDecoder2.GetString(1580363462), StringDecoder2.GetString(1580363478), System.Array.Empty<object>());
    }
    public static void ThrowUnspecified6()
    {
        RaiseError(StringDecoder2.GetString(1580363507), StringDecoder2.GetString(1580363408), System.Array.Empty<object>());
    }
    public static void ThrowUnspecified7()
    {
        RaiseError(StringDecoder2.GetString(1580361998), StringDecoder2.GetString(1580362010), System.Array.Empty<object>());
    }
    public static void ThrowUnspecified8()
    {
        RaiseError(StringDecoder2.GetString(1580362194), StringDecoder2.GetString(1580362239), System.Array.Empty<object>());
    }
    public static void ThrowUnspecified9()
    {
        RaiseError(StringDecoder2.GetString(1580361821), StringDecoder2.GetString(1580361832), System.Array.Empty<object>());
    }
    public static void ThrowUnspecified10()
    {
        RaiseError(StringDecoder2.GetString(1580361775), StringDecoder2.GetString(1580361781), System.Array.Empty<object>());
    }
    public static void ThrowError51()
    {
        RaiseError((ushort)51, StringDecoder2.GetString(1580362573), StringDecoder2.GetString(1580362576), System.Array.Empty<object>());
    }
    /// <summary>
    /// Always throws the exception built by CreateError; T exists only so the call can be used as
    /// an expression.
    /// </summary>
    public static T RaiseError<T>(ushort code, string name, string format, object[] args)
    {
        throw CreateError(code, name, format, args);
    }
    public static T RaiseErrorWrapped<T>(ushort code, string name, string message, System.Exception inner)
    {
        throw CreateErrorWrapped(code, name, message, inner);
    }
    /// <summary>
    /// The message is string.Format(format, args). For example, format "Index {0}" with args [3]
    /// gives "Index 3". With an empty args array, any placeholder in the format makes string.Format
    /// throw FormatException before the DomException is created.
    /// </summary>
    public static DomException CreateError(ushort code, string name, string format, object[] args)
    {
        return new DomException(code, name, string.Format(format, args));
    }
    /// <summary>
    /// The message is used as given, not formatted, so any braces in it stay literal.
    /// </summary>
    public static DomException CreateErrorWrapped(ushort code, string name, string message, System.Exception inner)
    {
        return new DomException(code, name, message, inner);
    }
    /// <summary>
    /// The helpers from here on format the message first, then throw a dedicated exception type
    /// instead of a coded DomException.
    /// </summary>
    public static void ThrowOperationError(string format, object[] args)
    {
        throw new OperationError(string.Format(format, args));
    }
    public static void ThrowValidationError(string format, object[] args)
    {
        throw new ValidationError2(string.Format(format, args));
    }
    public static void ThrowStateError(string format, object[] args)
    {
        throw new StateError(string.Format(format, args));
    }
    /// <summary>
    /// An empty format with no arguments produces an empty message.
    /// </summary>
    public static void ThrowEmptyError()
    {
        ThrowNotFoundError(string.Empty, System.Array.Empty<object>());
    }
    /// <summary>
    /// Generic so a call can stand in a return statement; it throws before any value is produced.
    /// </summary>
    public static T ThrowNotFoundError<T>(string format, object[] args)
    {
        throw new NotFoundError(string.Format(format, args));
    }
    public static void ThrowArgumentFailure(string format, object[] args)
    {
        throw new ArgumentFailure(string.Format(format, args));
    }
}
/// <summary>
/// Expression node with three child expressions: a condition, the branch for true and the branch
/// for false.
/// </summary>
internal sealed class ConditionalNode : ListBackedPropertyHost
{
    /// <summary>
    /// The children are set once, in the constructor, through private setters; no member changes
    /// them afterwards.
    /// </summary>
    private ListBackedPropertyHost test;
    private ListBackedPropertyHost ifTrue;
    private ListBackedPropertyHost ifFalse;
    /// <summary>
    /// Tags the base with NodeKind5.ConditionalExpression; the children are stored without null
    /// checks.
    /// </summary>
    public ConditionalNode(ListBackedPropertyHost test, ListBackedPropertyHost ifTrue, ListBackedPropertyHost ifFalse)
        : base(NodeKind5.ConditionalExpression)
    {
        SetTest(test);
        SetIfTrue(ifTrue);
        SetIfFalse(ifFalse);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost Test()
    {
        return test;
    }
    private void SetTest(ListBackedPropertyHost value)
    {
        test = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost IfTrue()
    {
        return ifTrue;
    }
    private void SetIfTrue(ListBackedPropertyHost value)
    {
        ifTrue = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost IfFalse()
    {
        return ifFalse;
    }
    private void SetIfFalse(ListBackedPropertyHost value)
    {
        ifFalse = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static ConditionalNode Create(ListBackedPropertyHost test, ListBackedPropertyHost ifTrue, ListBackedPropertyHost ifFalse)
    {
        return new ConditionalNode(test, ifTrue, ifFalse);
    }
    /// <summary>
    /// Hands the three children to the enumerator in the fixed order test, ifTrue, ifFalse and
    /// returns whatever NextOfThree yields.
    /// </summary>
    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextOfThree(Test(), IfTrue(), IfFalse());
    }
    /// <summary>
    /// Double dispatch: the visitor's VisitConditional receives this node and its result is
    /// returned as object.
    /// </summary>
    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitConditional(this);
    }
    /// <summary>
    /// Compares by reference, not by equality. Update(Test(), IfTrue(), IfFalse()) returns this
    /// same instance. Update(Test(), otherTrue, IfFalse()) returns a new node, and this one is left
    /// unchanged.
    /// </summary>
    public ConditionalNode Update(ListBackedPropertyHost test, ListBackedPropertyHost ifTrue, ListBackedPropertyHost ifFalse)
    {
        if (ReferenceEquals(test, Test()) && ReferenceEquals(ifTrue, IfTrue()) && ReferenceEquals(ifFalse, IfFalse()))
            return this;
        // Any changed child means a fresh node is built from all three arguments, including the
        // ones that did not change.
        return Create(test, ifTrue, ifFalse);
    }
}
