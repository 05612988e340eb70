/*
 * A declaration whose value text becomes its own name only when the name, wrapped in a StringTable
 * delimiter, occurs in the name field.
 */
using System;
using System.Text;

internal sealed class UrlValue : DeclarationBase
{
	private string name = "-no-name";

	public UrlValue(string name, OwnerNode parent)
	{
		this.OriginalName = name;
		base.Parent = parent;
		base.Enabled = true;
		this.IsImportant = false;
		base.FallbackText = "UNKNOWN-VALUE";
	}

	public override void OnParentChanged(OwnerNode parent)
	{
	}

	public override void ResolveValue()
	{
		// FallbackText is assigned first, so a failed match leaves UNKNOWN-VALUE.
		base.ValueText = base.FallbackText;
		if (StringOps.Contains(this.name, StringTable.GetString(-1036706514) + this.OriginalName + StringTable.GetString(-1036706514), true))
		{
			base.ValueText = this.OriginalName;
		}
	}
}
