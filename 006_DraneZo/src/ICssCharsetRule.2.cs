/// <summary>
/// CSS rule exposed to script as CSSCharsetRule, with an encoding string that can be read and
/// written.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

[Exposed]

[DomName("CSSCharsetRule")]

[ApiVersion(ApiVersionKind.Level3)]

internal interface ICssCharsetRule : ICssRule

{
	[DomName("encoding")]

	string Encoding

	{
		get;

		set;
	}

}
