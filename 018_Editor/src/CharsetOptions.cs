using System.Text;

/// <summary>
/// Holds an enabled flag and a preferred text encoding.
/// </summary>
internal sealed class CharsetOptions : StyleState
{
    /// <summary>
    /// Both fields start at their defaults: disabled, with a null encoding, until the setters are
    /// called.
    /// </summary>
    bool _enabled;
    Encoding _encoding;

    /// <summary>
    /// Initializes an instance of the <see cref="CharsetOptions"/> class.
    /// </summary>
    public CharsetOptions()
    {
    }

    /// <summary>
    /// Gets a value indicating whether the option is enabled.
    /// </summary>
    /// <returns>
    /// <c>true</c> if enabled; otherwise, <c>false</c>.
    /// </returns>
    public bool Enabled(  )
    {
        return _enabled;
    }

    /// <summary>
    /// Sets a value indicating whether the option is enabled.
    /// </summary>
    /// <param name="value">
    /// <c>true</c> to enable; otherwise, <c>false</c>.
    /// </param>
    public void Enabled( bool value )
    {
        _enabled = value;
    }

    /// <summary>
    /// Gets the preferred encoding.
    /// </summary>
    /// <returns>
    /// An <see cref="Encoding" /> instance for the preferred encoding,
    /// or <c>null</c>.
    /// </returns>
    public Encoding TextEncoding(  )
    {
        // Null means no encoding has been set; callers must handle that case.
        return _encoding;
    }

    /// <summary>
    /// Sets the preferred encoding.
    /// </summary>
    /// <param name="value">
    /// An <see cref="Encoding" /> instance for the preferred encoding, or
    /// <c>null</c>.
    /// </param>
    public void TextEncoding( Encoding value )
    {
        // Null is accepted and clears any encoding set earlier; the value is stored without a
        // check.
        _encoding = value;
    }
}
