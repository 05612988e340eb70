/*
 * Extends ShapeGeometry5 with a set of text fields and an untyped item list; GetIdentifier returns
 * Identifier unless a subclass overrides it.
 */
using System.Collections;

internal class FormControl : ShapeGeometry5
{
	internal string ControlKind;

	internal string ControlName;

	internal string Caption;

	internal string Description;

	internal string TagText;

	internal string StyleName;

	internal string FormatText;

	internal string Source;

	internal string Owner;

	internal string Identifier;

	internal string TargetName;

	internal string ValueText;

	internal string DisplayText;

	internal ArrayList Items;

	internal virtual string GetIdentifier()
	{
		return Identifier;
	}
}
