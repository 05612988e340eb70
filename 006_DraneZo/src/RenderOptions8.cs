using System.Collections.Generic;

/// <summary>
/// Holds alignment and orientation settings.
/// </summary>
internal sealed class RenderOptions8 : IGlyphTables
{
    #region Fields

    /// <summary>
    /// The alignment.
    /// </summary>
    private TextAlignment alignment = TextAlignment.Epilogue;

    /// <summary>
    /// The orientation.
    /// </summary>
    private Orientation orientation = Orientation.Asseting;

    #endregion

    /// <summary>
    /// Initialises a new <see cref="RenderOptions8"/>.
    /// </summary>
    public RenderOptions8()
    {
    }

    /// <summary>
    /// Gets the alignment.
    /// </summary>
    /// <value>The alignment.</value>
    internal TextAlignment GetAlignment()
    {
        // The alignment starts as Epilogue and the orientation as Asseting unless they are set.
        return this.alignment;
    }

    /// <summary>
    /// Sets the alignment.
    /// </summary>
    /// <param name="value">The alignment.</param>
    internal void SetAlignment(TextAlignment value)
    {
        this.alignment = value;
    }

    /// <summary>
    /// Gets the orientation.
    /// </summary>
    /// <value>The orientation.</value>
    internal Orientation GetOrientation()
    {
        return this.orientation;
    }

    /// <summary>
    /// Sets the orientation.
    /// </summary>
    /// <param name="value">The orientation.</param>
    internal void SetOrientation(Orientation value)
    {
        this.orientation = value;
    }

    #region IGlyphTables

    /// <summary>
    /// Creates a set of property entries.
    /// </summary>
    /// <returns>A set of property entries.</returns>
    public PropertyEntry2[] GetTablesA()
    {
        // The entries are built from the current values each time the method is called, so later
        // setter calls show up on the next call.
        var properties = new List<PropertyEntry2>();
        {
            properties.Add(new PropertyEntry2(
                StringDecoder2.GetString(1580698809), ModeNames3.ModeToString(this.alignment)));
            properties.Add(new PropertyEntry2(
                StringDecoder2.GetString(1580719223), KindConverter9.GetKindName(this.orientation)));
            return properties.ToArray();
        }
    }

    #endregion

    #region IGlyphTables

    /// <summary>
    /// Returns an empty set of configuration nodes.
    /// </summary>
    /// <returns>An empty array.</returns>
    public ConfigNode2[] GetTablesB()
    {
        // There are never any configuration nodes; each call returns a new empty array.
        return new ConfigNode2[0];
    }

    #endregion

    /// <summary>
    /// The alignment.
    /// </summary>
    internal enum TextAlignment
    {
        /// <summary>
        /// Every member is written out by name in GetTablesA, so the numeric values themselves do
        /// not matter.
        /// </summary>
        Construction,

        Prologue,

        Composition,

        Epilogue,
    }

    /// <summary>
    /// The orientation.
    /// </summary>
    internal enum Orientation
    {
        /// <summary>
        /// The default orientation is Asseting, not the first member.
        /// </summary>
        Nothing,

        Bundle,

        Typething,

        Impling,

        Asseting,

        Marking
    }
}
