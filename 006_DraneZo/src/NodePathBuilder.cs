/// <summary>
/// Wraps a CodeWriter and appends text fragments to it through chainable methods, each returning
/// the same builder so calls can be strung together, with all output landing in the writer in call
/// order. Fragments come from literal arguments, formatted arguments, numbers and color bounds
/// written by the writer itself, and fixed strings from StringDecoder2. Root calls AppendSpace
/// before its fixed fragment. Build appends a final fixed fragment and returns the underlying
/// writer, so it belongs at the end of a chain. Target and ScaledTarget enclose a color's bounds
/// between fixed fragments, and Scale, Style, Fill and Border likewise enclose their value.
/// </summary>
internal sealed class NodePathBuilder
{
	private CodeWriter writer;

	public NodePathBuilder(CodeWriter writer)
	{
		this.writer = writer;
	}

	public NodePathBuilder Child(string name)
	{
		writer.Append(name);
		return this;
	}

	public NodePathBuilder ChildWithArgs(string format, object[] args)
	{
		writer.AppendFormat(format, args);
		return this;
	}

	public NodePathBuilder Root()
	{
		writer.AppendSpace(true);
		Child(StringDecoder2.DecodeString(1580724772));
		return this;
	}

	public CodeWriter Build()
	{
		Child(StringDecoder2.DecodeString(1580700880));
		return writer;
	}

	public NodePathBuilder Target(ColorValue9 color)
	{
		writer.Append(StringDecoder2.DecodeString(1580690321)).AppendBounds(color).Append(StringDecoder2.DecodeString(1580697006));
		return this;
	}

	public NodePathBuilder ScaledTarget(ColorValue9 color, float scale)
	{
		writer.Append(StringDecoder2.DecodeString(1580690341)).AppendBounds(color).Append(StringDecoder2.DecodeString(1580697006)).Append(StringDecoder2.DecodeString(1579631492))
			.AppendNumber(scale)
			.Append(StringDecoder2.DecodeString(1580697006));
		return this;
	}

	public NodePathBuilder Category(string name)
	{
		writer.Append(StringDecoder2.DecodeString(1580690341)).Append(StringDecoder2.DecodeString(1580699529)).Append(StringDecoder2.DecodeString(1580697006));
		return this;
	}

	public NodePathBuilder Scale(float value)
	{
		writer.Append(StringDecoder2.DecodeString(1580689988)).AppendNumber(value).Append(StringDecoder2.DecodeString(1580697006));
		return this;
	}

	public NodePathBuilder Style(string value)
	{
		writer.Append(StringDecoder2.DecodeString(1579631504)).Append(value).Append(StringDecoder2.DecodeString(1579631548));
		return this;
	}

	public NodePathBuilder Fill(string value)
	{
		writer.Append(StringDecoder2.DecodeString(1579631543)).Append(value).Append(StringDecoder2.DecodeString(1580697006));
		return this;
	}

	public NodePathBuilder Border(string value)
	{
		writer.Append(StringDecoder2.DecodeString(1579631169)).Append(value).Append(StringDecoder2.DecodeString(1580697006));
		return this;
	}
}
