using System;

/// <summary>
/// Represents a named and labelled point in time.
/// </summary>
internal sealed class LabeledTimestamp
{
    /// <summary>
    /// The name.
    /// </summary>
    private string name;

    /// <summary>
    /// The timestamp.
    /// </summary>
    private DateTime timestamp;

    /// <summary>
    /// The label.
    /// </summary>
    private string label;

    /// <summary>
    /// Initializes a new instance of the <see cref="LabeledTimestamp"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="timestamp">The timestamp.</param>
    /// <param name="label">The label.</param>
    internal LabeledTimestamp(string name, DateTime timestamp, string label)
    {
        // The constructor goes through the setters, and none of them validates, so null name and
        // label are stored as given.
        this.SetName(name);
        // The DateTime is stored unchanged, Kind included; nothing converts it to UTC.
        this.SetTimestamp(timestamp);
        this.SetLabel(label);
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <returns>The name.</returns>
    internal string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Sets the name.
    /// </summary>
    /// <param name="name">The name.</param>
    internal void SetName(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// Gets the timestamp.
    /// </summary>
    /// <returns>The timestamp.</returns>
    internal DateTime GetTimestamp()
    {
        return this.timestamp;
    }

    /// <summary>
    /// Sets the timestamp.
    /// </summary>
    /// <param name="timestamp">The timestamp.</param>
    internal void SetTimestamp(DateTime timestamp)
    {
        this.timestamp = timestamp;
    }

    /// <summary>
    /// Gets the label.
    /// </summary>
    /// <returns>The label.</returns>
    internal string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Sets the label.
    /// </summary>
    /// <param name="label">The label.</param>
    internal void SetLabel(string label)
    {
        this.label = label;
    }
}
