/// <summary>
/// Builds a page from a painter's item tree. Initialize copies page sizes from the painter into the
/// inherited dimensions and into Bounds and creates the empty lists. CollectElements then walks the
/// tree and sorts text tokens into Entries, LayoutNode13 items into Templates and Glyph2 items into
/// Labels. Other members read and change those lists and the locked, hidden and level values. The
/// override methods route property reads, writes and calls, keyed by integer ids, to the same
/// fields and methods and fall back to the base class for any id they do not handle.
/// </summary>
internal sealed class PageLayout5 : Dimensions2
{
	public static int DefaultWidth;

	public static int DefaultHeight;

	public ComponentState Options;

	public DynamicArray<object> Buffers;

	public bool IsEnabled;

	public GridLayout3 Host;

	public DynamicArray<object> LoadedItems;

	public DynamicArray<object> Templates;

	public DynamicArray<object> Sources;

	public DynamicArray<object> Labels;

	public bool IsVisible;

	public bool IsProcessed;

	public ColorMatchOption Theme;

	public IntervalNode Origin;

	public IntervalNode Bounds;

	public bool locked;

	public bool hidden;

	public DynamicArray<object> Entries;

	public int level;
	/// <summary>
	/// Both defaults are set to 90 once, before any instance is created or any static member is
	/// used.
	/// </summary>
	static PageLayout5()
	{
		DefaultWidth = 90;
		DefaultHeight = 90;
	}

	/// <summary>
	/// Passes a default Handle3 to the base class and leaves all setup to Initialize.
	/// </summary>
	public PageLayout5(ContentPainter2 painter, int index, ComponentState state)
		: base(default(Handle3))
	{
		Initialize(this, painter, index, state);
	}

	/// <summary>
	/// Dimensions2.ResetDefaults runs first, so the sizes copied from the painter after it are not
	/// overwritten. Sources and LoadedItems are created empty and are not filled here.
	/// </summary>
	protected static void Initialize(PageLayout5 page, ContentPainter2 painter, int index, ComponentState state)
	{
		Dimensions2.ResetDefaults(page);
		page.Host = new GridLayout3(page);
		page.level = index;
		page.Offset = painter.PageHeight;
		page.Extent = painter.PageWidth;
		page.ClampWidth(painter.PageWidth);
		page.ClampSpacing(painter.PageWidth);
		page.ClampHeight(painter.PageHeight);
		page.ClampDepth(painter.PageHeight);
		page.Options = state;
		page.LoadedItems = new DynamicArray<object>();
		page.Sources = new DynamicArray<object>();
		page.Origin = new IntervalNode();
		page.Bounds = new IntervalNode();
		page.Bounds.XMin = 0.0;
		page.Bounds.Right = painter.PageWidth;
		page.Bounds.Left = painter.PageHeight;
		page.Bounds.Top = painter.PageWidth;
		page.Entries = new DynamicArray<object>();
		page.Templates = new DynamicArray<object>();
		page.Labels = new DynamicArray<object>();
		// Collection must come after Entries, Templates and Labels exist, because it adds to all
		// three; Buffers is created afterwards and is not used during collection.
		page.CollectElements(painter.GetItems(), painter);
		page.Buffers = new DynamicArray<object>();
		page.IsVisible = false;
		page.Theme = null;
		page.IsEnabled = true;
		page.IsProcessed = false;
	}

	/// <summary>
	/// Both comparisons are strict: an item whose Right equals the painter's PageWidth, or whose
	/// Left equals PageHeight, gives false.
	/// </summary>
	public static bool Overlaps(IntervalNode interval, ContentPainter2 painter)
	{
		return interval.Left < painter.PageHeight && interval.Right < painter.PageWidth;
	}

	public DynamicArray<object> GetEntries()
	{
		return Entries;
	}

	public bool SetLocked(bool state)
	{
		locked = state;
		return state;
	}

	public bool IsLocked()
	{
		return locked;
	}

	public bool SetHidden(bool state)
	{
		hidden = state;
		return state;
	}

