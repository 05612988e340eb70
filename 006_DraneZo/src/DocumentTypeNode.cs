/*
 * Immutable DOM doctype node holding the name, public identifier, system identifier and internal
 * subset given at construction, exposed to scripts through the Tag attributes. NodeName is the
 * doctype name, and ToString rebuilds a doctype declaration from the stored values.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[ComVisibleAttribute(true)]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
[Scriptable]
[Tag("DocumentType")]
[Scope(ElementKind.Other)]
sealed class DocumentTypeNode : Node4
{
	private readonly string _name;
	private readonly string _publicId;
	private readonly string _systemId;
	private readonly string _internalSubset;

    public DocumentTypeNode(string dtName, string publicId, string systemId, string internalSubset, DomDocument owner)
        : base(owner)
    {
        _name = dtName;
        _publicId = publicId;
        _systemId = systemId;
        _internalSubset = internalSubset;
    }

	[Tag("name")]
	public string Name
	{
        get { return _name; }
	}

	[Tag("publicId")]
	public string PublicId
	{
        get { return _publicId; }
	}

	[Tag("systemId")]
	public string SystemId
	{
        get { return _systemId; }
	}

	[Tag("internalSubset")]
	public string InternalSubset
	{
        get { return _internalSubset; }
	}

    public override string NodeName => Name;
    /// <summary>
    /// 10 is the DOM DOCUMENT_TYPE_NODE constant.
    /// </summary>
    public override ushort NodeType => 10;

    public override string ToString()
    {
        var sb = StringBuilderPool.Rent();
        sb.AppendFormat("<!DOCTYPE {0}", _name);
        if (!string.IsNullOrEmpty(_publicId))
        {
            sb.AppendFormat(" PUBLIC \"{0}\"", _publicId);
        }

        // SYSTEM is written only when there is no public id, e.g. name html and system id s gives
        // <!DOCTYPE html SYSTEM "s">, while public id p gives <!DOCTYPE html PUBLIC "p" "s">; the
        // internal subset is never written.
        if (!string.IsNullOrEmpty(_systemId))
        {
            if (string.IsNullOrEmpty(_publicId))
            {
                sb.Append(" SYSTEM");
            }

            sb.AppendFormat(" \"{0}\"", _systemId);
        }

        sb.Append('>');
        var str = sb.ToString();
        StringBuilderPool.Return(sb);
        return str;
    }
}
