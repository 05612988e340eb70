/*
 * Declares a COM-visible style sheet exposing type, title, media, owner node, a settable disabled
 * flag, an id and cloning.
 */
using System;
using System.Runtime.InteropServices;

[pmt(kar.Interface)]
[ComVisible(true)]
internal interface IStyleSheet
{
	string Type { get; }

	bool Disabled { get; set; }

	ChildNode OwnerNode { get; }

	IStyleSheet Clone();

	string GetId();

	string Title { get; }

	IMediaList Media { get; }
}
