/// <summary>
/// Script-exposed read-only requiredFeatures, requiredExtensions and systemLanguage lists, each an
/// SvgStringList, named after the SVG conditional processing attributes.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[ScriptExport]
[InterfaceVersion(VersionKind.Version3)]
internal interface IConditionalProcessing {
	[JsName("requiredFeatures")]
	SvgStringList RequiredFeatures {
		get;
	}
	[JsName("requiredExtensions")]
	SvgStringList RequiredExtensions {
		get;
	}
	[JsName("systemLanguage")]
	SvgStringList SystemLanguage {
		get;
	}

}
