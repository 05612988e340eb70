/*
 * Holds the source, target and link data of an image reference, with checks on how it links.
 */
using System;

internal sealed class ImageSource
{
	internal bool HasLocation()
	{
		return !string.IsNullOrEmpty(this.location) || !string.IsNullOrEmpty(this.target);
	}

	internal bool IsExternalLink(WorkbookContext2 context)
	{
		// Past 100 characters, the location counts as external only if the marker string is absent
		// from index 100 on.
		return !string.IsNullOrEmpty(this.location) && this.relationType == StringTable.xjd(-301331888) && ((this.location.Length < 100 || this.location.IndexOf(StringTable.xjd(-301331526), 100) == -1) && this.location.Contains(StringTable.xjd(-301331550)));
	}

	internal bool HasHyperlinkTarget(WorkbookContext2 context)
	{
		if (string.IsNullOrEmpty(this.target))
		{
			return false;
		}
		// The suffix is appended to the stored target itself, so the field changes on the first
		// call.
		if (!this.target.EndsWith(StringTable.xjd(-301357307)))
		{
			this.target += StringTable.xjd(-301357307);
		}
		return (string)context.validationRules[this.target] == StringTable.xjd(-301331563);
	}

	internal string sourceName;

	internal string sourceTitle;

	internal string target;

	internal FormKind formKind;

	internal TextKind linkType;

	internal string location;

	internal string relationType;

	internal bool isLinked;
}
