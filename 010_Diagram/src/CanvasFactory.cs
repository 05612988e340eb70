/*
 * Builds and edits a diagram model held in a NodeTree. It creates nodes, inserts them under a
 * parent with optional repositioning and source/target links, keeps their geometry inside a
 * content area, and resolves each node's style dictionary from named themes in a ThemeRegistry.
 * Node creation reaches InsertNodes, directly or through InsertNode, and InsertNodesCore places
 * each node through a LayoutBatch before calling ConstrainNode and LinkTerminal. Style lookups go
 * through GetNodeStyles, which prefers the per-node state from the LayoutContext and otherwise
 * builds styles from themes, image plugins and color fallbacks taken from the two axis strings.
 * GetBoundingBox walks up parents recursively to turn relative and parent-local geometry into one
 * box, and ConstrainNode relies on it.
 */
using System;
using System.Collections.Generic;

internal sealed class CanvasFactory
{
	private NodeTree document;

	private ThemeRegistry settings;

	private LayoutContext host;

	private bool snapping;

	/// <summary>
	/// When true, LinkTerminal clears the ResourceText55 or ResourceText65 style key on each node
	/// it links.
	/// </summary>
	private bool keepAspect;

	/// <summary>
	/// When false, ConstrainNode leaves nodes with locked (relative) geometry untouched.
	/// </summary>
	private bool wrapping;

	private bool animate;

	/// <summary>
	/// Enables ShouldFitToParent, which adds the parent's content area to ConstrainNode's limits.
	/// </summary>
	private bool collapse;

	private bool stretch;

	/// <summary>
	/// Second fallback in ResolveDefaultParent, used when the host reports no active root.
	/// </summary>
	private TreeNode3 selection;

	/// <summary>
	/// Searched in list order by ResolveImage, and the first plugin returning a non-null value
	/// wins.
	/// </summary>
	private List<PropertyBag2> plugins;

	private double spacing;

	/// <summary>
	/// InsertNodesCore clamps moved coordinates to zero or more only while this is false.
	/// </summary>
	private bool clampBounds;

	private List<string> tags;

	/// <summary>
	/// Fixed area used by ConstrainNode; null means only the parent content area, if any, limits a
	/// node.
	/// </summary>
	private BoundingBox contentBox;

	/// <summary>
	/// Fraction of the parent area's width and height that GetMarginRatio can add on each side.
	/// </summary>
	private double margin;

	/// <summary>
	/// With secondaryAxis, supplies the replacement values ResolveColorDefaults writes into color
	/// keys that hold the placeholder value.
	/// </summary>
	private string primaryAxis;

	private string secondaryAxis;

	public CanvasFactory(NodeTree tree, ThemeRegistry themes)
	{
		// A null tree is replaced by an empty NodeTree, so Document() is never null after
		// construction.
		SetDocument((tree != null) ? tree : new NodeTree());
		SetSettings((themes != null) ? themes : new ThemeRegistry());
		// The built-in themes are registered only into a registry created here; a caller's
		// registry is used as given.
		if (themes == null)
		{
			InitializeDefaultThemes();
		}
		// Created after the document and settings are assigned, and given this factory.
		SetHost(new LayoutContext(this));
		SetPlugins(new List<PropertyBag2>());
		SetKeepAspect(true);
		SetWrapping(true);
		SetCollapse(false);
		SetSpacing(10.0);
		SetClampBounds(true);
		// Starts with no fixed content area, so ConstrainNode only acts when ShouldFitToParent
		// yields a parent area.
		SetContentBox((BoundingBox)null);
		SetMargin(0.5);
		// The axis strings come from the string table and can be replaced later with the setters.
		primaryAxis = StringTable.GetString2(-231428995);
		secondaryAxis = StringTable.GetString2(-231423664);
	}

	public NodeTree Document()
	{
		return document;
	}

	public void SetDocument(NodeTree value)
	{
		document = value;
	}

	public ThemeRegistry Settings()
	{
		return settings;
	}

	public void SetSettings(ThemeRegistry value)
	{
		settings = value;
	}

	public LayoutContext Host()
	{
		return host;
	}

	public void SetHost(LayoutContext value)
	{
		host = value;
	}

	public bool Snapping()
	{
		return snapping;
	}

	public void SetSnapping(bool value)
	{
		snapping = value;
	}

	public bool KeepAspect()
	{
		return keepAspect;
	}

	public void SetKeepAspect(bool value)
	{
		keepAspect = value;
	}

	public bool Wrapping()
	{
		return wrapping;
	}

	public void SetWrapping(bool value)
	{
		wrapping = value;
	}

	public bool Animate()
	{
		return animate;
	}

	public void SetAnimate(bool value)
	{
		animate = value;
	}

	public bool Collapse()
	{
		return collapse;
	}

	public void SetCollapse(bool value)
	{
		collapse = value;
	}

	public bool Stretch()
	{
		return stretch;
	}

	public void SetStretch(bool value)
	{
		stretch = value;
	}

	public TreeNode3 Selection()
	{
		return selection;
	}

	public void SetSelection(TreeNode3 value)
	{
		selection = value;
	}

	public List<PropertyBag2> Plugins()
	{
		return plugins;
	}

	public void SetPlugins(List<PropertyBag2> value)
	{
		plugins = value;
	}

	public double Spacing()
	{
		return spacing;
	}

	public void SetSpacing(double value)
	{
		spacing = value;
	}

	public bool ClampBounds()
	{
		return clampBounds;
	}

	public void SetClampBounds(bool value)
	{
		clampBounds = value;
	}

	public List<string> Tags()
	{
		return tags;
	}

	public void SetTags(List<string> value)
	{
		tags = value;
	}

	public BoundingBox ContentBox()
	{
		return contentBox;
	}

	public void SetContentBox(BoundingBox value)
	{
		contentBox = value;
	}

	public double Margin()
	{
		return margin;
	}

	public void SetMargin(double value)
	{
		margin = value;
	}

	public string PrimaryAxis()
	{
		return primaryAxis;
	}

	public void SetPrimaryAxis(string value)
	{
		primaryAxis = value;
	}

	public string SecondaryAxis()
	{
		return secondaryAxis;
	}

	public void SetSecondaryAxis(string value)
	{
		secondaryAxis = value;
	}

	/// <summary>
	/// Returns whatever Document().IsHidden reports; ConstrainNode uses it to decide whether a
	/// node's subtree counts toward its bounds.
	/// </summary>
	public bool IsContainer(TreeNode3 node)
	{
		return Document().IsHidden(node);
	}

	private bool UsesMargin(TreeNode3 node)
	{
		return false;
	}

	/// <summary>
	/// True only when Collapse() is set and the node's parent is not a folded node, so
	/// ConstrainNode then also limits the node to GetParentContentArea.
	/// </summary>
	private bool ShouldFitToParent(TreeNode3 node)
	{
		if (Collapse())
		{
			return !Document().IsFoldedNode(Document().GetParent(node));
		}
		return false;
	}

	/// <summary>
	/// Reads the ResourceText53 style of the node and returns true when it equals ResourceText75 or
	/// one of the two table strings.
	/// </summary>
	private bool IsStackContainer(TreeNode3 node, bool ignoreState)
	{
		string layout = null;
		// A null or folded node, or one whose parent is Document().FindLastNode(null), skips the
		// style lookup and leaves layout null.
		if (node != null && !Document().IsFoldedNode(node) && Document().GetParent(node) != Document().FindLastNode(null))
		{
			Dictionary<string, string> dictionary = GetNodeStyles(node, ignoreState);
			if (dictionary.ContainsKey(StringResources.ResourceText53))
			{
				layout = dictionary[StringResources.ResourceText53];
			}
		}
		// The negated tests mean: the first two values return true at once, and otherwise the
		// result is the comparison with the third value.
		if (!(layout == StringResources.ResourceText75) && !(layout == StringTable.GetString2(-231429005)))
		{
			return layout == StringTable.GetString2(-231429049);
		}
		return true;
	}

