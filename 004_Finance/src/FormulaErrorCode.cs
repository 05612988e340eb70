/// <summary>
/// Div (0) is the default value of an uninitialised field of this type.
/// </summary>
internal enum FormulaErrorCode
{
    /// <summary>
    /// Divde by zero error.
    /// </summary>
    Div = 0,

    /// <summary>
    /// Invalid cell ref.
    /// </summary>
    Invalid = 1,

    /// <summary>
    /// Not Applicable Error.
    /// </summary>
    NA = 2,

    /// <summary>
    /// Invalid name.
    /// </summary>
    Name = 3,

    /// <summary>
    /// Null Error.
    /// </summary>
    Null = 4,

    /// <summary>
    /// Number Error.
    /// </summary>
    Number = 5,

    /// <summary>
    /// Invalid ref.
    /// </summary>
    Ref = 6,

    /// <summary>
    /// Circular ref.
    /// </summary>
    Recursive = 7,

    /// <summary>
    /// Invalid value.
    /// </summary>
    Value = 8
}
