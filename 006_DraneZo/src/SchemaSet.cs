/// <summary>
/// Computes a weight for a selector node chain by walking Previous links. FromOperations counts
/// 65536 per id, 256 per class, attribute test or plain pseudo-class, and 1 per pseudo-element or
/// per type not in Config2.Wildcards, so an id and two classes give 66048. Each pseudo-element
/// becomes the kind, and it sets Wrap when a simple node came before it in the walk, when it is not
/// simple and has a Previous, or when a boundary was already set. FromLength counts 65536 per type
/// or page name, 256 for a first, blank or nth page pseudo-class, and 1 for left or right.
/// </summary>
internal sealed class SchemaSet
{
	[System.Flags]
	private enum SegmentFlags
	{
		Empty = 0,
		Space = 2,
		Wrap = 4
	}

	private readonly SegmentFlags flags;

	private readonly TextBoundary kind;

	private readonly int length;

	private SchemaSet(SegmentFlags flags, TextBoundary kind, int length)
	{
		this.flags = flags;
		this.kind = kind;
		this.length = length;
	}

	internal static SchemaSet FromOperations(SelectorNode text)
	{
		int num = 0;
		TextBoundary boundary = TextBoundary.Unknown;
		SegmentFlags segmentFlags = SegmentFlags.Empty;
		int num2 = 0;
		for (SelectorNode node = text; node != null; node = node.Previous)
		{
			if (node.Kind == NodeKind7.PseudoElement)
			{
				if (num2 > 0)
				{
					segmentFlags |= SegmentFlags.Wrap;
				}
				else if (node.Previous != null && !node.IsSimple())
				{
					segmentFlags |= SegmentFlags.Wrap;
				}
				else if (boundary != default(TextBoundary))
				{
					segmentFlags |= SegmentFlags.Wrap;
				}
				boundary = node.GetPseudoElement();
			}
			if (node.IsSimple())
			{
				num2++;
			}
			num += GetWeight(node);
		}
		return new SchemaSet(segmentFlags, boundary, num);
	}

	internal static SchemaSet FromLength(SelectorNode text)
	{
		int num = SumLengthWeights(text);
		return new SchemaSet(SegmentFlags.Empty, TextBoundary.Unknown, num);
	}

	internal TextBoundary GetKind()
	{
		return kind;
	}

	internal bool HasWrapFlag()
	{
		return (flags & SegmentFlags.Wrap) != 0;
	}

	internal bool HasSpaceFlag()
	{
		return (flags & SegmentFlags.Space) != 0;
	}

	internal int GetLength()
	{
		return length;
	}

	private static int SumWeights(SelectorNode text)
	{
		int num = 0;
		while (text != null)
		{
			num += GetWeight(text);
			text = text.Previous;
		}
		return num;
	}

	private static int GetWeight(SelectorNode text)
	{
		switch (text.Kind)
		{
		case NodeKind7.Id:
			return 65536;
		case NodeKind7.PseudoClass:
			switch (text.GetPseudoClass())
			{
			// :not, :is and :has add only their heaviest argument.
			case NodeTestKind.Not:
				return GetMaxWeight(text.Context);
			case NodeTestKind.Is:
			case NodeTestKind.Has:
				return GetMaxWeight(text.Context);
			default:
				return 256;
			}
		case NodeKind7.Class:
		case NodeKind7.AttributeExists:
		case NodeKind7.AttributeEquals:
		case NodeKind7.AttributeIncludes:
		case NodeKind7.AttributeDashMatch:
		case NodeKind7.AttributePrefix:
		case NodeKind7.AttributeSuffix:
		case NodeKind7.AttributeSubstring:
			return 256;
		case NodeKind7.Type:
		{
			ComponentKey key = Accessors.GetKind(text.Reference);
			if (Config2.Wildcards.Contains(key.Component1))
			{
				return 0;
			}
			return 1;
		}
		case NodeKind7.PseudoElement:
			return 1;
		default:
			return 0;
		}
	}

	private static int SumLengthWeights(SelectorNode text)
	{
		int num = 0;
		while (text != null)
		{
			num += GetLengthWeight(text);
			text = text.Previous;
		}
		return num;
	}

	private static int GetLengthWeight(SelectorNode text)
	{
		switch (text.Kind)
		{
		case NodeKind7.Type:
		case NodeKind7.PageName:
			return 65536;
		case NodeKind7.PagePseudoClass:
			switch (text.GetNthKind())
			{
			case Kind.First:
			case Kind.Blank:
			case Kind.Nth:
				return 256;
			case Kind.Left:
			case Kind.Right:
				return 1;
			}
			break;
		}
		return 0;
	}

	private static int GetMaxWeight(ElementList2 group)
	{
		int num = 0;
		if (group != null)
		{
			int num2 = group.Count();
			for (int i = 0; i < num2; i++)
			{
				ChainWriter operation = group[i];
				num = System.Math.Max(num, SumWeights(operation.node));
			}
		}
		return num;
	}
}
