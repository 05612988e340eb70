/// <summary>
/// NONE (0) is the default for an uninitialised value.
/// </summary>
internal enum LogicalOperator
{
    /// <summary>
    /// None.
    /// </summary>
    NONE = 0,

    /// <summary>
    /// And.
    /// </summary>
    AND = 1,

    /// <summary>
    /// Or.
    /// </summary>
    OR = 2,

    /// <summary>
    /// Xor.
    /// </summary>
    XOR = 3
}
