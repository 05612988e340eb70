/// <summary>Specifies how the resultant text should be rendered</summary>
internal enum FontVariant
  {
    /// <summary>Default. Same as Normal</summary>
    Normal = 1,
    /// <summary>Indicates the text will be presented as small caps</summary>
    SmallCaps = 2,
  }
