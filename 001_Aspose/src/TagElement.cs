/*
 * Represents a wrapper node named FRTWRAPPER. Its content is an FRTREF tag built from a type, a
 * reference and an object name, and it is written out as a document type entry.
 */
using System.Diagnostics;
using System.Text;

internal sealed class TagElement : Node
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly string reference;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly string objectName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly string type;

	public TagElement(string c, string e, string g, Node i)
		: base(i, NodeKind2.Wrapper)
	{
		type = c;
		reference = e;
		objectName = g;
	}

	public override string Name()
	{
		return "FRTWRAPPER";
	}

	/// <summary>
	/// The type always appears. The ref attribute appears only when non-empty, and the reference
	/// must not be null because its length is read directly. The objname attribute needs a
	/// non-null, non-empty name. For example, type "x" with empty ref and name gives &lt;FRTREF
	/// type="x".
	/// </summary>
	public override string Content()
	{
		StringBuilder stringBuilder = new StringBuilder("<FRTREF type=\"" + type + "\"");
		if (reference.Length > 0)
		{
			stringBuilder.Append(" ref=\"");
			stringBuilder.Append(reference);
			stringBuilder.Append('"');
		}
		if (objectName != null && objectName.Length > 0)
		{
			stringBuilder.Append(" objname=\"");
			stringBuilder.Append(objectName);
			stringBuilder.Append('"');
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Assigned content is ignored, since Content() is always rebuilt from the fields.
	/// </summary>
	public override void Content(string c)
	{
	}

	public override void WriteAttribute(XmlStreamWriter c)
	{
		c.WriteDocumentTypeEntry(Name(), Content());
	}
}
