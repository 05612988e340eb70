/*
 * Builds a tree of ElementNode2 nodes by their bkat level under a fixed root, then writes it to a
 * PdfWriter2 followed by each registered page style. AddNode keeps _last as the attach point. _pi
 * keeps one style per byzw() key, and a later style replaces an earlier one with the same key.
 */
using System.Collections;

internal sealed class ImageRegistry
{
	[FieldFlag]
	private BlockStore _csswriter;

	private ElementNode2 _root;

	private ElementNode2 _last;

	private Hashtable _pi;

	internal ImageRegistry(BlockStore csswriter)
	{
		_csswriter = csswriter;
		_root = new ElementNode2(_csswriter, StringTable.xjd(-301266080), -1, null, true);
		_last = _root;
		_pi = new Hashtable();
	}

	internal void AddNode(string atname, int pgbrk_before, IDrawable pageStyle, bool pageMargin)
	{
		_pi[pageStyle.byzw()] = pageStyle;
		ElementNode2 node = new ElementNode2(_csswriter, atname, pgbrk_before, pageStyle, pageMargin);
		// A node deeper than _last becomes its child, a shallower one walks up to the first
		// ancestor with a smaller bkat and attaches there, and an equal one becomes a sibling.
		// After levels 1, 2, 2, a level-1 node walks past both level-2 nodes and lands beside the
		// first.
		if (node.bkat > _last.bkat)
		{
			_last.AddChild(node);
		}
		else if (node.bkat < _last.bkat)
		{
			for (; _last.bkat >= node.bkat; _last = _last.GetParent())
			{
			}
			_last.AddChild(node);
		}
		else
		{
			_last.GetParent().AddChild(node);
		}
		_last = node;
	}

	internal void WriteTo(PdfWriter2 css)
	{
		css.bfug((FontMetricsBase)_root);
		css.tgl();
		css.tgi(StringTable.xjd(-301245151), StringTable.xjd(-301247999));
		if (_root.GetFirstChild() != null)
		{
			css.tgi(StringTable.xjd(-301289690), _root.GetFirstChild().byzw());
		}
		if (_root.GetLastChild() != null)
		{
			css.tgi(StringTable.xjd(-301289711), _root.GetLastChild().byzw());
		}
		css.tgm();
		css.bfuh((FontMetricsBase)_root);
		for (ElementNode2 child = _root.GetFirstChild(); child != null; child = child.GetNextSibling())
		{
			child.WriteTo(css);
		}
		// Hashtable key order is not defined, so styles may be written in a different order than
		// they were added.
		foreach (string key in _pi.Keys)
		{
			((IDrawable)_pi[key]).WriteXml(css);
		}
	}

	internal bool IsEmpty()
	{
		return _root.GetFirstChild() == null;
	}

	internal string GetName()
	{
		return _root.byzw();
	}
}
