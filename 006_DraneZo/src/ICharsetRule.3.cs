/// <summary>
/// CSS rule exposed as CSSCharsetRule, adding a readable and writable encoding string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomName("CSSCharsetRule")]
[Exposure(ExposureLevel.All)]
internal interface ICharsetRule : ICssRule {
    [DomName("encoding")]
    string Encoding {
        get;
        set;
    }
}
