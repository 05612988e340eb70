namespace System.Diagnostics.CodeAnalysis;

/// <summary>
/// Specifies that when a method returns <see cref="ReturnValue"/>, the parameter will not be <see langword="null" /> even if the corresponding type allows it.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
internal sealed class NotNullWhenAttribute : Attribute
{
    /// <summary>
    /// Gets a value indicating whether the parameter value should be non-null.
    /// </summary>
    public bool ReturnValue { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="NotNullWhenAttribute"/> class.
    /// </summary>
    /// <param name="returnValue">
    /// <see langword="true" /> if the argument will be non-null when the method returns; otherwise, <see langword="false" />.
    /// </param>
    public NotNullWhenAttribute(bool returnValue) => ReturnValue = returnValue;
}
