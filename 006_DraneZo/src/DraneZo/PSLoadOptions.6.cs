namespace DraneZo
{
  /// <summary>
  /// Represents all options available during DocumentPS loading.
  /// </summary>
  public sealed class PsLoadOptions : LoadOptions
  {
    /// <summary>
    /// Null until a caller sets it, because no default folder list is supplied here.
    /// </summary>
    private string[] _fontsFolders;
    /// <summary>
    /// TTF conversion is on unless a caller turns it off.
    /// </summary>
    private bool _convertFontsToTTF = true;

    /// <summary>Creates a new instance.</summary>
    public PsLoadOptions() => this.FileFormat = LoadFormat.PS;

    /// <summary>Gets or sets the font folders.</summary>
    public string[] FontsFolders
    {
      get => this._fontsFolders;
      set => this._fontsFolders = value;
    }

    /// <summary>Gets or sets a value indicating whether fonts are converted to TTF.</summary>
    public bool ConvertFontsToTTF
    {
      get => this._convertFontsToTTF;
      set => this._convertFontsToTTF = value;
    }
  }
}
