using System.Runtime.InteropServices;

/// <summary>
/// The SvgName attributes carry the CSS object model names, CSSCharsetRule and encoding, separately
/// from the C# member names.
/// </summary>
[ComVisible(true)]
[Expose]
[SvgName("CSSCharsetRule")]
[InteropTarget(InteropVersion.Version3)]
internal interface ICharsetRule : IXmlText
{
	/// <summary>The encoding of the external style sheet.</summary>
	[SvgName("encoding")]
	string Encoding { get; set; }
}
