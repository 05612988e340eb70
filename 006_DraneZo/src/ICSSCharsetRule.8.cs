/// <summary>
/// Script-exposed CSSCharsetRule: a CSS rule whose read-write Encoding property is visible to
/// script as "encoding".
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("CSSCharsetRule")]
[InterfaceVersion(VersionKind.Version3)]
internal interface ICSSCharsetRule : ICssRule {
	[JsName("encoding")]
	string Encoding {
		get;
		set;
	}

}
