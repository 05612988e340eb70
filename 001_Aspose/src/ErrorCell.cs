/// <summary>
/// Cell holding error text: it reports the Error kind, lzw returns a new ErrorCell with the same
/// Text, and lzx returns that Text.
/// </summary>
internal sealed class ErrorCell
	: CellBase
{
	internal string Text;

	internal override ValueKind3 lzv()
	{
		return ValueKind3.Error;
	}

	internal override CellBase lzw()
	{
		return new ErrorCell { Text = Text };
	}

	internal override object lzx()
	{
		return Text;
	}
}
