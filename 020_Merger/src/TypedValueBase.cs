using GalnoRas.Merger.Exceptions;
using System;

/// <summary>
/// An abstract class that holds a typed value.
/// </summary>
internal abstract class TypedValueBase : CopyableBase
{
    /// <summary>
    /// Stays null until SetValueType2 is called; nothing here checks it against what GetValue2
    /// returns.
    /// </summary>
    private Type valueType;

    /// <summary>
    /// Converts the instance into a initial (authoritative) value.
    /// </summary>
    /// <returns>An initial initial (authoritative) value that corresponds to the current state of the instance.</returns>
    public abstract object GetValue2();

    /// <summary>
    /// Reinitializes the instance using a initial (authoritative) value.
    /// </summary>
    /// <param name="primary">An initial (authoritative) value that specifies the new state of the instance.</param>
    public abstract void SetValue2(object primary);

    /// <summary>
    /// Performs a comparison of two instances of the same type.
    /// </summary>
    /// <param name="another">The reference to the another instance.</param>
    /// <returns>Value of result of comparison.</returns>
    public abstract bool MatchesOther(TypedValueBase another);

    /// <summary>
    /// Gets the type of the value.
    /// </summary>
    public Type GetValueType2()
    {
        return this.valueType;
    }

    /// <summary>
    /// Sets the type of the value.
    /// </summary>
    public void SetValueType2(Type value)
    {
        this.valueType = value;
    }
}
