/*
 * A tree node with text, label, caption, a parent link, a position and several string-keyed
 * tables: attributes, defaults, overrides and Extras. Children sit in a table keyed by index, and
 * the public lists and Tags are filled by other code. Every constructor adds one entry to
 * defaults. MergeDefaults later copies into attributes each default that neither the attributes
 * nor the parsed style attribute already supply. Clone copies the tables and recursively clones
 * the children.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;



internal class StyledNode
{
	private StyledNode parent;

	private int position;

	/// <summary>
	/// Constructors replace this table with the caller's, so a null argument makes MergeDefaults
	/// and Clone throw NullReferenceException.
	/// </summary>
	private Hashtable attributes = new Hashtable();

	private Hashtable defaults = new Hashtable();

	private Hashtable overrides = new Hashtable();

	internal Hashtable Extras = new Hashtable();

	/// <summary>
	/// Clone reads children by the integer keys 0 to Count - 1, so the keys must run without holes
	/// from 0.
	/// </summary>
	private Hashtable children = new Hashtable();

	private string text = string.Empty;

	private string label;

	private string caption = string.Empty;

	private GraphicsPath path;

	private int selectedIndex = -1;

	internal ArrayList Lines = new ArrayList();

	internal ArrayList Points = new ArrayList();

	internal ArrayList Curves = new ArrayList();

	internal ArrayList Brushes = new ArrayList();

	internal ArrayList Pens = new ArrayList();

	internal ArrayList Gaps = new ArrayList();

	internal ArrayList Sections = new ArrayList();

	internal ArrayList Ranges = new ArrayList();

	internal ArrayList Stops = new ArrayList();

	internal ArrayList Marks = new ArrayList();

	internal ArrayList Frames = new ArrayList();

	internal ArrayList Slots = new ArrayList();

	internal Hashtable Tags = new Hashtable();

	/// <summary>
	/// Label is set to empty here, but the parameterless constructor leaves it null.
	/// </summary>
	public StyledNode(string text, Hashtable attributes, StyledNode parent)
	{
		this.SetText(text);
		this.SetLabel(string.Empty);
		this.SetParent(parent);
		this.SetAttributes(attributes);
		this.AddDefaultStyle();
	}

	public StyledNode(string text, string label, Hashtable attributes, StyledNode parent, int position)
	{
		this.SetLabel(label);
		this.SetText(text);
		this.SetParent(parent);
		this.SetAttributes(attributes);
		this.SetPosition(position);
		this.AddDefaultStyle();
	}

	public StyledNode(string text, Hashtable attributes, StyledNode parent, int position)
	{
		this.SetText(text);
		this.SetLabel(string.Empty);
		this.SetParent(parent);
		this.SetAttributes(attributes);
		this.SetPosition(position);
		this.AddDefaultStyle();
	}

	public StyledNode()
	{
		this.AddDefaultStyle();
	}

	public virtual StyledNode GetParentNode()
	{
		return this.GetParent();
	}

	public virtual GraphicsPath GetPath()
	{
		return this.path;
	}

	public StyledNode GetParent()
	{
		return this.parent;
	}

	public void SetParent(StyledNode value)
	{
		this.parent = value;
	}

	public int GetPosition()
	{
		return this.position;
	}

	public void SetPosition(int value)
	{
		this.position = value;
	}

	public Hashtable GetAttributes()
	{
		return this.attributes;
	}

	public void SetAttributes(Hashtable value)
	{
		this.attributes = value;
	}

	public Hashtable GetDefaults()
	{
		return this.defaults;
	}

	public void SetDefaults(Hashtable value)
	{
		this.defaults = value;
	}

	public Hashtable GetOverrides()
	{
		return this.overrides;
	}

	public void SetOverrides(Hashtable value)
	{
		this.overrides = value;
	}

	public Hashtable GetChildren()
	{
		return this.children;
	}

	public void SetChildren(Hashtable value)
	{
		this.children = value;
	}

	public string GetText()
	{
		return this.text;
	}

	public void SetText(string value)
	{
		this.text = value;
	}

	public string GetLabel()
	{
		return this.label;
	}

	public void SetLabel(string value)
	{
		this.label = value;
	}

	public string GetCaption()
	{
		return this.caption;
	}

	public void SetCaption(string value)
	{
		this.caption = value;
	}

	public int GetSelectedIndex()
	{
		return this.selectedIndex;
	}

	public void SetSelectedIndex(int value)
	{
		this.selectedIndex = value;
	}

	/// <summary>
	/// The conditional add runs before the defaults loop, so its value for that key wins over the
	/// one AddDefaultStyle put in defaults. Hashtable.Add would throw on an existing key, which the
	/// ContainsKey checks avoid.
	/// </summary>
	public void MergeDefaults()
	{
		Hashtable hashtable = StyledNode.ParseStyleAttribute(this);
		if ((this.GetAttributes().ContainsKey(StringTable.xjd(-301286145)) || hashtable.ContainsKey(StringTable.xjd(-301286145))) && !this.GetAttributes().ContainsKey(StringTable.xjd(-301286179)) && !hashtable.ContainsKey(StringTable.xjd(-301286179)))
		{
			this.GetAttributes().Add(StringTable.xjd(-301286179), StringTable.xjd(-301362082));
		}
		foreach (object obj in this.GetDefaults().Keys)
		{
			string key = obj.ToString();
			bool found = false;
			if (this.GetAttributes().ContainsKey(key))
			{
				found = true;
			}
			else if (this.GetAttributes().ContainsKey(StringTable.xjd(-301208447)))
			{
				if (hashtable.ContainsKey(key))
				{
					found = true;
				}
			}
			if (!found)
			{
				this.GetAttributes().Add(key, this.GetDefaults()[key]);
			}
		}
	}

	public virtual bool HasChildren()
	{
		return this.GetChildren().Count > 0;
	}

	/// <summary>
	/// The new node already carries the AddDefaultStyle entry, so that key keeps the new node's
	/// value. Keys are re-added as strings, while values are the same object references. Label,
	/// selected index, path, the lists and Tags are not copied, and the parent is the source's own
	/// parent.
	/// </summary>
	public virtual object Clone()
	{
		StyledNode copy = new StyledNode();
		foreach (object obj in this.GetAttributes().Keys)
		{
			string key = obj.ToString();
			if (!copy.GetAttributes().ContainsKey(key))
			{
				copy.GetAttributes().Add(key, this.GetAttributes()[key]);
			}
		}
		foreach (object obj2 in this.GetDefaults().Keys)
		{
			string key2 = obj2.ToString();
			if (!copy.GetDefaults().ContainsKey(key2))
			{
				copy.GetDefaults().Add(key2, this.GetDefaults()[key2]);
			}
		}
		foreach (object obj3 in this.GetOverrides().Keys)
		{
			string key3 = obj3.ToString();
			if (!copy.GetOverrides().ContainsKey(key3))
			{
				copy.GetOverrides().Add(key3, this.GetOverrides()[key3]);
			}
		}
		foreach (object obj4 in this.Extras.Keys)
		{
			string key4 = obj4.ToString();
			if (!copy.Extras.ContainsKey(key4))
			{
				copy.Extras.Add(key4, this.Extras[key4]);
			}
		}
		copy.SetText(this.GetText());
		copy.SetCaption(this.GetCaption());
		copy.SetParent(this.GetParent());
		copy.SetPosition(this.GetPosition());
		int count = this.GetChildren().Count;
		for (int i = 0; i < count; i++)
		{
			StyledNode child = (StyledNode)this.GetChildren()[i];
			StyledNode childCopy = (StyledNode)child.Clone();
			// Each cloned child is re-parented to the copy and stored under the next index, which
			// keeps the order.
			childCopy.SetParent(copy);
			copy.GetChildren().Add(copy.GetChildren().Count, childCopy);
		}
		return copy;
	}

	private void AddDefaultStyle()
	{
		this.GetDefaults().Add(StringTable.xjd(-301286179), StringTable.xjd(-300945372));
	}

	/// <summary>
	/// Splits the style attribute into entries and then into key and value pairs; entries without a
	/// value are skipped, and a repeated key keeps its last value.
	/// </summary>
	private static Hashtable ParseStyleAttribute(StyledNode node)
	{
		Hashtable hashtable = new Hashtable();
		if (!node.GetAttributes().ContainsKey(StringTable.xjd(-301208447)))
		{
			return hashtable;
		}
		foreach (string part in GeometryHelper.SplitTextByDelimiters(node.GetAttributes()[StringTable.xjd(-301208447)].ToString(), new string[]
		{
			StringTable.xjd(-301351693)
		}))
		{
			string[] array = GeometryHelper.SplitTextByDelimiters(part, new string[]
			{
				StringTable.xjd(-301351153)
			});
			// Keys and values are trimmed, and any pieces after the second are ignored.
			if (array.Length >= 2)
			{
				hashtable[array[0].Trim()] = array[1].Trim();
			}
		}
		return hashtable;
	}
}
