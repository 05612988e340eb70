/*
 * Appends script text to the accumulator's bazr buffer as bookmarks, nodes, shapes and elements
 * are visited. It also exposes its two fields, and a set of method bindings, through hash-keyed
 * accessors overridden from ResolverBase. InsertAt places a node's output between AddElement and
 * RemoveElement for the node's layout, and can write the layout's first stop before the node.
 * AddNode scales each segment's ecbr by WidthScale and rounds the result up.
 */
using System;

internal sealed class ScriptWriter2 : ResolverBase
{
	/// <summary>
	/// Every Append in this class writes into this accumulator's bazr. It can be replaced through
	/// the hash setter for 4393399.
	/// </summary>
	public TextAccumulator Accumulator;

	/// <summary>
	/// Multiplies each ecbr in AddNode. It starts at 1.05 and can be set through the hash
	/// 1823963354 accessors.
	/// </summary>
	public double WidthScale;

	public ScriptWriter2(TextAccumulator accumulator)
		: base(0)
	{
		Initialize(this, accumulator);
	}

	protected static void Initialize(ScriptWriter2 target, TextAccumulator accumulator)
	{
		// WidthScale is assigned before base initialization, and the accumulator after it.
		target.WidthScale = 1.05;
		ResolverBase.InitializeBase(target);
		target.Accumulator = accumulator;
	}

	public override void AddBookmark(ComponentState state)
	{
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579393160));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579393198));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579393881));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579394021));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579394036));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579393953));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579393644));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579393587));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579393779));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579393692));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579393725));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579393779));
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579396454));
	}

	public override void RemoveBookmark(ComponentState state)
	{
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579396464));
	}

	public override void AddNode(GridLayout3 grid)
	{
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579396354));
		Accumulator.bazr.Append(grid.GetLabel().DescribeValue());
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579396391));
		// A grid with no entries in aork gets only the label lines.
		if (grid.aork.Count <= 0)
		{
			return;
		}
		int i = 0;
		int count = grid.aork.Count;
		for (; i < count; i++)
		{
			// Each entry must be an ArcSegment, or the cast throws InvalidCastException. With
			// WidthScale 1.05, an ecbr of 40 gives 42, and an ecbr of 41 gives 43.05, which rounds
			// up to 44.
			string str = StringDecoder2.DecodeString(1579396403).ahhf(StringOps.ahhb((int)Math.Ceiling(((ArcSegment)grid.aork[i]).ecbr * WidthScale))).ahhf(StringDecoder2.DecodeString(1579396576));
			Accumulator.bazr.Append(str.DescribeValue());
		}
	}

	public override void AddShape(PageLayout5 layout)
	{
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579396596));
	}

	public override void InsertAt(ChartNode node, object context, bool includeFirst)
	{
		// Nodes whose esux is null write nothing at all.
		if (node.esux != null)
		{
			AddElement(node.GetLayout());
			if (includeFirst)
			{
				// When includeFirst is set, the layout's first stop is written before the node
				// itself, inside the same AddElement/RemoveElement pair.
				ChartNode firstNode = (ChartNode)node.GetLayout().GetStops()[0];
				Insert(firstNode, context);
			}
			Insert(node, context);
			RemoveElement(node.GetLayout());
		}
	}

	public override void Insert(ChartNode node, object context)
	{
		string prefix = string.Empty;
		// The extra prefix is written only when the node has more than one bar.
		if (node.Bars != null && node.Bars.Count > 1)
		{
			prefix = StringDecoder2.DecodeString(1579396501);
		}
		// The label is followed by the signature from Strategy.Standard, rendered with
		// blockCheckSum false.
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579396540).ahhf(prefix).ahhf(StringDecoder2.DecodeString(1579396530))
			.ahhf(node.GetLabel())
			.ahhf(StringDecoder2.DecodeString(1580708027))
			.ahhf(Strategy.Standard.RenderSignature(node, blockCheckSum: false))
			.ahhf(StringDecoder2.DecodeString(1579396187))
			.DescribeValue());
	}

	public override void AddElement(RouteGroup group)
	{
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579396192));
	}

	public override void RemoveElement(RouteGroup group)
	{
		Accumulator.bazr.Append(StringDecoder2.DecodeString(1579396209));
	}

	public override double GetDoubleWithFlag(string name, int hash, double value, bool flag)
	{
		// Hash 1823963354 is handled locally, and every other hash goes to ResolverBase.
		if (hash == 1823963354)
		{
			WidthScale = value;
			return value;
		}
		return base.GetDoubleWithFlag(name, hash, value, flag);
	}

	public override object __nded4f19be9a3bc56d01cb514(string name, int hash, object value, bool flag)
	{
		if (hash != 4393399)
		{
			if (hash == 1823963354)
			{
				// The value is converted through ahgo, while the Accumulator path below uses a
				// direct cast, which throws InvalidCastException for other types.
				WidthScale = value.ahgo();
				return value;
			}
		}
		else
		{
			Accumulator = (TextAccumulator)value;
			return value;
		}
		return base.__nded4f19be9a3bc56d01cb514(name, hash, value, flag);
	}

	public override object GetFlags(string name, int hash, bool flag1, bool flag2, bool flag3)
	{
		// Field hashes return the current field value. The other listed hashes return a
		// TargetMethodBinding that pairs this instance with a decoded name and the same hash.
		switch (hash)
		{
		case 913112196:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579441078), 913112196);
		case 2090445131:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579440735), 2090445131);
		case 1504697027:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579440782), 1504697027);
		case 1398426177:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579440791), 1398426177);
		case 1823963354:
			return WidthScale;
		case 1389462038:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579394447), 1389462038);
		case 864405661:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579440672), 864405661);
		case 533615005:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579394457), 533615005);
		case 700686408:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579440800), 700686408);
		case 4393399:
			return Accumulator;
		default:
			return base.GetFlags(name, hash, flag1, flag2, flag3);
		}
	}

	public override double GetNumberWithFlags(string name, int hash, bool flag1, bool flag2)
	{
		if (hash == 1823963354)
		{
			return WidthScale;
		}
		return base.GetNumberWithFlags(name, hash, flag1, flag2);
	}

	public override void SetHandler(DynamicArray<string> names)
	{
		// Adds two names of its own before ResolverBase adds its names.
		names.Add(StringDecoder2.DecodeString(1579396102));
		names.Add(StringDecoder2.DecodeString(1581156906));
		base.SetHandler(names);
	}
}
