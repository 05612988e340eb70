using System;

/// <summary>
/// Holds a target value together with an update callback and a completion callback. The setters are
/// private, so all three are fixed at construction, and nulls are stored as given.
/// </summary>
internal sealed class CallbackSet
{
    /// <summary>
    /// The _reference
    /// </summary>
    private Value2 target;
    /// <summary>
    /// The action
    /// </summary>
    private Action<Value2> onUpdate;
    /// <summary>
    /// The _end_action
    /// </summary>
    private Action<Value2> onComplete;
    /// <summary>
    /// Initializes a new instance of the <see cref="CallbackSet"/> class.
    /// </summary>
    /// <param name="reference">The reference.</param>
    /// <param name="action">The action.</param>
    /// <param name="end_action">The end_action.</param>
    public CallbackSet(Value2 reference, Action<Value2> action, Action<Value2> end_action)
    {
        // Goes through the private setters; none of the arguments is checked.
        SetTarget(reference);
        SetOnUpdate(action);
        SetOnComplete(end_action);
    }
    /// <summary>
    /// Gets the _reference.
    /// </summary>
    /// <returns></returns>
    internal Value2 GetTarget()
    {
        return target;
    }
    /// <summary>
    /// Sets the _reference.
    /// </summary>
    /// <param name="reference">The reference.</param>
    private void SetTarget(Value2 reference)
    {
        target = reference;
    }
    /// <summary>
    /// Gets the _action.
    /// </summary>
    /// <returns></returns>
    internal Action<Value2> GetOnUpdate()
    {
        return onUpdate;
    }
    /// <summary>
    /// Sets the _action.
    /// </summary>
    /// <param name="action">The action.</param>
    private void SetOnUpdate(Action<Value2> action)
    {
        onUpdate = action;
    }
    /// <summary>
    /// Gets the _end_action.
    /// </summary>
    /// <returns></returns>
    internal Action<Value2> GetOnComplete()
    {
        return onComplete;
    }
    /// <summary>
    /// Sets the _end_action.
    /// </summary>
    /// <param name="end_action">The end_action.</param>
    private void SetOnComplete(Action<Value2> end_action)
    {
        onComplete = end_action;
    }
    /// <summary>
    /// Variables the out.
    /// </summary>
    /// <param name="var_ref">The var_ref.</param>
    /// <param name="var_action">The var_action.</param>
    /// <param name="var_end_action">The var_end_action.</param>
    public void Split(out Value2 var_ref, out Action<Value2> var_action, out Action<Value2> var_end_action)
    {
        // Returns the three stored values in constructor order, for callers that unpack them all
        // at once.
        var_ref = GetTarget();
        var_action = GetOnUpdate();
        var_end_action = GetOnComplete();
    }
}
