/*
 * Exposes a form element to script under the names given by the odl attributes. Each string
 * property reads its attribute through cuww and writes it through cuwy. The second argument to
 * cuww is string.Empty for most properties and a table string for acceptCharset and enctype.
 * Elements lists the child nodes of the kinds in elementKinds.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[lda]
[odl("HTMLFormElement")]
[pmt(kar.Window)]
internal sealed class HTMLFormElement : Link3, IElementContainer2
{
	/// <summary>
	/// Passed to jxw to choose which nodes appear in Elements.
	/// </summary>
	private static readonly NodeKind2[] elementKinds = new NodeKind2[8]
	{
		NodeKindTable.Kinds.dbcr,
		NodeKindTable.Kinds.dbdb,
		NodeKindTable.Kinds.dbcx,
		NodeKindTable.Kinds.dbcy,
		NodeKindTable.Kinds.dbcs,
		NodeKindTable.Kinds.dbcw,
		NodeKindTable.Kinds.dbcq,
		NodeKindTable.Kinds.dbbw
	};

	[odl("elements")]
	public IElementList Elements => new yfx(this, new jxw(elementKinds));

	[odl("length")]
	public int Length => Elements.Length;

	[odl("name")]
	public string Name
	{
		get
		{
			return cuww(NodeKindTable.kwq.dbnh, string.Empty);
		}
		set
		{
			cuwy(NodeKindTable.kwq.dbnh, value);
		}
	}

	[odl("acceptCharset")]
	public string AcceptCharset
	{
		get
		{
			return cuww(NodeKindTable.kwq.dboi, StringTable.agcb(1671310364));
		}
		set
		{
			cuwy(NodeKindTable.kwq.dboi, value);
		}
	}

	[odl("action")]
	public string Action
	{
		get
		{
			return cuww(NodeKindTable.kwq.dboj, string.Empty);
		}
		set
		{
			cuwy(NodeKindTable.kwq.dboj, value);
		}
	}

	[odl("enctype")]
	public string Enctype
	{
		get
		{
			return cuww(NodeKindTable.kwq.dbok, StringTable.agcb(1671308269));
		}
		set
		{
			cuwy(NodeKindTable.kwq.dbok, value);
		}
	}

	[odl("method")]
	public string Method
	{
		get
		{
			return cuww(NodeKindTable.kwq.dbol, string.Empty);
		}
		set
		{
			cuwy(NodeKindTable.kwq.dbol, value);
		}
	}

	[odl("target")]
	public string Target
	{
		get
		{
			return cuww(NodeKindTable.kwq.dbnx, string.Empty);
		}
		set
		{
			cuwy(NodeKindTable.kwq.dbnx, value);
		}
	}

	[odl("submit")]
	public void Submit()
	{
	}

	[odl("reset")]
	public void Reset()
	{
	}
}
