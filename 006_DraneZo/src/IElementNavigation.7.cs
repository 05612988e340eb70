/// <summary>
/// Script-exposed navigation over element children and siblings: the first and last element child,
/// the previous and next element sibling, and the child element count, all read-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[ScriptExport]
[InterfaceVersion(VersionKind.Version3)]
internal interface IElementNavigation {
	/// <summary>
	/// In C# the members that carry a 2 suffix stay under their plain DOM names for script, because
	/// JsName sets the script-facing name.
	/// </summary>
	[JsName("firstElementChild")]
	[NamespaceUri]
	NodeRef FirstElementChild2 {
		get;
	}
	[JsName("lastElementChild")]
	[NamespaceUri]
	NodeRef LastElementChild2 {
		get;
	}
	[JsName("previousElementSibling")]
	NodeRef PreviousElementSibling {
		get;
	}
	[JsName("nextElementSibling")]
	NodeRef NextElementSibling {
		get;
	}
	[JsName("childElementCount")]
	int ChildElementCount2 {
		get;
	}

}
