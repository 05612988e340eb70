/*
 * Wraps an operation so that it can be called with a bound second operand and a fixed list of
 * leading extra arguments. The IMerger method and IComposer.Combine both check that First()
 * supports the needed interface. They then put the extras in front of the caller's arguments in an
 * array from Pool.cjfk. That array goes to Pool.cjfk.cesf after the forwarded call returns.
 */
using System;

internal sealed  class ArrayCombinator
    :Operation
    , IComposer
    , IMerger
{
    private readonly Container
        container;
    private readonly OperandSource
        first;
    private readonly OperandSource
        second;
    private readonly OperandSource[]
        extras;

    public ArrayCombinator(Context context, Container container, Operation operation, Operation first, OperandSource second, OperandSource[] extras)
        : base(context, (ScriptType)4, FeatureFlags.Object)
    {
        this.container = container;
        // The operation goes to the inherited djvx field, while first is kept separately as the
        // target that calls are forwarded to.
        djvx = operation;
        this.first = first;
        this.second = second;
        this.extras = extras;
    }

    public OperandSource First()
    {
        ArrayCombinator 
            combinator = this;
        OperandSource 
            value = combinator.first;
        return value;
    }

    public OperandSource Second()
    {
        ArrayCombinator 
            combinator = this;
        OperandSource 
            value = combinator.second;
        return value;
    }

    public OperandSource[] Extras()
    {
        ArrayCombinator
            combinator = this;
        OperandSource[] 
            value = combinator.extras;
        return value;
    }

    /// <summary>
    /// Forwards to First() as Invocable. The incoming source is not passed on, and Second() is used
    /// in its place.
    /// </summary>
    OperandSource IMerger.__n2b4fabe7ae762b17a8a53e62(OperandSource source, OperandSource[] arguments)
    {
        Invocable 
            target = First() as Invocable;
        if (target == null)
            Disposer.crnc(container, null);
        OperandSource[] 
            combined = BuildArguments(arguments);
        OperandSource 
            result = target.__n2b4fabe7ae762b17a8a53e62(Second(), combined);
        Pool.cjfk.cesf(combined);
        return result;
    }

    Operation IComposer.Combine(OperandSource[] arguments, OperandSource source)
    {
        IComposer 
            target = First() as IComposer;
        if (target == null)
            Disposer.crnc(container, null);
        OperandSource[] 
            combined = BuildArguments(arguments);
        // When this combinator is itself the source, the wrapped First() is passed instead, so the
        // target sees the underlying operation.
        if (ReferenceEquals(this, source))
            source = First();
        Operation 
            result = target.Combine(combined, source);
        Pool.cjfk.cesf(combined);
        return result;
    }

    internal override bool __nea77bbf05d285ed31a7503e6(OperandSource source)
    {
        Invocable 
            target = First() as Invocable;
        if (target == null)
            Disposer.crnc(container, null);
        return target.__nea77bbf05d285ed31a7503e6(source);
    }

    /// <summary>
    /// Extras come first, then the caller's arguments. For example, extras [e0, e1] and arguments
    /// [a0, a1, a2] request a size of 5 and fill it as e0, e1, a0, a1, a2.
    /// </summary>
    private OperandSource[] BuildArguments(OperandSource[] arguments)
    {
        OperandSource[] combined = Pool.cjfk.cese(Extras().Length + arguments.Length);
        Array.Copy(Extras(), combined, Extras().Length);
        Array.Copy(arguments, 0, combined, Extras().Length, arguments.Length);
        return combined;
    }

    /// <summary>
    /// Reports whatever First() reports for the same check.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override bool __n327acb9b17f5d5642c157a78()
    {
        ArrayCombinator 
            combinator = this;
        bool 
            value = combinator.First().__n327acb9b17f5d5642c157a78();
        return value;
    }

    public override string ToString()
    {
        return "ExternalFunction: ";
    }
}
