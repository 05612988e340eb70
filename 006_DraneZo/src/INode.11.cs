/*
 * Node contract marked JsAccess Public and COM-visible, exposing type, disabled flag, owner node,
 * title, media list, cloning and inner text.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Public)]
internal interface INode
{
	string Type
	{
		get;
	}

	bool Disabled
	{
		get;
		set;
	}

	DomNode OwnerNode
	{
		get;
	}

	INode Clone();

	string GetInnerText();

	string Title
	{
		get;
	}

	IStringList Media
	{
		get;
	}
}
