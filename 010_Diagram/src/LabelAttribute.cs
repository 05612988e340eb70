using System;
using System.Diagnostics;

/// <summary>
/// Attribute that holds a label.
/// </summary>
internal sealed class LabelAttribute : Attribute
{
    /// <summary>
    /// Hidden from debugger variable views; the value is still reachable through Label.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string comment;

    /// <summary>
    /// Initializes a new instance of the <see cref="LabelAttribute"/> class.
    /// </summary>
    public LabelAttribute()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LabelAttribute"/> class.
    /// </summary>
    /// <param name="comment">The label.</param>
    public LabelAttribute(string comment)
    {
        // A null label is stored as given, and Label then returns null.
        this.comment = comment;
    }

    /// <summary>
    /// Gets or sets the label.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string Label
    {
        get { return this.comment; }
        set { this.comment = value; }
    }
}
