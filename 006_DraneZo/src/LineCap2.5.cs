/// <summary>
/// Two line cap kinds: Block, which is zero and so the default, and Line.
/// </summary>
internal enum LineCap2
{
	Block = 0,
	Line = 1
}
