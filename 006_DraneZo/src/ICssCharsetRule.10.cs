/// <summary>
/// CSS charset rule exposed to script as CSSCharsetRule, with a readable and writable encoding
/// string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSCharsetRule")]
[ComVisible(CompatibilityLevel.Full)]
internal interface ICssCharsetRule : ICssRule
{
  [DomName("encoding")]
  string Encoding { get; set; }
}
