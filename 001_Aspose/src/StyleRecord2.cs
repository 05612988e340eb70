/// <summary>
/// Holds a set of string settings for one item of kind StyleRecord, with a parent link and defaults
/// for several fields taken from StringTable. Close only marks the item closed. CopyFrom takes
/// every string field except Id from another StyleRecord and leaves Parent unchanged. It ignores a
/// null source or one of any other kind.
/// </summary>
internal sealed class StyleRecord2 : RegisteredState
{
	internal Frame2 Parent;

	internal string Id = string.Empty;

	internal string Name = string.Empty;

	internal string DefaultFormat = StringTable.GetString(-301354354);

	internal string DefaultPattern = StringTable.GetString(-301355666);

	internal string Label = string.Empty;

	internal string Caption = string.Empty;

	internal string StyleName = StringTable.GetString(-301244090);

	internal string Value = string.Empty;

	internal string Extra = string.Empty;

	internal StyleRecord2()
		: base(ItemKind.StyleRecord)
	{
	}

	internal override void Close(Context3 context)
	{
		if (!Closed)
		{
			Closed = true;
		}
	}

	internal override void CopyFrom(RegisteredState source)
	{
		if (source != null && source.State == ItemKind.StyleRecord)
		{
			StyleRecord2 other = (StyleRecord2)source;
			Name = other.Name;
			DefaultFormat = other.DefaultFormat;
			DefaultPattern = other.DefaultPattern;
			Label = other.Label;
			Caption = other.Caption;
			StyleName = other.StyleName;
			Value = other.Value;
			Extra = other.Extra;
		}
	}
}
