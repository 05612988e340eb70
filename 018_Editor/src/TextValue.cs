using System.Text;

/// <summary>
/// Represents predefined text values with a fixed name.
/// </summary>
internal sealed class TextValue : CssProperty
{
    /// <summary>
    /// The empty text value.
    /// </summary>
    public static readonly TextValue Empty = new TextValue(StringResolver.GetString(-1069100895));

    /// <summary>
    /// The placeholder text value.
    /// </summary>
    public static readonly TextValue Placeholder = new TextValue(StringResolver.GetString(-1069057558));

    /// <summary>
    /// Initializes a new instance of the <see cref="TextValue" /> class.
    /// </summary>
    /// <param name="name">The <see cref="string"/>.</param>
    private TextValue(string name)
        : base(name, string.Empty)
    {
    }

    /// <summary>
    /// Creates a placeholder value for the given number.
    /// </summary>
    /// <param name="value">A numeric value to be represented.</param>
    /// <returns>The value if it exists; otherwise <c>null</c>.</returns>
    internal static TextValue FromPlaceholder(int value)
    {
        // A new instance is built on every call, so the shared static instances are never changed.
        // The result is null when SetValue does not return a TextValue.
        return new TextValue(StringResolver.GetString(-1069057558)).SetValue(value) as TextValue;
    }

    /// <summary>
    /// Creates a placeholder value for the given name.
    /// </summary>
    /// <param name="name">The name to look up.</param>
    /// <returns>The value if it exists; otherwise <c>null</c>.</returns>
    internal static TextValue FromPlaceholder(string name)
    {
        // As with the numeric overload, a fresh instance is built, and the result is null if the
        // lookup returns something other than a TextValue.
        return new TextValue(StringResolver.GetString(-1069057558)).GetByName(name) as TextValue;
    }

    /// <summary>
    /// Creates an empty value for the given number.
    /// </summary>
    /// <param name="value">A numeric value to be represented.</param>
    /// <returns>The value if it exists; otherwise <c>null</c>.</returns>
    internal static TextValue FromEmpty(int value)
    {
        // A fresh instance is built so the shared Empty instance is left unchanged.
        return new TextValue(StringResolver.GetString(-1069100895)).SetValue(value) as TextValue;
    }

    /// <summary>
    /// Creates an empty value for the given name.
    /// </summary>
    /// <param name="name">The name to look up.</param>
    /// <returns>The value if it exists; otherwise <c>null</c>.</returns>
    internal static TextValue FromEmpty(string name)
    {
        return new TextValue(StringResolver.GetString(-1069100895)).GetByName(name) as TextValue;
    }
}
