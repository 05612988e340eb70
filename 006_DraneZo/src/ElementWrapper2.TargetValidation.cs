using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ConfigAttribute((ElementFlags)1)]
internal sealed partial class ElementWrapper2 : ElementBase
{
	[SpecialName]
	internal override string GetTypeName()
	{
		return "W252-ns28";
	}

	internal static ElementWrapper2 Create(Context4 context)
	{
		return new ElementWrapper2(context);
	}

	public override void Accept(Visitor4 visitor)
	{
		visitor.__n283500797ac8ebf85968f65f(this);
	}

	/// <summary>
	/// Accepts a LeafNode, or an ElementNode2 whose ctsv() is an Element2. Any other node throws
	/// the exception built by dbux.
	/// </summary>
	protected override void ValidateTarget(Node node)
	{
		if (node is LeafNode)
		{
			return;
		}
		ElementNode2 elementNode = node as ElementNode2;
		if (elementNode != null)
		{
			if (!(elementNode.ctsv() is Element2))
			{
				throw ExceptionFactory.dbux(node);
			}
			return;
		}
		throw ExceptionFactory.dbux(node);
	}

	/// <summary>
	/// Returns 0 when there is no node. Otherwise the first node must be an ElementNode2 holding an
	/// Element2.
	/// </summary>
	public int GetFirstCount()
	{
		Node first = bhbw().FirstOrDefault();
		if (first == null)
		{
			return 0;
		}
		return ((Element2)((ElementNode2)first).ctsv()).ckgt();
	}

	/// <summary>
	/// Returns an empty string when there is no node, with the same requirement on the first node.
	/// </summary>
	public string GetFirstLabel()
	{
		Node first = bhbw().FirstOrDefault();
		if (first == null)
		{
			return string.Empty;
		}
		return ((Element2)((ElementNode2)first).ctsv()).ckgu();
	}
}