	public bool IsHidden()
	{
		return hidden;
	}

	public int GetLevel()
	{
		return level;
	}

	/// <summary>
	/// Tokens of 20 characters or fewer give false. A longer token gives true only when every
	/// character equals the decoded string, so a 25-character token needs 25 matches, and one
	/// mismatch returns false at once.
	/// </summary>
	public bool AllChildrenValid(TextToken token)
	{
		if (token.GetLength() <= 20)
		{
			return false;
		}
		int i = 0;
		int num = token.GetLength();
		for (int j = i; j < num; j++)
		{
			if (token.GetCharAt(j) != StringDecoder2.GetString(1580711826))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Copies style, color, weight, opacity, rotation and position from the box into a new Glyph2
	/// and appends it to Labels. XMin is the box's Left plus its Width, so Left 10 and width 30
	/// give 40.
	/// </summary>
	public void AddLabel(LayoutBox2 box, GridLayout3 grid, SceneLayer layer)
	{
		Glyph2 value = new Glyph2((ByteBuffer)null, (string)null, true, layer)
		{
			Style = box.Style,
			Color = box.Color,
			Weight = box.Weight,
			Opacity = box.Opacity,
			Rotation = box.Rotation,
			Top = box.Top,
			Right = box.Right,
			XMin = box.Left + box.Width(),
			Left = box.Left
		};
		Labels.Add(value);
	}

	public void AddEntry(WordBox entry)
	{
		Entries.Add(entry);
	}

	public void InsertEntry(WordBox entry, int num)
	{
		Entries.Insert(num, entry);
	}

	public void AddBuffer(object oBuffer)
	{
		Buffers.Add(oBuffer);
	}

	/// <summary>
	/// Walks the children by index and reads the count property again on every pass, so children
	/// added during the walk are also visited. Nested ChainNodes are walked recursively into the
	/// same lists, and children of any other kind are ignored.
	/// </summary>
	public void CollectElements(ChainNode node, ContentPainter2 painter)
	{
		int num = 0;
		IDynamicObject children = node.GetChildren();
		while (num < (int)StringOps.GetNumberProperty(children, StringDecoder2.GetString(1580726757), 520590566, true))
		{
			object element = children[num];
			// The index advances before the type checks, so every branch moves on to the next
			// child.
			num++;
			if (element is TextToken)
			{
				// A text token becomes a WordBox entry only when the named property converts to
				// false, AllChildrenValid returns false and Overlaps returns true.
				if (!StringOps.ToBoolean(StringOps.GetProperty(element, StringDecoder2.GetString(1579424177), 1504773667, true)) && !AllChildrenValid((TextToken)element) && Overlaps((IntervalNode)element, painter))
				{
					Entries.Add(new WordBox((TextToken)element, (Glyph2)null));
				}
			}
			else if (element is LayoutNode13)
			{
				Templates.Add(element);
			}
			else if (element is Glyph2)
			{
				Labels.Add(element);
			}
			else if (element is ChainNode)
			{
				CollectElements((ChainNode)element, painter);
			}
		}
		// Select(0) is called on a node's children only after all of them have been walked, so
		// nested chains get it before their parent does.
		node.GetChildren().Select(0);
	}

	/// <summary>
	/// The IgnoreSpace setting skips the check. Otherwise the room left, Bounds.Right minus the
	/// spacing, must exceed five times Cluster.MinGap: with MinGap 4, a Right of 100 and spacing 70
	/// leave 30, which is above 20, so the result is true.
	/// </summary>
	public bool HasEnoughSpace()
	{
		if (Options.Settings.IgnoreSpace)
		{
			return true;
		}
		return Bounds.Right - GetSpacing() > Cluster.MinGap * 5.0;
	}

	/// <summary>
	/// The one id handled here stores the value in level, truncated toward zero, so 3.9 becomes 3.
	/// </summary>
	public override double GetDoubleWithFlag(string pvarPropertyName, int iPropId, double value, bool addProperty)
	{
		switch (iPropId)
		{
		case 561678025:
			level = (int)value;
			return value;
		default:
			return base.GetDoubleWithFlag(pvarPropertyName, iPropId, value, addProperty);
		}
	}

	/// <summary>
	/// Each known id writes one field and returns the value unchanged. List values pass through
	/// DynamicArray.ResolveObject first. The ids that call SetHidden and SetLocked reach the same
	/// fields as the direct hidden and locked ids. A value of the wrong type makes its cast throw.
	/// </summary>
	public override object SetObjectWithFlag(string pvarPropertyName, int iPropId, object value, bool addProperty)
	{
		switch (iPropId)
		{
		case 561678025:
			level = StringOps.ToInt32(value);
			return value;
		case 2060351139:
			Entries = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		case 1695797088:
			hidden = StringOps.ToBoolean(value);
			return value;
		case 488840166:
			locked = StringOps.ToBoolean(value);
			return value;
		case 488741626:
			Bounds = (IntervalNode)value;
			return value;
		case 35220806:
			Origin = (IntervalNode)value;
			return value;
		case 1842566773:
			Theme = (ColorMatchOption)value;
			return value;
		case 1527758011:
			IsProcessed = StringOps.ToBoolean(value);
			return value;
		case 305396528:
			IsVisible = StringOps.ToBoolean(value);
			return value;
		case 430457728:
			SetHidden(StringOps.ToBoolean(value));
			return value;
		case 1786004422:
			SetLocked(StringOps.ToBoolean(value));
			return value;
		case 858178776:
			Labels = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		case 137569845:
			Sources = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		case 1350859534:
			Templates = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		case 475897319:
			LoadedItems = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		case 223158986:
			Host = (GridLayout3)value;
			return value;
		case 2135855289:
			IsEnabled = StringOps.ToBoolean(value);
			return value;
		case 137317855:
			Buffers = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		case 222330501:
			Options = (ComponentState)value;
			return value;
		default:
			return base.SetObjectWithFlag(pvarPropertyName, iPropId, value, addProperty);
		}
	}

	/// <summary>
	/// Method ids return a TargetMethodBinding that holds this page, a decoded name and the same
	/// id; these 13 ids are exactly the ones Invoke handles. Property ids return the field, with
	/// ints and bools boxed. Both 480335491 and 2060351139 yield Entries.
	/// </summary>
	public override object GetFlags(string pvarPropertyName, int iPropId, bool addProperty, bool returnRef, bool IgnoreIndex)
	{
		switch (iPropId)
		{
		case 142925430:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579448192), 142925430);
		case 170898249:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579447892), 170898249);
		case 229462461:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579447911), 229462461);
		case 850958123:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579448319), 850958123);
		case 904558192:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579448262), 904558192);
		case 1835893662:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579448300), 1835893662);
		case 1756383582:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579424969), 1756383582);
		case 1158234871:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579448235), 1158234871);
		case 1696193790:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579448246), 1696193790);
		case 1184262834:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579447877), 1184262834);
		case 1886299101:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579447926), 1886299101);
		case 2061216489:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579447808), 2061216489);
		case 1577396826:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579447826), 1577396826);
		case 222330501:
			return Options;
		case 223158986:
			return Host;
		case 35220806:
			return Origin;
		case 137569845:
			return Sources;
		case 137317855:
			return Buffers;
		case 561678025:
			return level;
		case 488840166:
			return locked;
		case 488741626:
			return Bounds;
		case 305396528:
			return IsVisible;
		case 430457728:
			return IsHidden();
		case 858178776:
			return Labels;
		case 475897319:
			return LoadedItems;
		case 480335491:
			return GetEntries();
		case 2060351139:
			return Entries;
		case 1695797088:
			return hidden;
		case 1842566773:
			return Theme;
		case 1527758011:
			return IsProcessed;
		case 1786004422:
			return IsLocked();
		case 1443822313:
			return GetLevel();
		case 1350859534:
			return Templates;
		case 2135855289:
			return IsEnabled;
		default:
			return base.GetFlags(pvarPropertyName, iPropId, addProperty, returnRef, IgnoreIndex);
		}
	}

	/// <summary>
	/// Both ids return level, converted to double.
	/// </summary>
	public override double GetNumberWithFlags(string pvarPropertyName, int iPropId, bool addProperty, bool returnRef)
	{
		switch (iPropId)
		{
		case 1443822313:
			return GetLevel();
		case 561678025:
			return level;
		default:
			return base.GetNumberWithFlags(pvarPropertyName, iPropId, addProperty, returnRef);
		}
	}

	/// <summary>
	/// Arguments are taken from paramArray by position, so an array shorter than the method needs
	/// throws IndexOutOfRangeException. Methods without a result return null, while getters and
	/// setters return their bool or int value boxed.
	/// </summary>
	public override object Invoke(string pvarPropertyName, int iPropId, object[] paramArray)
	{
		switch (iPropId)
		{
		case 142925430:
			InsertEntry((WordBox)paramArray[0], StringOps.ToInt32(paramArray[1]));
			return null;
		case 170898249:
			return IsHidden();
		case 229462461:
			return SetHidden(StringOps.ToBoolean(paramArray[0]));
		case 904558192:
			return HasEnoughSpace();
		case 850958123:
			AddBuffer(paramArray[0]);
			return null;
		case 1158234871:
			AddLabel((LayoutBox2)paramArray[0], (GridLayout3)paramArray[1], (SceneLayer)paramArray[2]);
			return null;
		case 1835893662:
			CollectElements((ChainNode)paramArray[0], (ContentPainter2)paramArray[1]);
			return null;
		case 1756383582:
			AddEntry((WordBox)paramArray[0]);
			return null;
		case 1696193790:
			return AllChildrenValid((TextToken)paramArray[0]);
		case 1184262834:
			return GetLevel();
		case 1886299101:
			return IsLocked();
		case 2061216489:
			return SetLocked(StringOps.ToBoolean(paramArray[0]));
		case 1577396826:
			return GetEntries();
		default:
			return base.Invoke(pvarPropertyName, iPropId, paramArray);
		}
	}

	/// <summary>
	/// Adds 21 decoded names to the collection, then lets the base class add to the same
	/// collection.
	/// </summary>
	public override void SetHandler(DynamicArray<string> pkuRegCol)
	{
		pkuRegCol.Add(StringDecoder2.GetString(1580383480));
		pkuRegCol.Add(StringDecoder2.GetString(1579447870));
		pkuRegCol.Add(StringDecoder2.GetString(1579448014));
		pkuRegCol.Add(StringDecoder2.GetString(1579448029));
		pkuRegCol.Add(StringDecoder2.GetString(1579448019));
		pkuRegCol.Add(StringDecoder2.GetString(1579448032));
		pkuRegCol.Add(StringDecoder2.GetString(1580218882));
		pkuRegCol.Add(StringDecoder2.GetString(1579448050));
		pkuRegCol.Add(StringDecoder2.GetString(1579447939));
		pkuRegCol.Add(StringDecoder2.GetString(1579447976));
		pkuRegCol.Add(StringDecoder2.GetString(1579447999));
		pkuRegCol.Add(StringDecoder2.GetString(1580387614));
		pkuRegCol.Add(StringDecoder2.GetString(1580941163));
		pkuRegCol.Add(StringDecoder2.GetString(1581092632));
		pkuRegCol.Add(StringDecoder2.GetString(1579446605));
		pkuRegCol.Add(StringDecoder2.GetString(1579446593));
		pkuRegCol.Add(StringDecoder2.GetString(1581168505));
		pkuRegCol.Add(StringDecoder2.GetString(1579446636));
		pkuRegCol.Add(StringDecoder2.GetString(1580717352));
		pkuRegCol.Add(StringDecoder2.GetString(1579446651));
		pkuRegCol.Add(StringDecoder2.GetString(1579448191));
		base.SetHandler(pkuRegCol);
	}
}
