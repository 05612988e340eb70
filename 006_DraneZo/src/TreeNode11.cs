/*
 * Builds a tree node from a parse context, recording a frame, a name, alternate text and an
 * enabled flag. It collects children of its own type plus one text handler that supplies its value
 * text. ReadIdentity reports to ajws according to which texts were found. Dispatch responds to a
 * single key by calling ajwt, ajwu or ajwv. EnsureLoaded calls ajww while no text handler has been
 * added.
 */
using System.Collections.Generic;

internal sealed class TreeNode11 : TreeNodeBase, IFrameSource
{
	private TextHandler valueHandler;

	private StringPair3 frame;

	private string altText;

	private string name;

	private List<TreeNode11> children = new List<TreeNode11>();

	private bool enabled = true;

	public TreeNode11(Node10 node)
		: base(node)
	{
	}

	public override void ReadIdentity(ParseContext context)
	{
		frame = StringPair3.Create(context);
		name = context.alau(94).__n0e0ca680fc98242befd8ef07();
		altText = context.alau(128).__n0e0ca680fc98242befd8ef07();
		// The flag is true only when this read returns 130.
		enabled = context.alau(234).__n89fb19598f301a1da5586b5c() == 130;
		// Non-empty alt text clears the name; otherwise an empty name and a non-empty name each
		// report to ajws through a different call.
		if (altText.Length > 0)
		{
			name = null;
		}
		else if (name.Length == 0)
		{
			ajws().__nf1de4bcc1aeec7e9b525bc1b(this, ajxd(), ajwk);
		}
		else
		{
			ajws().__n12533775e827f670e83fb6a2(this, ajxd(), StringDecoder2.GetString(1580679627), ajwm());
		}
	}

	internal override void Dispatch(IViewportInfo viewport, string key, string value)
	{
		// Only one key is handled. One value calls ajwt when a handler exists, another calls ajwu
		// when none exists, and any other value is passed on to ajwv.
		if (!StringDecoder2.GetString(1580666737).Equals(key))
		{
			return;
		}
		if (value.Equals(StringDecoder2.GetString(1580679239)))
		{
			if (valueHandler != null)
			{
				ajwt(viewport, StringDecoder2.GetString(1579542708));
			}
		}
		else if (value.Equals(StringDecoder2.GetString(1580679606)))
		{
			if (valueHandler == null)
			{
				ajwu(viewport, StringDecoder2.GetString(1579542708), StringDecoder2.GetString(1579543388));
			}
		}
		else
		{
			ajwv(viewport, key, value);
		}
	}

	internal override void EnsureLoaded()
	{
		if (valueHandler == null)
		{
			ajww(StringDecoder2.GetString(1579543406));
		}
	}

	internal override void AddChild(Node10 child)
	{
		// A later TextHandler replaces an earlier one, and children of any other type are ignored.
		if (child is TextHandler)
		{
			valueHandler = (TextHandler)child;
		}
		else if (child is TreeNode11)
		{
			children.Add(child as TreeNode11);
		}
	}

	public StringPair3 GetFrame()
	{
		return frame;
	}

	public string GetValueText()
	{
		// Returns an empty string, not null, when no text handler has been added.
		if (valueHandler != null)
		{
			return valueHandler.GetText();
		}
		return string.Empty;
	}

	public string GetAltText()
	{
		return altText;
	}

	public string GetName()
	{
		return name;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public List<TreeNode11> GetChildren()
	{
		return children;
	}

	public override string __n3fabb84777053298af0acb1f()
	{
		return StringDecoder2.GetString(1580679606);
	}

	public override int GetKindCode()
	{
		return 6;
	}
}
