using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute((ElementKind)1)]
internal sealed partial class MetadataNode : TreeNode18
{
	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1580268784);
	}

	internal static MetadataNode FromSource(Exporter source)
	{
		return new MetadataNode(source);
	}

	public override void __n8434553e4cedd6c23429b2a2(NodeVisitor7 visitor)
	{
		visitor.VisitMetadata(this);
	}

	protected override void WriteChildren(NotifyingTextWriter writer)
	{
		TreeNode18.ChildCollection children = GetChildren();
		children.__na0468dedb8280cfd70f362e5(writer);
	}

	public string ToText()
	{
		string result = null;
		// The children are written to an in-memory writer and its text is returned; the writer is
		// disposed before returning.
		using (System.IO.StringWriter stringWriter = new System.IO.StringWriter())
		{
			GetChildren().__na0468dedb8280cfd70f362e5(stringWriter);
			result = stringWriter.ToString();
		}
		return result;
	}

	public void NavigateTo(string target)
	{
		// Every existing child is detached first, so after this call the node holds only the
		// formula built for the target.
		while (FirstChild() != null)
		{
			RemoveChild(FirstChild());
		}
		FormulaNode newChild = Owner().GetHeader().fvoi(target);
		AppendChild(newChild);
	}
}
