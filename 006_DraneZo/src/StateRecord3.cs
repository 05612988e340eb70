using System.IO;

/// <summary>
/// Record that reads and writes its state.
/// </summary>
internal sealed class StateRecord3 : RecordBase
{
    /// <summary>
    /// The state.
    /// </summary>
    private ayf state = new ayf();

    /// <summary>
    /// Initializes a new instance of the <see cref="StateRecord3"/> class.
    /// </summary>
    public StateRecord3()
        : base()
    {
    }

    /// <summary>
    /// Gets the state.
    /// </summary>
    internal ayf GetState()
    {
        return this.state;
    }

    /// <summary>
    /// Sets the state.
    /// </summary>
    /// <param name="value">State value.</param>
    internal void SetState(ayf value)
    {
        // Replaces the instance used by the next ReadState or WriteState.
        this.state = value;
    }

    /// <summary>
    /// Reads the state from a stream.
    /// </summary>
    /// <param name="reader">Binary reader to read the state from.</param>
    protected override void ReadState(BinaryReader reader)
    {
        // Read the state
        GetState().__ncc97784028a2a2ffc65b1930(reader);

        // Read to end of line
        reader.ReadBytes(2);
    }

    /// <summary>
    /// Writes the state to a stream.
    /// </summary>
    /// <param name="writer">Binary writer to output the state.</param>
    protected override void WriteState(BinaryWriter writer)
    {
        // Write the state
        GetState().__ne615c8d6406eccdde53b4a9c(writer);

        // ReadState skips two bytes after the state, so this trailer must take exactly two bytes
        // or later records are misread.
        BinaryHelper.dyui(writer, 0);
    }
}
