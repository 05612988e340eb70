namespace System.Diagnostics.CodeAnalysis;

/// <summary>
/// Specifies that the method or property will ensure that the listed field and property members have
/// not-<see langword="null" /> values.
/// </summary>
[AttributeUsage(
    AttributeTargets.Method | AttributeTargets.Property,
    Inherited = false,
    AllowMultiple = true)]
internal sealed class MemberNotNullWhenAttribute : Attribute
{
    /// <summary>
    /// Gets the return value condition.
    /// </summary>
    public bool ReturnValue { get; }

    /// <summary>
    /// Gets field or property member names.
    /// </summary>
    public string[] Members { get; }

    /// <summary>
    /// Initializes the attribute with the specified return value condition and a field or property member.
    /// </summary>
    /// <param name="returnValue">
    /// The return value condition. If the method returns this value, the listed member will not be null.
    /// </param>
    /// <param name="member">
    /// The field or property member that is promised to be not-null.
    /// </param>
    public MemberNotNullWhenAttribute(bool returnValue, string member)
    {
        // Stores the condition first; the null promise for the listed member holds only when the
        // method returns exactly this value.
        ReturnValue = returnValue;
        // Wraps the single name in a one-element array so that callers read Members the same way
        // whichever constructor was used.
        Members = new[] { member };
    }

    /// <summary>
    /// Initializes the attribute with the specified return value condition and list of field and property members.
    /// </summary>
    /// <param name="returnValue">
    /// The return value condition. If the method returns this value, the listed members will not be null.
    /// </param>
    /// <param name="members">
    /// The list of field and property members that are promised to be not-null.
    /// </param>
    public MemberNotNullWhenAttribute(bool returnValue, params string[] members)
    {
        // Members keeps the caller's array as given. An empty params list yields an empty array,
        // so nothing is promised.
        ReturnValue = returnValue;
        Members = members;
    }
}
