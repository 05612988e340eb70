/// <summary>
/// Supplies a tbj value from its single GetRange method.
/// </summary>
internal interface IRangeSource
{
	tbj GetRange();
}
