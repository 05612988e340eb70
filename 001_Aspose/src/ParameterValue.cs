/// <summary>
/// Holds a parameter value together with a flag.
/// </summary>
internal sealed class ParameterValue
{
    /// <summary>
    /// The stored value.
    /// </summary>
    internal object Value;

    /// <summary>
    /// Flag stored along with the value.
    /// </summary>
    internal bool Flag;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public ParameterValue()
    {
    }

    /// <summary>
    /// Copy the value and flag of an existing instance.
    /// </summary>
    /// <param name="c">Instance whose value and flag are to be copied.</param>
    internal void CopyFrom(ParameterValue c)
    {
        // Copies the reference only, so both instances then share any mutable object; a null c
        // throws before either field changes.
        Value = c.Value;
        Flag = c.Flag;
    }
}
