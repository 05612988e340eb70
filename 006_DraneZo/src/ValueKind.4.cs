/// <summary>
/// Stored as one byte. Members take 0 to 8 in declaration order, so default(ValueKind) is
/// Arguments, and inserting a member renumbers those after it.
/// </summary>
internal enum ValueKind : byte
{
    /// <summary>
    /// The value is an 'arguments object'.
    /// </summary>
    Arguments,

    /// <summary>
    /// The value is a Boolean object.
    /// </summary>
    Boolean,

    /// <summary>
    /// The value is a Date object.
    /// </summary>
    Date,

    /// <summary>
    /// The value is an Error object.
    /// </summary>
    Error,

    /// <summary>
    /// The value is a Function object.
    /// </summary>
    Function,

    /// <summary>
    /// The value is a Number object.
    /// </summary>
    Number,

    /// <summary>
    /// The value is a standard ECMAScript Object (ie. doesn't fit into any of the other categories).
    /// </summary>
    Object,

    /// <summary>
    /// The value is a RegExp object.
    /// </summary>
    RegExp,

    /// <summary>
    /// The value is a String object.
    /// </summary>
    String,
}
