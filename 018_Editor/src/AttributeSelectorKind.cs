/// <summary>
/// Kinds of attribute matching used by attribute selectors.
/// </summary>
internal enum AttributeSelectorKind
{
    /// <summary>
    /// The attribute should be present.
    /// </summary>
    AttributeNameIsSet,

    /// <summary>
    /// The attribute should have exactly the given value.
    /// </summary>
    AttributeAndValue,

    /// <summary>
    /// The given value should be one of the space-separated values of the attribute.
    /// </summary>
    OneValueInList,

    /// <summary>
    /// The given string should be a substring of the tested.
    /// </summary>
    ValueSubstring,

    /// <summary>
    /// The tested string should begin with the given one.
    /// </summary>
    ValueStart,

    /// <summary>
    /// The tested string should be equal to the given one or begin with it followed by a hyphen (-).
    /// </summary>
    ValueIsOrPrefix,

    /// <summary>
    /// The tested string should end with the given one.
    /// </summary>
    ValueEnd
}
