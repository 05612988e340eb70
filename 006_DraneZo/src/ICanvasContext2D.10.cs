/// <summary>
/// Exposes the line-drawing and text state of a 2D canvas context to script, each member under the
/// camelCase name that JsName gives it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[ScriptExport]
[InterfaceVersion(VersionKind.Version1)]
internal interface ICanvasContext2D {
	[JsName("lineWidth")]
	double LineWidth {
		get;
		set;
	}
	[JsName("lineCap")]
	string LineCap {
		get;
		set;
	}
	[JsName("lineJoin")]
	string LineJoin {
		get;
		set;
	}
	[JsName("miterLimit")]
	double MiterLimit {
		get;
		set;
	}
	/// <summary>
	/// Dash segments are passed as an array of lengths, and getLineDash returns them as an array.
	/// </summary>
	[JsName("setLineDash")]
	void SetLineDash(double[] segments);
	[JsName("getLineDash")]
	double[] GetLineDash();
	[JsName("lineDashOffset")]
	double LineDashOffset {
		get;
		set;
	}
	[JsName("font")]
	string Font {
		get;
		set;
	}
	[JsName("textAlign")]
	string TextAlign {
		get;
		set;
	}
	[JsName("textBaseline")]
	string TextBaseline {
		get;
		set;
	}

}
