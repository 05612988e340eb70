/// <summary>
/// Turns a ThemeRegistry into a node tree under a root named by fqf(). Each theme gets a node
/// tagged with its key, and that node holds one child per key/value entry. A theme node is attached
/// only when its navigator's __ne6cd44564210aa1848aa1547() is above zero. A source that is not a
/// ThemeRegistry yields just the bare root, and the parameterless constructor supplies a new
/// ThemeRegistry.
/// </summary>
internal sealed class NestedMapValue : FormatHandler
{
	public override TreeNode2 BuildNodes(ContentResolver resolver, object source)
	{
		AttributeNode themeNode, entryNode;
		AttributeNode root = resolver.GetOptions().rvn(fqf());
		if (source is ThemeRegistry)
		{
			ThemeRegistry registry = (ThemeRegistry)source;
			foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<string, string>> theme in registry.GetThemes())
			{
				themeNode = resolver.GetOptions().rvn(StringResources.ResourceText78);
				themeNode.SetValue(StringResources.ResourceText79, theme.Key);
				foreach (System.Collections.Generic.KeyValuePair<string, string> entry in theme.Value)
				{
					entryNode = resolver.GetOptions().rvn(StringResources.ResourceText78);
					entryNode.SetValue(StringResources.ResourceText79, entry.Key);
					entryNode.SetValue(StringResources.ResourceText80, entry.Value);
					themeNode.AppendChild((TreeNode2)entryNode);
				}

				if (themeNode.GetNavigator().__ne6cd44564210aa1848aa1547() > 0)
				{
					root.AppendChild((TreeNode2)themeNode);
				}
			}
		}

		return root;
	}

	public NestedMapValue() : this(new ThemeRegistry())
	{
	}

	public NestedMapValue(object source) : base(source, StringTable.GetString2(-231430823))
	{
	}
}
