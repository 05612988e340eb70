namespace System.Diagnostics.CodeAnalysis;

/// <summary>
/// Specifies that an output may be <see langword="null" /> even if the corresponding type disallows it.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
internal sealed class MaybeNullWhenAttribute : Attribute
{
    /// <summary>
    /// Gets a value indicating whether the parameter may be <see langword="null"/>.
    /// </summary>
    public bool ReturnValue { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="MaybeNullWhenAttribute"/> class.
    /// </summary>
    /// <param name="returnValue"><c>true</c> if the parameter may be <see langword="null"/>; otherwise, <c>false</c>.</param>
    public MaybeNullWhenAttribute(bool returnValue) => ReturnValue = returnValue;
}
