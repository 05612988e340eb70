/// <summary>
/// Holds a single float operand read from a content stream operator.
/// </summary>
internal sealed class FloatSetting : SingleOperatorProcessor
{
    // Private field to store the value, initialized to -1 (not set).  
    private float m_leadingSpacing = -1F;

    // Constructor for FloatSetting class.  
    public FloatSetting()
    {
    }

    // Property to get the operator name.  
    public override string Key => StringTable.GetString(-701771006);

    // Method to get the stored value.  
    public float GetValue()
    {
        return m_leadingSpacing;
    }

    // Method to set the stored value.  
    public void SetValue(float value)
    {
        // No check here, so setting -1 or less makes WriteTo skip the value.
        m_leadingSpacing = value;
    }

    // Method to parse the operator and extract the value.  
    public override int Parse(string op)
    {
        // Extract the value from the operator string, skipping the prefix and the last character.  
        m_leadingSpacing = float.Parse(op[2..^1], CultureInfo);
        // float.Parse throws on malformed text, and the slice throws on input shorter than three
        // characters, so 0 is returned only once a value has been read.
        return 0; // Indicates successful parsing.  
    }

    // Method to apply the value to the graphics state.  
    public override void WriteTo(IGraphicsState state)
    {
        // Only apply the value when it has been set.  
        if (m_leadingSpacing > -1F)
        {
            // Values at or below -1, including the initial -1, never reach the state.
            var gs = state.GetColor();
            gs.SetResolution(NumericHelper.Normalize(m_leadingSpacing));
        }
    }

    // Method to return the value as a string.  
    public override string ToString()
    {
        string value = m_leadingSpacing.ToString(FormatCulture);
        return string.Concat(StartSequence, StringTable.GetString(-701770988).Replace(
            StringTable.GetString(-702301685), value));
    }
}
