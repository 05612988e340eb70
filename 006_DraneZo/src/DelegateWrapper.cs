using System;

/// <summary>
/// A function value that returns the result of a delegate.
/// </summary>
internal sealed class DelegateWrapper<T0> : BindingResult2
{
    /// <summary>
    /// The delegate that produces the result.
    /// </summary>
    private readonly Func<T0> operand;

    /// <summary>
    /// Initialises a new <see cref="DelegateWrapper{T0}"/>.
    /// </summary>
    /// <param name="operand">The delegate that produces the result.</param>
    /// <param name="consumedBy">The context in which the function is used.</param>
    public DelegateWrapper(Func<T0> operand, Context6 consumedBy)
    : base(consumedBy, consumedBy.fiuc(), new InternedText(StringDecoder2.GetString(1580458527)), Priority2.High, ScriptValueType.Function)
    {
        // The delegate is stored but not called here; it runs again on every Invoke, so each call
        // can see a different result.
        this.operand = operand;
        fkmo(consumedBy.fiuc().dasf().glyu().havv());
    }

    /// <summary>
    /// Calls the delegate.
    /// </summary>
    /// <returns>
    /// A <see cref="ScriptValue2"/> wrapping the result of the delegate.
    /// </returns>
    public override ScriptValue2 Invoke(ScriptValue2 arg, ScriptValue2[] sites)
    {
        // The call takes no arguments, so both arg and sites are ignored.
        object arguments = this.operand();
        return ScriptValue2.dpxi(this.fkmm(), arguments);
    }
}
