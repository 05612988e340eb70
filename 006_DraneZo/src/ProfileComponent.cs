/// <summary>
/// A sheet node that loads an owner, a style, row and column counts, a details block and three
/// threshold nodes from a parse context by numeric key, then lets the base reader finish. When
/// __n1d300a3e0d658ffa8f0c6a79 returns false, it takes csat and rangeTracker from ajwi viewed as a
/// LinkTarget during naming, and ResetLinks clears them. Alongside base registration, it adds
/// itself to and removes itself from the object returned by __n9b823cb2a60f4f427c8a53f5.
/// </summary>
internal sealed class ProfileComponent : SheetBase, IDimensions
{
	private BoundsTracker3 owner;

	private StyleSpec style;

	private int rowCount;

	private int columnCount;

	private BlockValue details;

	private Node6 primaryThreshold;

	private Node6 secondaryThreshold;

	private Node6 tertiaryThreshold;

	public override void ReadIdentity(ParseContext context)
	{
		// Key 17 must hold a BoundsTracker3, or this cast throws.
		owner = (BoundsTracker3)context.alau(17).__n142550abeb62f1113c8f424c();
		style = context.albj();
		rowCount = context.alau(58).__n89fb19598f301a1da5586b5c();
		columnCount = context.alau(59).__n89fb19598f301a1da5586b5c();
		details = (BlockValue)context.alau(115).__na0ba9654c4432c8d4b8ad9cf();
		primaryThreshold = context.alau(131).__n00b13c733a457163ef56a8df();
		secondaryThreshold = context.alau(132).__n00b13c733a457163ef56a8df();
		tertiaryThreshold = context.alau(133).__n00b13c733a457163ef56a8df();
		base.ReadIdentity(context);
	}

	public override void __n719701aefac49ebdb4abe2dc(string name, IViewportInfo viewport, IStringTable strings, ParseContext context)
	{
		base.__n719701aefac49ebdb4abe2dc(name, viewport, strings, context);
		if (!__n1d300a3e0d658ffa8f0c6a79())
		{
			// This node afterwards holds the same csat and rangeTracker values as the linked
			// target.
			LinkTarget target = (LinkTarget)(object)ajwi;
			csat = target.csat;
			rangeTracker = target.rangeTracker;
		}
	}

	internal override void AddChild(Node10 child)
	{
		if (!__n1d300a3e0d658ffa8f0c6a79())
		{
			ImageXObjectInfo info = (ImageXObjectInfo)(object)child;
			LinkTarget target = (LinkTarget)(object)ajwp();
			// The child's range is checked against the target's ezfx result for this node before
			// the base adds the child.
			EnsureRange(info, target.ezfx(this));
		}
		base.AddChild(child);
	}

	internal override void RegisterIdentity()
	{
		base.RegisterIdentity();
		__n9b823cb2a60f4f427c8a53f5().__n2304d23bdc551aa763684214(this);
	}

	internal override void Unregister()
	{
		base.Unregister();
		__n9b823cb2a60f4f427c8a53f5().__n06ee2335f534a074207eb281(this);
	}

	public override void ResetLinks()
	{
		if (firstChild == null)
		{
			// With no children, ajww is called first. If it returns and the guard is false, the
			// link fields are still cleared.
			ajww(StringDecoder2.GetString(1579544348));
		}
		if (!__n1d300a3e0d658ffa8f0c6a79())
		{
			csat = null;
			rangeTracker = null;
		}
	}

	internal override void HandleCommand(IViewportInfo viewport, string name, string value)
	{
		// Any other command name is ignored. For this name, one value calls ajwu only when
		// children exist, one value is ignored, and every other value goes to ajwv.
		if (StringDecoder2.GetString(1580666737).Equals(name))
		{
			if (StringDecoder2.GetString(1580666699).Equals(value))
			{
				if (firstChild != null)
				{
					ajwu(viewport, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579544348));
				}
			}
			else if (!StringDecoder2.GetString(1580663370).Equals(value))
			{
				ajwv(viewport, name, value);
			}
		}
	}

	internal override LinkTarget CreateSection()
	{
		return (LinkTarget)(object)ajwi;
	}

	public int __naa751cacdedd4823cace623f()
	{
		return rowCount;
	}

	public int GetColumns()
	{
		return columnCount;
	}

	public Node6 TertiaryThreshold()
	{
		return tertiaryThreshold;
	}

	public Node6 SecondaryThreshold()
	{
		return secondaryThreshold;
	}

	public Node6 PrimaryThreshold()
	{
		return primaryThreshold;
	}

	public bool IsPrimaryAllowed()
	{
		// Returns false only when both the tertiary and secondary operands return true from cota.
		// The two sibling checks apply the same rule to their own thresholds.
		if (PrimaryThreshold().GetTertiaryOperand().cota())
		{
			return !PrimaryThreshold().GetSecondaryOperand().cota();
		}
		return true;
	}

	public bool IsSecondaryAllowed()
	{
		if (SecondaryThreshold().GetTertiaryOperand().cota())
		{
			return !SecondaryThreshold().GetSecondaryOperand().cota();
		}
		return true;
	}

	public bool IsTertiaryAllowed()
	{
		if (TertiaryThreshold().GetTertiaryOperand().cota())
		{
			return !TertiaryThreshold().GetSecondaryOperand().cota();
		}
		return true;
	}

	public BoundsTracker3 Owner()
	{
		return owner;
	}

	public BlockValue Details()
	{
		return details;
	}

	public override StyleSpec __n89beabd38111474e9e069940()
	{
		return style;
	}

	public override string __n3fabb84777053298af0acb1f()
	{
		return StringDecoder2.GetString(1580666196);
	}

	public override int TypeCode()
	{
		return 79;
	}
}