	public ShapeFrame GetBoxInfo(TreeNode3 node)
	{
		return Document().GetGeometry(node);
	}

	/// <summary>
	/// Gives ConstrainNode the factor by which the parent area is grown; 0 leaves the area
	/// unchanged.
	/// </summary>
	private double GetMarginRatio(TreeNode3 node)
	{
		if (!UsesMargin(node))
		{
			return 0.0;
		}
		return Margin();
	}

	/// <summary>
	/// Builds a theme by starting from a copy of the named base theme, when one exists, and
	/// overlaying the given values key by key, so a value in the given values wins over the base.
	/// </summary>
	private void RegisterTheme(string name, Dictionary<string, string> values, string baseName)
	{
		Dictionary<string, string> value;
		// The base is copied into a new dictionary at registration time, so later edits to the
		// base theme are not seen by this one; a base name that is not registered yet silently
		// gives an empty start.
		Dictionary<string, string> dictionary = ((baseName != null && Settings().GetThemes().TryGetValue(baseName, out value)) ? new Dictionary<string, string>(value) : new Dictionary<string, string>());
		foreach (KeyValuePair<string, string> item in values)
		{
			dictionary[item.Key] = item.Value;
		}
		Settings().SetTheme(name, dictionary);
	}

	/// <summary>
	/// Registers a theme with three color keys on top of the theme named by string -231429034,
	/// which InitializeDefaultThemes registers before its first call here.
	/// </summary>
	private void RegisterColoredTheme(string name, string firstColor, string secondColor, string thirdColor)
	{
		string text = name;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428322), firstColor);
		dictionary.Add(StringTable.GetString2(-231427947), secondColor);
		dictionary.Add(StringTable.GetString2(-231428363), thirdColor);
		RegisterTheme(text, dictionary, StringTable.GetString2(-231429034));
	}

	/// <summary>
	/// Same three color keys as RegisterColoredTheme but with no base theme, so only these keys are
	/// set.
	/// </summary>
	private void RegisterPlainColorTheme(string name, string firstColor, string secondColor, string thirdColor)
	{
		string text = name;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428322), firstColor);
		dictionary.Add(StringTable.GetString2(-231427947), secondColor);
		dictionary.Add(StringTable.GetString2(-231428363), thirdColor);
		RegisterTheme(text, dictionary, null);
	}

	/// <summary>
	/// Fills the registry with the built-in themes; the order of registrations matters because
	/// later themes copy earlier ones as their base.
	/// </summary>
	private void InitializeDefaultThemes()
	{
		// Existing entries are removed first, so only the themes below remain.
		Settings().GetThemes().Clear();
		string text = StringTable.GetString2(-231429078);
		Dictionary<string, string> obj = new Dictionary<string, string>
		{
			{
				StringTable.GetString2(-231428200),
				StringTable.GetString2(-231429066)
			},
			{
				StringTable.GetString2(-231428142),
				StringTable.GetString2(-231428858)
			},
			{
				StringTable.GetString2(-231428235),
				StringTable.GetString2(-231429110)
			},
			{
				StringTable.GetString2(-231429117),
				StringTable.GetString2(-231428884)
			},
			{
				StringTable.GetString2(-231427986),
				StringTable.GetString2(-231427615)
			},
			{
				StringTable.GetString2(-231428446),
				StringTable.GetString2(-231427604)
			},
			{
				StringTable.GetString2(-231427947),
				StringTable.GetString2(-231428868)
			},
			{
				StringTable.GetString2(-231428363),
				StringTable.GetString2(-231428868)
			},
			{
				StringTable.GetString2(-231428251),
				StringTable.GetString2(-231428868)
			}
		};
		RegisterTheme(text, obj, null);
		string text2 = StringTable.GetString2(-231428878);
		obj = new Dictionary<string, string>
		{
			{
				StringTable.GetString2(-231428200),
				StringTable.GetString2(-231428810)
			},
			{
				StringTable.GetString2(-231428145),
				StringTable.GetString2(-231428868)
			},
			{
				StringTable.GetString2(-231428015),
				StringTable.GetString2(-231427657)
			},
			{
				StringTable.GetString2(-231428235),
				StringTable.GetString2(-231428900)
			},
			{
				StringTable.GetString2(-231429117),
				StringTable.GetString2(-231428884)
			},
			{
				StringTable.GetString2(-231427986),
				StringTable.GetString2(-231427615)
			},
			{
				StringTable.GetString2(-231428446),
				StringTable.GetString2(-231427604)
			},
			{
				StringTable.GetString2(-231428466),
				StringTable.GetString2(-231419467)
			},
			{
				StringTable.GetString2(-231428363),
				StringTable.GetString2(-231428868)
			},
			{
				StringTable.GetString2(-231428251),
				StringTable.GetString2(-231428868)
			}
		};
		RegisterTheme(text2, obj, null);
		string text3 = StringTable.GetString2(-231428907);
		Dictionary<string, string> dictionary;
		obj = new Dictionary<string, string>
		{
			{
				StringTable.GetString2(-231427947),
				StringTable.GetString2(-231427594)
			},
			{
				StringTable.GetString2(-231428322),
				StringTable.GetString2(-231427594)
			},
			{
				StringTable.GetString2(-231428363),
				StringTable.GetString2(-231427594)
			},
			{
				StringTable.GetString2(-231427986),
				StringTable.GetString2(-231428952)
			},
			{
				StringTable.GetString2(-231428446),
				StringTable.GetString2(-231428957)
			}
		};
		RegisterTheme(text3, obj, null);
		string text4 = StringTable.GetString2(-231428939);
		dictionary = new Dictionary<string, string>
		{
			{
				StringTable.GetString2(-231428145),
				StringTable.GetString2(-231428868)
			},
			{
				StringTable.GetString2(-231428235),
				StringTable.GetString2(-231428900)
			}
		};
		// Its base, string -231428907, is the theme registered just above, so that theme must stay
		// before this call.
		RegisterTheme(text4, dictionary, StringTable.GetString2(-231428907));
		string text5 = StringTable.GetString2(-231429066);
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428284), StringTable.GetString2(-231419467));
		dictionary.Add(StringTable.GetString2(-231427986), StringTable.GetString2(-231428952));
		dictionary.Add(StringTable.GetString2(-231428446), StringTable.GetString2(-231427604));
		dictionary.Add(StringTable.GetString2(-231428987), StringTable.GetString2(-231419829));
		dictionary.Add(StringTable.GetString2(-231428514), StringTable.GetString2(-231410956));
		dictionary.Add(StringTable.GetString2(-231428965), StringTable.GetString2(-231411078));
		dictionary.Add(StringTable.GetString2(-231429276), StringTable.GetString2(-231411078));
		dictionary.Add(StringTable.GetString2(-231428466), StringTable.GetString2(-231419467));
		RegisterTheme(text5, dictionary, null);
		string text6 = StringTable.GetString2(-231429258);
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231427986), StringTable.GetString2(-231427615));
		dictionary.Add(StringTable.GetString2(-231429303), StringTable.GetString2(-231427615));
		dictionary.Add(StringTable.GetString2(-231429286), StringTable.GetString2(-231429314));
		dictionary.Add(StringTable.GetString2(-231428446), StringTable.GetString2(-231428957));
		dictionary.Add(StringTable.GetString2(-231428549), StringTable.GetString2(-231422036));
		dictionary.Add(StringTable.GetString2(-231428145), StringTable.GetString2(-231428868));
		dictionary.Add(StringTable.GetString2(-231428987), StringTable.GetString2(-231417702));
		dictionary.Add(StringTable.GetString2(-231428514), StringTable.GetString2(-231417702));
		dictionary.Add(StringTable.GetString2(-231428284), StringTable.GetString2(-231417702));
		dictionary.Add(StringTable.GetString2(-231428965), StringTable.GetString2(-231411168));
		dictionary.Add(StringTable.GetString2(-231429276), StringTable.GetString2(-231411168));
		// Based on the theme registered just above under string -231429066; its keys override that
		// copy.
		RegisterTheme(text6, dictionary, StringTable.GetString2(-231429066));
		string text7 = StringTable.GetString2(-231428825);
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428200), StringTable.GetString2(-231428825));
		dictionary.Add(StringTable.GetString2(-231428235), StringTable.GetString2(-231429110));
		dictionary.Add(StringTable.GetString2(-231428284), StringTable.GetString2(-231419467));
		dictionary.Add(StringTable.GetString2(-231428379), StringTable.GetString2(-231429325));
		RegisterTheme(text7, dictionary, null);
		string text8 = StringTable.GetString2(-231429372);
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428446), StringTable.GetString2(-231428957));
		dictionary.Add(StringTable.GetString2(-231427947), StringTable.GetString2(-231427594));
		dictionary.Add(StringTable.GetString2(-231428363), StringTable.GetString2(-231427594));
		dictionary.Add(StringTable.GetString2(-231428322), StringTable.GetString2(-231427594));
		dictionary.Add(StringTable.GetString2(-231429352), StringTable.GetString2(-231417702));
		RegisterTheme(text8, dictionary, null);
		string text9 = StringTable.GetString2(-231429148);
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428200), StringTable.GetString2(-231429148));
		dictionary.Add(StringTable.GetString2(-231428142), StringTable.GetString2(-231429126));
		RegisterTheme(text9, dictionary, null);
		string text10 = StringTable.GetString2(-231429183);
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428200), StringTable.GetString2(-231429183));
		dictionary.Add(StringTable.GetString2(-231428142), StringTable.GetString2(-231429161));
		RegisterTheme(text10, dictionary, null);
		string text11 = StringTable.GetString2(-231429186);
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428200), StringTable.GetString2(-231429186));
		dictionary.Add(StringTable.GetString2(-231428142), StringTable.GetString2(-231429235));
		RegisterTheme(text11, dictionary, null);
		string text12 = StringTable.GetString2(-231429227);
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428200), StringTable.GetString2(-231429227));
		dictionary.Add(StringTable.GetString2(-231428409), StringTable.GetString2(-231429528));
		dictionary.Add(StringTable.GetString2(-231428145), StringTable.GetString2(-231428868));
		dictionary.Add(StringTable.GetString2(-231428446), StringTable.GetString2(-231428957));
		dictionary.Add(StringTable.GetString2(-231428549), StringTable.GetString2(-231429536));
		RegisterTheme(text12, dictionary, null);
		string text13 = StringTable.GetString2(-231428101);
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428200), StringTable.GetString2(-231428101));
		dictionary.Add(StringTable.GetString2(-231428145), StringTable.GetString2(-231428868));
		dictionary.Add(StringTable.GetString2(-231428446), StringTable.GetString2(-231428957));
		dictionary.Add(StringTable.GetString2(-231429286), StringTable.GetString2(-231429314));
		RegisterTheme(text13, dictionary, null);
		string text14 = StringTable.GetString2(-231429512);
		Dictionary<string, string> obj2;
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428142), StringTable.GetString2(-231429126));
		// This and the next theme copy the one registered under string -231428101 above, each
		// changing only the ResourceText -231428142 entry.
		RegisterTheme(text14, dictionary, StringTable.GetString2(-231428101));
		string text15 = StringTable.GetString2(-231429559);
		Dictionary<string, string> obj3 = new Dictionary<string, string>();
		obj3.Add(StringTable.GetString2(-231428142), StringTable.GetString2(-231429161));
		RegisterTheme(text15, obj3, StringTable.GetString2(-231428101));
		string text16 = StringTable.GetString2(-231428781);
		dictionary = new Dictionary<string, string>();
		dictionary.Add(StringTable.GetString2(-231428200), StringTable.GetString2(-231428781));
		dictionary.Add(StringTable.GetString2(-231429548), StringTable.GetString2(-231427594));
		dictionary.Add(StringTable.GetString2(-231427947), StringTable.GetString2(-231428868));
		RegisterTheme(text16, dictionary, null);
		// Registered before the RegisterColoredTheme calls below, which use this name as their
		// base; moving it after them would give those themes no base values.
		string text17 = StringTable.GetString2(-231429034);
		obj2 = new Dictionary<string, string>();
		obj2.Add(StringTable.GetString2(-231428500), StringTable.GetString2(-231419467));
		obj2.Add(StringTable.GetString2(-231429596), StringTable.GetString2(-231419467));
		RegisterTheme(text17, obj2, null);
		// Each colored theme below has a plain twin further down with the same three color
		// arguments and no base theme.
		RegisterColoredTheme(StringTable.GetString2(-231429576), StringTable.GetString2(-231429581), StringTable.GetString2(-231429631), StringTable.GetString2(-231429609));
		RegisterColoredTheme(StringTable.GetString2(-231429403), StringTable.GetString2(-231429384), StringTable.GetString2(-231429426), StringTable.GetString2(-231429412));
		RegisterColoredTheme(StringTable.GetString2(-231429422), StringTable.GetString2(-231429466), StringTable.GetString2(-231429452), StringTable.GetString2(-231429494));
		RegisterColoredTheme(StringTable.GetString2(-231429480), StringTable.GetString2(-231429784), StringTable.GetString2(-231429452), StringTable.GetString2(-231429762));
		RegisterColoredTheme(StringTable.GetString2(-231429812), StringTable.GetString2(-231429823), StringTable.GetString2(-231429801), StringTable.GetString2(-231429851));
		RegisterColoredTheme(StringTable.GetString2(-231429829), StringTable.GetString2(-231429880), StringTable.GetString2(-231429858), StringTable.GetString2(-231429652));
		RegisterColoredTheme(StringTable.GetString2(-231429662), StringTable.GetString2(-231429644), StringTable.GetString2(-231429686), StringTable.GetString2(-231429672));
		RegisterColoredTheme(StringTable.GetString2(-231429714), StringTable.GetString2(-231429727), StringTable.GetString2(-231429705), StringTable.GetString2(-231429755));
		RegisterColoredTheme(StringTable.GetString2(-231429733), StringTable.GetString2(-231430040), StringTable.GetString2(-231430018), StringTable.GetString2(-231430068));
		RegisterPlainColorTheme(StringTable.GetString2(-231430078), StringTable.GetString2(-231429581), StringTable.GetString2(-231429631), StringTable.GetString2(-231429609));
		RegisterPlainColorTheme(StringTable.GetString2(-231430061), StringTable.GetString2(-231429384), StringTable.GetString2(-231429426), StringTable.GetString2(-231429412));
		RegisterPlainColorTheme(StringTable.GetString2(-231430084), StringTable.GetString2(-231429466), StringTable.GetString2(-231429452), StringTable.GetString2(-231429494));
		RegisterPlainColorTheme(StringTable.GetString2(-231430130), StringTable.GetString2(-231429784), StringTable.GetString2(-231429452), StringTable.GetString2(-231429762));
		RegisterPlainColorTheme(StringTable.GetString2(-231430124), StringTable.GetString2(-231429823), StringTable.GetString2(-231429801), StringTable.GetString2(-231429851));
		RegisterPlainColorTheme(StringTable.GetString2(-231429913), StringTable.GetString2(-231429880), StringTable.GetString2(-231429858), StringTable.GetString2(-231429652));
		RegisterPlainColorTheme(StringTable.GetString2(-231429902), StringTable.GetString2(-231429644), StringTable.GetString2(-231429686), StringTable.GetString2(-231429672));
		RegisterPlainColorTheme(StringTable.GetString2(-231429950), StringTable.GetString2(-231429727), StringTable.GetString2(-231429705), StringTable.GetString2(-231429755));
		RegisterPlainColorTheme(StringTable.GetString2(-231429933), StringTable.GetString2(-231430040), StringTable.GetString2(-231430018), StringTable.GetString2(-231430068));
	}

	/// <summary>
	/// Picks a parent in fixed order: the host's active root, then the current selection, then the
	/// first child of the document root, and null if none exists.
	/// </summary>
	public TreeNode3 ResolveDefaultParent()
	{
		TreeNode3 parent = GetActiveRoot();
		if (parent == null)
		{
			parent = Selection();
			if (parent == null)
			{
				TreeNode3 root = Document().GetRoot();
				if (root != null && root.GetChildren().Count > 0)
				{
					parent = root.GetChildren()[0];
				}
			}
		}
		return parent;
	}

	/// <summary>
	/// Returns the node Host().uhl() reports; GetBoundingBox also compares parents against this
	/// value.
	/// </summary>
	private TreeNode3 GetActiveRoot()
	{
		return Host().uhl();
	}

	/// <summary>
	/// Returns Document().IsCollapsed; ConstrainNode adds subtree items to the measured set only
	/// when this is true.
	/// </summary>
	public bool CanHaveChildren(TreeNode3 node)
	{
		return Document().IsCollapsed(node);
	}

	/// <summary>
	/// Wraps the node in a one-element list and inserts it with absolute false; the returned value
	/// is the same node object passed in, even when no parent could be resolved and nothing was
	/// inserted.
	/// </summary>
	public TreeNode3 InsertNode(TreeNode3 node, TreeNode3 parent, double index, TreeNode3 source, TreeNode3 target)
	{
		List<TreeNode3> list = new List<TreeNode3>();
		list.Add(node);
		List<TreeNode3> list2 = InsertNodes(list, parent, index, source, target, false);
		return list2[0];
	}

	/// <summary>
	/// Fills in defaults and delegates to InsertNodesCore with constrain true and extend false,
	/// then returns the caller's list unchanged.
	/// </summary>
	public List<TreeNode3> InsertNodes(List<TreeNode3> nodes, TreeNode3 parent, double index, TreeNode3 source, TreeNode3 target, bool absolute)
	{
		if (parent == null)
		{
			parent = ResolveDefaultParent();
		}
		// Any negative index means append: it becomes the parent's current child count.
		if (index < 0.0)
		{
			index = Document().GetChildCount(parent);
		}
		InsertNodesCore(nodes, parent, index, source, target, absolute, true, false);
		return nodes;
	}

	/// <summary>
	/// Inserts each node at index plus its position in the list; the extend flag is not read here.
	/// </summary>
	private void InsertNodesCore(List<TreeNode3> nodes, TreeNode3 parent, double index, TreeNode3 source, TreeNode3 target, bool absolute, bool constrain, bool extend)
	{
		// The negated comparison also rejects a NaN index, and all of these cases return without
		// inserting anything.
		if (nodes == null || parent == null || !(index >= 0.0))
		{
			return;
		}
		LayoutBatch batch = new LayoutBatch(Document(), nodes);
		// In absolute mode the new parent's state position is the origin used to keep moved nodes
		// in place on screen.
		ShapeNode2 state = (absolute ? Host().uhj(parent, false) : null);
		Point2D origin = ((state != null) ? state.xfa() : null);
		Point2D zero = new Point2D(0.0, 0.0);
		for (int j = 0; j < nodes.Count; j++)
		{
			// A null entry takes no slot, so the index is pulled back to close the gap; for [a,
			// null, b] at index 0, a goes to 0 and b to -1 + 2 = 1.
			if (nodes[j] == null)
			{
				index -= 1.0;
				continue;
			}
			TreeNode3 previous = Document().GetParent(nodes[j]);
			// Only nodes changing parent are shifted, and a node is never offset relative to
			// itself.
			if (origin != null && nodes[j] != parent && parent != previous)
			{
				state = Host().uhj(previous, false);
				Point2D offset = ((state != null) ? state.xfa() : zero);
				ShapeFrame geometry = Document().GetGeometry(nodes[j]);
				if (geometry != null)
				{
					// The offset is old parent position minus new parent position, e.g. old at
					// (50, 20) and new at (10, 10) moves the node by (40, 10) so it keeps its
					// absolute place; a missing old state counts as (0, 0).
					double num = offset.GetX() - origin.GetX();
					double num2 = offset.GetY() - origin.GetY();
					geometry = geometry.Clone5();
					geometry.Offset(num, num2, false);
					// Coordinates are clamped to zero or more only for non-locked geometry on
					// nodes Document().IsPinnedLeft reports, and only while ClampBounds() is
					// false.
					if (!geometry.IsLocked() && Document().IsPinnedLeft(nodes[j]) && !ClampBounds())
					{
						geometry.SetX(Math.Max(0.0, geometry.GetX()));
						geometry.SetY(Math.Max(0.0, geometry.GetY()));
					}
					Document().SetGeometry(nodes[j], geometry);
				}
			}
			// When reordering within the same parent, an index past the current child count is
			// pulled back by one.
			if (parent == previous && index + (double)j > Document().GetChildCount(parent))
			{
				index -= 1.0;
			}
			// The position passed is index + j, so consecutive nodes land in consecutive slots
			// after the starting index.
			batch.fsu(parent, nodes[j], index + (double)j);
			// Constraining runs after placement because ConstrainNode reads the node's new parent.
			if (constrain)
			{
				ConstrainNode(nodes[j], true);
			}
			if (source != null)
			{
				LinkTerminal(nodes[j], source, true, null);
			}
			if (target != null)
			{
				LinkTerminal(nodes[j], target, false, null);
			}
		}
	}

	/// <summary>
	/// Keeps a node's geometry inside an allowed area built from ContentBox and, when
	/// ShouldFitToParent is true, the parent content area; the apply flag is not read here.
	/// </summary>
	private void ConstrainNode(TreeNode3 node, bool apply)
	{
		if (node == null)
		{
			return;
		}
		ShapeFrame geometry = Document().GetGeometry(node);
		// Nodes without geometry are skipped, and locked geometry is only adjusted while
		// Wrapping() is true.
		if (geometry == null || (!Wrapping() && geometry.IsLocked()))
		{
			return;
		}
		TreeNode3 parent = Document().GetParent(node);
		// ContentBox is given in outer coordinates, so it is shifted by the parent's bounding box
		// origin to compare it with the node's parent-local geometry.
		BoundingBox area = ContentBox();
		if (area != null)
		{
			List<TreeNode3> obj = new List<TreeNode3>
			{
				parent
			};
			BoundingBox parentBox = GetBoundingBox(obj, false, null, false);
			if (parentBox != null)
			{
				// A copy is shifted so the stored ContentBox keeps its original values.
				area = BoundingBox.Copy(area);
				area.SetX(area.GetX() - parentBox.GetX());
				area.SetY(area.GetY() - parentBox.GetY());
			}
		}
		if (ShouldFitToParent(node))
		{
			BoundingBox parentArea = GetParentContentArea(node);
			if (parentArea != null)
			{
				// With ratio m the area grows by m times its size on each side: width 100 at x 0
				// with m 0.5 becomes x -50, width 200.
				double num = GetMarginRatio(node);
				if (num > 0.0)
				{
					parentArea = BoundingBox.Copy(parentArea);
					parentArea.SetX(parentArea.GetX() - parentArea.Width() * num);
					parentArea.SetY(parentArea.GetY() - parentArea.Height() * num);
					parentArea.SetWidth(parentArea.Width() + 2.0 * parentArea.Width() * num);
					parentArea.SetHeight(parentArea.Height() + 2.0 * parentArea.Height() * num);
				}
				// With no ContentBox the parent area is used alone; otherwise the two areas are
				// intersected on a copy.
				if (area == null)
				{
					area = parentArea;
				}
				else
				{
					area = BoundingBox.Copy(area);
					area.IntersectWith(parentArea);
				}
			}
		}
		if (area != null)
		{
			List<TreeNode3> list = new List<TreeNode3>();
			list.Add(node);
			// Unless IsContainer is true, subtree items for which CanHaveChildren is true are
			// measured together with the node.
			if (!IsContainer(node))
			{
				List<TreeNode3> list2 = Document().GetSubtree(node);
				foreach (TreeNode3 item in list2)
				{
					if (CanHaveChildren(item))
					{
						list.Add(item);
					}
				}
			}
			BoundingBox bounds = GetBoundingBox(list, false, null, false);
			if (bounds == null)
			{
				return;
			}
			// The geometry is cloned so the changes are applied through SetGeometry rather than on
			// the stored object.
			geometry = geometry.Clone5();
			double num2 = 0.0;
			// Geometry wider than the area is narrowed to fit, and the cut amount seeds the
			// horizontal shift.
			if (geometry.Width() > area.Width())
			{
				num2 = geometry.Width() - area.Width();
				geometry.SetWidth(geometry.Width() - num2);
			}
			if (bounds.GetX() + bounds.Width() > area.GetX() + area.Width())
			{
				// With width 120, area x 0 width 100, and bounds x 50 width 120: the cut is 20,
				// overflow is 170 - 100 = 70, so the shift becomes 20 - (70 - 20) = -30.
				num2 -= bounds.GetX() + bounds.Width() - area.GetX() - area.Width() - num2;
			}
			double num3 = 0.0;
			if (geometry.Height() > area.Height())
			{
				num3 = geometry.Height() - area.Height();
				geometry.SetHeight(geometry.Height() - num3);
			}
			if (bounds.GetY() + bounds.Height() > area.GetY() + area.Height())
			{
				num3 -= bounds.GetY() + bounds.Height() - area.GetY() - area.Height() - num3;
			}
			// Content starting left of or above the area is pushed back inside by the gap.
			if (bounds.GetX() < area.GetX())
			{
				num2 -= bounds.GetX() - area.GetX();
			}
			if (bounds.GetY() < area.GetY())
			{
				num3 -= bounds.GetY() - area.GetY();
			}
			if (num2 != 0.0 || num3 != 0.0)
			{
				// Locked geometry is moved through its label offset, created as a new point if
				// missing, rather than through its x and y.
				if (geometry.IsLocked())
				{
					if (geometry.Label() == null)
					{
						geometry.Label(new Point2D());
					}
					Point2D label = geometry.Label();
					label.SetX(label.GetX() + num2);
					Point2D label2 = geometry.Label();
					label2.SetY(label2.GetY() + num3);
				}
				else
				{
					geometry.SetX(geometry.GetX() + num2);
					geometry.SetY(geometry.GetY() + num3);
				}
			}
			// The geometry is written back even when no shift was needed, so a narrowed size alone
			// is still stored.
			Document().SetGeometry(node, geometry);
		}
	}

	/// <summary>
	/// Returns the area inside the parent in the parent's own coordinates, starting at (0, 0) with
	/// the parent's size, or null for a null or folded node, a parent without geometry, or the
	/// default parent.
	/// </summary>
	private BoundingBox GetParentContentArea(TreeNode3 node)
	{
		if (node != null && !Document().IsFoldedNode(node))
		{
			TreeNode3 parent = Document().GetParent(node);
			if (parent != null && parent != ResolveDefaultParent())
			{
				ShapeFrame geometry = Document().GetGeometry(parent);
				if (geometry != null)
				{
					double num = 0.0;
					double num2 = 0.0;
					double num3 = geometry.Width();
					double num4 = geometry.Height();
					// For stack containers the header size from GetStyleSize is removed from the
					// area.
					if (IsStackContainer(parent, false))
					{
						BoundingBox size = GetStyleSize(parent, false);
						Dictionary<string, string> dictionary = GetNodeStyles(parent, false);
						// The direction defaults to ResourceText71 when the style does not set
						// ResourceText24.
						string text = StringResources.ResourceText71;
						if (dictionary.ContainsKey(StringResources.ResourceText24))
						{
							text = dictionary[StringResources.ResourceText24];
						}
						bool flag = false;
						if (dictionary.ContainsKey(StringResources.ResourceText43))
						{
							flag = dictionary[StringResources.ResourceText43].Equals(StringTable.GetString2(-231419467));
						}
						bool flag2 = false;
						if (dictionary.ContainsKey(StringResources.ResourceText44))
						{
							flag2 = dictionary[StringResources.ResourceText44].Equals(StringTable.GetString2(-231419467));
						}
						// For these two directions the header box's width and height are swapped,
						// so the header runs along the other side.
						if (text == StringResources.ResourceText70 || text == StringResources.ResourceText69)
						{
							double num5 = size.Width();
							size.SetWidth(size.Height());
							size.SetHeight(num5);
						}
						// The header sits at the start for these direction and flag pairs, so the
						// area's origin moves past it; otherwise only the size shrinks.
						if ((text == StringResources.ResourceText71 && !flag2) || (text == StringResources.ResourceText69 && !flag) || (text == StringResources.ResourceText72 && flag2) || (text == StringResources.ResourceText70 && flag))
						{
							num = size.Width();
							num2 = size.Height();
						}
						// A 200 by 100 parent with a header box of width 0 and height 30, under
						// ResourceText71 without the ResourceText44 flag, gives (0, 30, 200, 70).
						num3 -= size.Width();
						num4 -= size.Height();
					}
					return new BoundingBox(num, num2, num3, num4);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns a box with one dimension set to the node's ResourceText62 style value, or
	/// StringResources.DefaultLimit when that key is absent.
	/// </summary>
	public BoundingBox GetStyleSize(TreeNode3 node, bool ignoreState)
	{
		BoundingBox size = new BoundingBox();
		Dictionary<string, string> dictionary = GetNodeStyles(node, ignoreState);
		double num = StringResources.DefaultLimit;
		if (dictionary.ContainsKey(StringResources.ResourceText62))
		{
			// The size is parsed as a double in invariant culture, so "12.5" is accepted.
			num = DataConversionHelper.ParseInvariantDouble(dictionary[StringResources.ResourceText62]);
		}
		// The value becomes the height when ResourceText47 is absent or equals the table string,
		// and the width for any other value.
		bool flag = true;
		if (dictionary.ContainsKey(StringResources.ResourceText47) && !dictionary[StringResources.ResourceText47].Equals(StringTable.GetString2(-231429954)))
		{
			flag = false;
		}
		if (flag)
		{
			size.SetHeight(num);
		}
		else
		{
			size.SetWidth(num);
		}
		return size;
	}

	/// <summary>
	/// Grows a box to include a point; a null point leaves it unchanged, and a null box becomes a
	/// zero-size box at the point.
	/// </summary>
	private BoundingBox ExtendBox(BoundingBox box, Point2D point)
	{
		if (point != null)
		{
			if (box == null)
			{
				box = new BoundingBox(point.GetX(), point.GetY(), 0.0, 0.0);
			}
			else
			{
				box.UnionWith(new BoundingBox(point.GetX(), point.GetY(), 0.0, 0.0));
			}
		}
		return box;
	}

	/// <summary>
	/// Unions the boxes of the given nodes, skipping those without geometry or, unless includeAll
	/// is set, those Document().IsPinnedLeft rejects; returns null when nothing contributes.
	/// </summary>
	private BoundingBox GetBoundingBox(List<TreeNode3> nodes, bool includeAll, List<TreeNode3> scope, bool includeStroke)
	{
		if (nodes == null)
		{
			return null;
		}
		BoundingBox result = null;
		foreach (TreeNode3 item in nodes)
		{
			if (!includeAll && !Document().IsPinnedLeft(item))
			{
				continue;
			}
			ShapeFrame geometry = Document().GetGeometry(item);
			if (geometry == null)
			{
				continue;
			}
			BoundingBox box = null;
			TreeNode3 parent = Document().GetParent(item);
			// Folded nodes are measured from their geometry points: an end point only when no
			// neighbor is linked on that side, plus every control point.
			if (Document().IsFoldedNode(item))
			{
				if (Document().GetNeighbor(item, true) == null)
				{
					box = ExtendBox(box, geometry.PickEnd(true));
				}
				if (Document().GetNeighbor(item, false) == null)
				{
					box = ExtendBox(box, geometry.PickEnd(false));
				}
				if (geometry.Children() != null)
				{
					foreach (Point2D point in geometry.Children())
					{
						box = ExtendBox(box, point);
					}
				}
				// Boxes are made absolute only when the parent is pinned and also in scope, the
				// caller's list when no scope was given; the recursive call passes that same set
				// on so nested levels use it.
				if (box != null && Document().IsPinnedLeft(parent) && ((scope != null) ? scope.Contains(parent) : nodes.Contains(parent)))
				{
					BoundingBox parentBox = GetBoundingBox(new List<TreeNode3> { parent }, false, scope ?? nodes, includeStroke);
					if (parentBox != null)
					{
						box.SetX(box.GetX() + parentBox.GetX());
						box.SetY(box.GetY() + parentBox.GetY());
					}
				}
			}
			else
			{
				// Locked geometry stores fractions of the parent size, so it can be measured only
				// when the parent is pinned and is not the host's active root.
				if (geometry.IsLocked())
				{
					if (Document().IsPinnedLeft(parent) && parent != Host().uhl())
					{
						BoundingBox parentBox2 = GetBoundingBox(new List<TreeNode3> { parent }, false, scope ?? nodes, includeStroke);
						if (parentBox2 != null)
						{
							// With x 0.5 and y 0.25 in a 200 by 80 parent the box starts at (100,
							// 20), keeping its own width and height.
							box = new BoundingBox(geometry.GetX() * parentBox2.Width(), geometry.GetY() * parentBox2.Height(), geometry.Width(), geometry.Height());
							// The parent's origin is added only when the parent is in scope;
							// otherwise the box stays parent-local.
							if ((scope != null) ? scope.Contains(parent) : nodes.Contains(parent))
							{
								box.SetX(box.GetX() + parentBox2.GetX());
								box.SetY(box.GetY() + parentBox2.GetY());
							}
						}
					}
				}
				else
				{
					box = BoundingBox.Copy(geometry);
					if (Document().IsPinnedLeft(parent) && ((scope != null) ? scope.Contains(parent) : nodes.Contains(parent)))
					{
						BoundingBox parentBox3 = GetBoundingBox(new List<TreeNode3> { parent }, false, scope ?? nodes, includeStroke);
						if (parentBox3 != null)
						{
							box.SetX(box.GetX() + parentBox3.GetX());
							box.SetY(box.GetY() + parentBox3.GetY());
						}
					}
				}
				// The label offset shifts the measured box the same way ConstrainNode moves locked
				// geometry.
				if (box != null && geometry.Label() != null)
				{
					box.SetX(box.GetX() + geometry.Label().GetX());
					box.SetY(box.GetY() + geometry.Label().GetY());
				}
				Dictionary<string, string> dictionary = GetNodeStyles(item, false);
				if (box != null && dictionary != null)
				{
					// The ResourceText52 rotation is parsed as a double and truncated to int, so
					// 45.9 rotates by 45 and values under 1 do not rotate.
					int num = 0;
					if (dictionary.ContainsKey(StringResources.ResourceText52))
					{
						num = (int)DataConversionHelper.ParseInvariantDouble(dictionary[StringResources.ResourceText52]);
					}
					if (num != 0)
					{
						box = DiagramConverter.RotateBox(box, num, null);
					}
				}
			}
			if (box == null)
			{
				continue;
			}
			// The stroke adds half its width on each side; a style without ResourceText64 uses
			// width 1, growing the box by 0.5.
			if (includeStroke)
			{
				Dictionary<string, string> dictionary2 = GetNodeStyles(item, true);
				if (dictionary2 != null)
				{
					double num2 = 1.0;
					if (dictionary2.ContainsKey(StringResources.ResourceText64))
					{
						num2 = DataConversionHelper.ParseInvariantDouble(dictionary2[StringResources.ResourceText64]);
					}
					box.Inflate(num2 / 2.0);
				}
			}
			// The first box is copied so the union never changes a box that is still referenced
			// elsewhere.
			if (result == null)
			{
				result = BoundingBox.Copy(box);
			}
			else
			{
				result.UnionWith(box);
			}
		}
		return result;
	}

	/// <summary>
	/// Connects a node to a source or target terminal: applies box properties, optionally clears a
	/// style key, stores the link, then drops control points that belonged to the old route.
	/// </summary>
	private void LinkTerminal(TreeNode3 node, TreeNode3 terminal, bool isSource, StyleSettings constraint)
	{
		if (node != null)
		{
			Document().GetNeighbor(node, isSource);
			ApplyBoxProperties(node, terminal, isSource, constraint);
			// The key is set to an empty string rather than removed, using ResourceText55 for the
			// source end and ResourceText65 for the target end.
			if (KeepAspect())
			{
				string text = string.Empty;
				SetStyleForNodes(isSource ? StringResources.ResourceText55 : StringResources.ResourceText65, text, new List<TreeNode3> { node });
			}
			Document().SetNeighborLink(node, terminal, isSource);
			ClearControlPoints(node);
		}
	}

	/// <summary>
	/// Removes every control point by storing a cleared clone; nodes without geometry or points are
	/// left as they are, and the node is returned either way.
	/// </summary>
	private TreeNode3 ClearControlPoints(TreeNode3 node)
	{
		ShapeFrame geometry = Document().GetGeometry(node);
		if (geometry != null && geometry.Children() != null && geometry.Children().Count > 0)
		{
			geometry = geometry.Clone5();
			geometry.Children().Clear();
			Document().SetGeometry(node, geometry);
		}
		return node;
	}

	/// <summary>
	/// Uses the host's state styles for the node when available; passing ignoreState, or a node
	/// with no state, builds them fresh through ResolveStyles with resolve true.
	/// </summary>
	public Dictionary<string, string> GetNodeStyles(TreeNode3 node, bool ignoreState)
	{
		ShapeNode2 state = (ignoreState ? null : Host().uhj(node, false));
		if (state == null)
		{
			return ResolveStyles(node, true);
		}
		return state.xex();
	}

	/// <summary>
	/// Starts from the alternate theme for folded nodes and the default theme otherwise, then
	/// applies the node's named style through ResolveTheme when it has a name; never returns null.
	/// </summary>
	public Dictionary<string, string> ResolveStyles(TreeNode3 node, bool resolve)
	{
		string text = Document().GetNodeName(node);
		Dictionary<string, string> dictionary;
		if (Document().IsFoldedNode(node))
		{
			dictionary = Settings().GetAltTheme();
		}
		else
		{
			dictionary = Settings().GetDefaultTheme();
		}
		// Without a name the base theme is passed through Settings().CopyTheme before further
		// processing.
		if (!string.IsNullOrEmpty(text))
		{
			dictionary = Settings().ResolveTheme(text, dictionary, resolve);
		}
		else if (dictionary != null)
		{
			dictionary = Settings().CopyTheme(dictionary);
		}
		// A missing theme yields an empty dictionary, which skips ProcessStyles.
		if (dictionary == null)
		{
			dictionary = new Dictionary<string, string>();
		}
		else if (resolve)
		{
			dictionary = ProcessStyles(node, dictionary);
		}
		return dictionary;
	}

	/// <summary>
	/// Rewrites image and color entries in the given dictionary in place and returns it; the node
	/// argument is not used, and null styles give null.
	/// </summary>
	public Dictionary<string, string> ProcessStyles(object node, Dictionary<string, string> styles)
	{
		if (styles == null)
		{
			return null;
		}
		ResolveImageStyle(styles);
		ResolveColorDefaults(styles);
		return styles;
	}

	/// <summary>
	/// Replaces the ResourceText48 image value with a plugin result, if any plugin maps it, and
	/// then normalizes it when it starts with the -231429967 prefix, ignoring case.
	/// </summary>
	private void ResolveImageStyle(Dictionary<string, string> styles)
	{
		if (!styles.TryGetValue(StringResources.ResourceText48, out var value) || value == null)
		{
			return;
		}
		string text = value;
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		string text2 = ResolveImage(text);
		if (text2 != null)
		{
			styles[StringResources.ResourceText48] = text2;
			text = text2;
		}
		if (text.StartsWith(StringTable.GetString2(-231429967), StringComparison.OrdinalIgnoreCase))
		{
			string value2 = NormalizeImageUri(text);
			styles[StringResources.ResourceText48] = value2;
		}
	}

	/// <summary>
	/// Rewrites an image string by prefix: one prefix has the rest escaped with
	/// Uri.EscapeDataString, another is returned unchanged, and otherwise the first comma may be
	/// replaced by a table string.
	/// </summary>
	private string NormalizeImageUri(string uri)
	{
		if (uri.StartsWith(StringTable.GetString2(-231430013), StringComparison.OrdinalIgnoreCase))
		{
			string text = StringTable.GetString2(-231430298);
			// The cut point is the length of the replacement prefix, not of the tested one, so the
			// two table strings are expected to line up.
			string value = uri.Substring(text.Length);
			string text2 = Uri.EscapeDataString(value);
			return text + text2;
		}
		if (uri.StartsWith(StringTable.GetString2(-231430328), StringComparison.OrdinalIgnoreCase))
		{
			return uri;
		}
		// With the first comma at index 20, characters 13 to 20 are compared with the table
		// string; if they differ, the comma is replaced by that string. A comma before index 7
		// leaves the string unchanged.
		int num = uri.IndexOf(',');
		if (num > 0 && num >= 7)
		{
			string value2 = uri.Substring(num - 7, 8);
			if (!value2.Equals(StringTable.GetString2(-231430355), StringComparison.OrdinalIgnoreCase))
			{
				string value3 = uri.Substring(0, num);
				string value4 = uri.Substring(num + 1);
				return value3 + StringTable.GetString2(-231430355) + value4;
			}
		}
		return uri;
	}

	/// <summary>
	/// Applies ResolveColorDefault to nine color keys, each with its own order of the two axis
	/// strings.
	/// </summary>
	private void ResolveColorDefaults(Dictionary<string, string> styles)
	{
		string primary = PrimaryAxis();
		string secondary = SecondaryAxis();
		ResolveColorDefault(styles, StringTable.GetString2(-231428251), secondary, primary);
		ResolveColorDefault(styles, StringTable.GetString2(-231427947), primary, secondary);
		ResolveColorDefault(styles, StringTable.GetString2(-231428322), secondary, primary);
		ResolveColorDefault(styles, StringTable.GetString2(-231428363), secondary, primary);
		ResolveColorDefault(styles, StringTable.GetString2(-231430340), secondary, primary);
		ResolveColorDefault(styles, StringTable.GetString2(-231430386), primary, secondary);
		ResolveColorDefault(styles, StringTable.GetString2(-231430380), secondary, primary);
		ResolveColorDefault(styles, StringTable.GetString2(-231430173), primary, secondary);
		ResolveColorDefault(styles, StringTable.GetString2(-231428145), primary, secondary);
	}

	/// <summary>
	/// Changes a key only when its current value equals the placeholder string -231428868; absent
	/// keys and other values are kept.
	/// </summary>
	private void ResolveColorDefault(Dictionary<string, string> styles, string key, string defaultValue, string alternative)
	{
		string value;
		if (!styles.TryGetValue(key, out value) || !(value == StringTable.GetString2(-231428868)))
		{
			return;
		}
		string value2 = PickColorForKey(styles, key, defaultValue, alternative);
		styles[key] = value2;
	}

	/// <summary>
	/// Looks up a companion key made from the table prefix and the key with its first letter
	/// upper-cased, e.g. prefix + "FillColor" for "fillColor"; the alternative is used only when
	/// that key equals -231430197. An empty key throws IndexOutOfRangeException.
	/// </summary>
	private string PickColorForKey(Dictionary<string, string> styles, string key, string defaultValue, string alternative)
	{
		string value = StringTable.GetString2(-231428868) + char.ToUpperInvariant(key[0]) + key.Substring(1);
		string value2;
		if (styles.TryGetValue(value, out value2) && value2 == StringTable.GetString2(-231430197))
		{
			return alternative;
		}
		return defaultValue;
	}

	/// <summary>
	/// Gathers tags from the labels of every node in the subtree of Document().FindLastNode(null).
	/// </summary>
	public List<string> GetAllTags()
	{
		return CollectTags(Document().GetSubtree(Document().FindLastNode(null)));
	}

	/// <summary>
	/// Splits each non-empty label on single spaces and keeps each word once, in first-seen order;
	/// two adjacent spaces give an empty word that is kept once like any other.
	/// </summary>
	private List<string> CollectTags(IEnumerable<TreeNode3> nodes)
	{
		List<string> list = new List<string>();
		List<string> list2 = new List<string>();
		foreach (TreeNode3 item in nodes)
		{
			string text = GetNodeLabel(item);
			if (string.IsNullOrEmpty(text))
			{
				continue;
			}
			foreach (string item2 in new List<string>(text.Split(' ')))
			{
				if (!list2.Contains(item2))
				{
					list2.Add(item2);
					list.Add(item2);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Creates the node with CreateNodeCore and appends it through InsertNode, so a null parent
	/// falls back to ResolveDefaultParent.
	/// </summary>
	public TreeNode3 CreateBoxNode(TreeNode3 parent, string id, object value, double x, double y, double width, double height, string style, bool relative)
	{
		TreeNode3 node = CreateNodeCore(parent, id, value, x, y, width, height, style, relative);
		return InsertNode(node, parent, -1.0, null, null);
	}

	public TreeNode3 CreateNodeCore(TreeNode3 parent, string id, object value, double x, double y, double width, double height, string style, bool relative)
	{
		ShapeFrame geometry = new ShapeFrame(x, y, width, height);
		// The relative flag becomes the geometry's locked state, which GetBoundingBox reads as
		// fractions of the parent size.
		geometry.IsLocked(relative);
		TreeNode3 node = new TreeNode3(value, geometry, style);
		node.SetNote(id);
		node.SetIsEnabled(true);
		node.SetIsLocked(true);
		return node;
	}

	/// <summary>
	/// Creates a node with empty geometry and appends it, linking it to the source and target when
	/// given.
	/// </summary>
	public TreeNode3 CreateAndInsertNode(TreeNode3 parent, string id, object value, TreeNode3 source, TreeNode3 target, string style)
	{
		TreeNode3 node = CreateNode(parent, id, value, source, target, style);
		return InsertNodeAt(node, parent, source, target, -1.0);
	}

	/// <summary>
	/// The parent, source and target arguments are not read here; the id is stored only when
	/// non-empty.
	/// </summary>
	public TreeNode3 CreateNode(TreeNode3 parent, string id, object value, TreeNode3 source, TreeNode3 target, string style)
	{
		TreeNode3 node = new TreeNode3(value, new ShapeFrame(), style);
		if (!string.IsNullOrEmpty(id))
		{
			node.SetNote(id);
		}
		node.SetIsVisible(true);
		node.GetFormat().IsLocked(true);
		return node;
	}

	public TreeNode3 InsertNodeAt(TreeNode3 node, TreeNode3 parent, TreeNode3 source, TreeNode3 target, double index)
	{
		return InsertNode(node, parent, index, source, target);
	}

	/// <summary>
	/// Reads the -231430184 attribute, giving an empty string when it is absent, so callers can
	/// split the result without a null check.
	/// </summary>
	public string GetNodeLabel(TreeNode3 node)
	{
		return GetAttributeValue(node, StringTable.GetString2(-231430184), string.Empty);
	}

	/// <summary>
	/// Appends each trimmed, non-empty name the node's label does not yet contain, joined by the
	/// table separator, and writes the label back only if something was added.
	/// </summary>
	public void AddClassNames(List<TreeNode3> nodes, List<string> names)
	{
		// Empty lists return at once; a null list throws on Count.
		if (nodes.Count <= 0 || names.Count <= 0)
		{
			return;
		}
		foreach (TreeNode3 item in nodes)
		{
			string text = GetNodeLabel(item);
			string[] array = text.Split(' ');
			bool flag = false;
			foreach (string item2 in names)
			{
				string text2 = item2.Trim();
				// Presence is checked against the words split from the label before any names were
				// appended.
				if (!string.IsNullOrEmpty(text2) && System.Array.IndexOf(array, text2) < 0)
				{
					text = ((text.Length <= 0) ? text2 : (text + StringTable.GetString2(-231421870) + text2));
					flag = true;
				}
			}
			if (flag)
			{
				SetAttributeValue(item, StringTable.GetString2(-231430184), text);
			}
		}
	}

	/// <summary>
	/// Writes the label under the -231430189 attribute through SetAttributeValue; a null or empty
	/// label removes that attribute.
	/// </summary>
	public void SetNodeLabel(TreeNode3 node, string label)
	{
		SetAttributeValue(node, StringTable.GetString2(-231430189), label);
	}

	/// <summary>
	/// Reads the named attribute when the node's value is a TreeNode2 with a child collection; any
	/// other value, a missing attribute or a null text gives the default.
	/// </summary>
	public string GetAttributeValue(TreeNode3 node, string name, string defaultValue)
	{
		string text = null;
		if (node.GetValue() != null && node.GetValue() is TreeNode2)
		{
			TreeNode2 element = (TreeNode2)node.GetValue();
			if (element.GetChildCollection() != null && element.GetChildCollection().xjp(name) != null)
			{
				text = element.GetChildCollection().xjp(name).TextValue;
			}
		}
		return text ?? defaultValue;
	}

	/// <summary>
	/// Replaces the node's value with an element that has the attribute set, or removed when value
	/// is null or empty; a null or empty name does nothing.
	/// </summary>
	public void SetAttributeValue(TreeNode3 node, string name, string value)
	{
		if (string.IsNullOrEmpty(name))
		{
			return;
		}
		AttributeNode element;
		// An existing element is cloned and cast to AttributeNode, so the changes go to the clone.
		if (node.GetValue() != null && node.GetValue() is TreeNode2)
		{
			element = (AttributeNode)((TreeNode2)node.GetValue()).Clone();
		}
		else
		{
			// A non-element value is wrapped in a new element, keeping its text, or an empty
			// string for null, under the -231429066 attribute.
			element = new ContainerNode().CreateText(StringTable.GetString2(-231430234));
			element.SetValue(StringTable.GetString2(-231429066), (node.GetValue() != null) ? node.GetValue().ToString() : string.Empty);
		}
		if (!string.IsNullOrEmpty(value))
		{
			element.SetValue(name, value);
		}
		else
		{
			PropertyNode attribute = element.GetChildCollection().xjp(name);
			if (attribute != null)
			{
				element.GetChildCollection().xjr(attribute);
			}
		}
		// The new element is stored through the document rather than by editing the node directly.
		Document().SetValue(node, element);
	}

	/// <summary>
	/// Asks each plugin in order and returns the first non-null result, or null when none match or
	/// the name is null.
	/// </summary>
	private string ResolveImage(string name)
	{
		if (name != null)
		{
			foreach (PropertyBag2 item in Plugins())
			{
				string text = item.GetProperty(name);
				if (text != null)
				{
					return text;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Writes terminal box properties into the node's style; the isSource flag picks between the
	/// two sets of five style keys.
	/// </summary>
	public void ApplyBoxProperties(TreeNode3 node, TreeNode3 terminal, bool isSource, StyleSettings settings)
	{
		if (settings == null)
		{
			return;
		}
		// Without a target point all five keys are given null values.
		if (settings.GetTarget() == null)
		{
			SetStyleForNodes(isSource ? StringResources.ResourceText36 : StringResources.ResourceText31, null, new List<TreeNode3> { node });
			SetStyleForNodes(isSource ? StringResources.ResourceText37 : StringResources.ResourceText32, null, new List<TreeNode3> { node });
			SetStyleForNodes(isSource ? StringResources.ResourceText33 : StringResources.ResourceText28, null, new List<TreeNode3> { node });
			SetStyleForNodes(isSource ? StringResources.ResourceText34 : StringResources.ResourceText29, null, new List<TreeNode3> { node });
			SetStyleForNodes(isSource ? StringResources.ResourceText35 : StringResources.ResourceText30, null, new List<TreeNode3> { node });
			return;
		}
		// Numbers are written with invariant formatting, so 12.5 is stored as "12.5" under any
		// culture.
		SetStyleForNodes(isSource ? StringResources.ResourceText36 : StringResources.ResourceText31, DataConversionHelper.DoubleToInvariantString(settings.GetTarget().GetX()), new List<TreeNode3> { node });
		SetStyleForNodes(isSource ? StringResources.ResourceText37 : StringResources.ResourceText32, DataConversionHelper.DoubleToInvariantString(settings.GetTarget().GetY()), new List<TreeNode3> { node });
		SetStyleForNodes(isSource ? StringResources.ResourceText33 : StringResources.ResourceText28, DataConversionHelper.DoubleToInvariantString(settings.GetWidth()), new List<TreeNode3> { node });
		SetStyleForNodes(isSource ? StringResources.ResourceText34 : StringResources.ResourceText29, DataConversionHelper.DoubleToInvariantString(settings.GetHeight()), new List<TreeNode3> { node });
		// The last key is given the -231417702 value when settings are disabled and null when
		// enabled.
		if (!settings.GetEnabled())
		{
			SetStyleForNodes(isSource ? StringResources.ResourceText35 : StringResources.ResourceText30, StringTable.GetString2(-231417702), new List<TreeNode3> { node });
		}
		else
		{
			SetStyleForNodes(isSource ? StringResources.ResourceText35 : StringResources.ResourceText30, null, new List<TreeNode3> { node });
		}
	}

	/// <summary>
	/// Updates one style key on each non-null node by rewriting its title with
	/// DiagramConverter.SetStyleProperty and storing the result with SetName; a null or empty list
	/// does nothing.
	/// </summary>
	private void SetStyleForNodes(string key, string value, List<TreeNode3> nodes)
	{
		if (nodes == null || nodes.Count <= 0)
		{
			return;
		}
		foreach (TreeNode3 item in nodes)
		{
			if (item != null)
			{
				string text = DiagramConverter.SetStyleProperty(item.GetTitle(), key, value);
				Document().SetName(item, text);
			}
		}
	}
}
