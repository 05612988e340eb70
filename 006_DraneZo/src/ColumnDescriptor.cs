/*
 * Exposes naming data read from its source, cast to TextMeasurer4, as type name, namespace and
 * name. It reports its length from the owning CmapTable4's page count and derives style flags from
 * the PostScript name and box-left value.
 */
using System;
sealed class ColumnDescriptor : ActiveItem
{
	internal override ListFormatState GetContent()
	{
		throw new LookupException("Not supported in this version");
	}
	internal override void SetContent(ListFormatState value)
	{
	}
	public override IHandleTable GetOwner()
	{
		return base.GetOwner();
	}
	public override string GetTypeName()
	{
		return ((TextMeasurer4)GetSource()).GetStyle();
	}
	public override string GetNamespace()
	{
		return ((TextMeasurer4)GetSource()).GetFamily();
	}
	public override string GetName()
	{
		return ((TextMeasurer4)GetSource()).GetPostScriptName();
	}
	public override ColumnFlags GetFlags()
	{
		return ComputeFlags();
	}
	public override int GetLength()
	{
		// With no owner the length is 0. With an owner, that owner must be a CmapTable4 or the
		// cast throws.
		if (GetOwner() != null)
		{
			return ((CmapTable4)GetOwner()).GetPage().GetCount();
		}
		return 0;
	}
	public override GlyphMetrics GetGlyphMetrics(string name)
	{
		throw new LookupException("Not supported in this version");
	}
	public override GlyphMetrics GetGlyphMetrics(Glyph glyph)
	{
		throw new LookupException("Not supported in this version");
	}
	public override Glyph[] GetMembers()
	{
		throw new LookupException("Not supported in this version");
	}
	private ColumnFlags ComputeFlags()
	{
		ColumnFlags flags = 0;
		string postScriptName = ((TextMeasurer4)GetSource()).GetPostScriptName();
		double boxLeft = ((TextMeasurer4)GetSource()).GetBoxLeft();
		// The name is lowered before matching, so "Sans-BoldOblique" yields Bold and Italic. A
		// nonzero box left alone also sets Italic, but only when a name exists.
		if (postScriptName != null)
		{
			string lowered = postScriptName.ToLower();
			if (lowered.IndexOf("bold") != -1)
			{
				flags |= ColumnFlags.Bold;
			}
			if (boxLeft != 0.0 || lowered.IndexOf("oblique") != -1 || lowered.IndexOf("italic") != -1)
			{
				flags |= ColumnFlags.Italic;
			}
		}
		// When nothing matched, including a null name, Regular is returned, so the flags are never
		// zero.
		if (flags == 0)
		{
			flags = ColumnFlags.Regular;
		}
		return flags;
	}
}
