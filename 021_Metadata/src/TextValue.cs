using System;
#pragma warning disable
/// <summary>
/// Represents a text value.
/// </summary>
/// <seealso cref="ValueBase" />
internal sealed class TextValue : ValueBase
{
    /// <summary>
    /// The kind code of a text value.
    /// </summary>
    private const int TextValueKind = 9;

    /// <summary>
    /// The kind code of an object value.
    /// </summary>
    private const int ObjectValueKind = 17;

    /// <summary>
    /// The value.
    /// </summary>
    private string text;

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    public string GetText() => text;
    public void SetText(string value) => text = value;

    /// <summary>
    /// Gets the value.
    /// </summary>
    public override object GetObjectValue() => GetText();
    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="value">The new value.</param>
    public override void SetObjectValue(object value) => SetText((string)value);
    /// <summary>
    /// Copies the state of the specified value to the current value.
    /// </summary>
    /// <param name="source">The source to copy from.</param>
    /// <returns>
    /// The current instance.
    /// </returns>
    public override ValueBase CopyFrom(ValueBase source)
    {
        // This state is copied before the kind is checked, so it has already changed if the switch
        // throws.
        hpy(source.lmz());
        // The kind code decides the cast: 9 expects a TextValue and 17 an ObjectHolder, and a
        // mismatch throws InvalidCastException.
        switch (source.hpy())
        {
            case TextValueKind: SetText(((TextValue)source).GetText()); break;

            // The held object must be a string or null; anything else throws InvalidCastException.
            case ObjectValueKind: SetText((string)((ObjectHolder)source).GetValue()); break;

            default: throw new ArgumentOutOfRangeException();
        }
        return this;
    }
    /// <summary>
    /// Creates a clone of the current value.
    /// </summary>
    /// <returns>
    /// A clone of the current value.
    /// </returns>
    public override ValueBase Clone()
    {
        var clone = new TextValue();
        clone.SetText(text);
        // The clone carries the same text and lmz state as the source.
        clone.hpy(lmz());
        return clone;
    }
}
