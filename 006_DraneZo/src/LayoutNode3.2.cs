/// <summary>
/// Adds a depth to a tag node and exposes the base's second and third slots as leading and trailing
/// children. WriteAttributes writes the depth, or fixed text in its place when the depth equals
/// 1073741824. Each of the two states is written only if at least one coordinate of its two points
/// is nonzero, so a state whose four coordinates are all zero is omitted. Leading and trailing are
/// then written under the given prefix plus a suffix. Dispose calls Dispose on both children.
/// </summary>
internal sealed class LayoutNode3 : TagNode
{
	private int depth;

	internal int GetDepth()
	{
		return depth;
	}

	internal void SetDepth(int value)
	{
		depth = value;
	}

	internal ChildNode4 GetLeading()
	{
		return GetSecondSlot();
	}

	internal void SetLeading(ChildNode4 value)
	{
		SetSecondSlot(value);
	}

	internal ChildNode4 GetTrailing()
	{
		return GetThirdSlot();
	}

	internal void SetTrailing(ChildNode4 value)
	{
		SetThirdSlot(value);
	}

	internal override void WriteAttributes(DocumentPrinter writer, int level, string prefix)
	{
		writer.AppendPrefixed(StringTable5.Lookup(-843645260));
		if (depth == 1073741824)
		{
			writer.AppendText(StringTable5.Lookup(-843645111));
		}
		else
		{
			writer.AppendFixed(depth);
		}
		if (GetFirstState().GetFirstPoint().GetX() != 0 || GetFirstState().GetFirstPoint().GetY() != 0 || GetFirstState().GetSecondPoint().GetX() != 0 || GetFirstState().GetSecondPoint().GetY() != 0)
		{
			writer.AppendText(StringTable5.Lookup(-843645095));
			GetFirstState().Write(writer);
		}
		if (GetSecondState().GetFirstPoint().GetX() != 0 || GetSecondState().GetFirstPoint().GetY() != 0 || GetSecondState().GetSecondPoint().GetX() != 0 || GetSecondState().GetSecondPoint().GetY() != 0)
		{
			writer.AppendText(StringTable5.Lookup(-843645071));
			GetSecondState().Write(writer);
		}
		writer.WriteNodeByKind(GetLeading(), prefix + StringTable5.Lookup(-844751177), level);
		writer.WriteNodeByKind(GetTrailing(), prefix + StringTable5.Lookup(-844751364), level);
	}

	public override void Dispose()
	{
		GetLeading().Dispose();
		GetTrailing().Dispose();
	}
}
