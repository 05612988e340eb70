/// <summary>
/// Turns a bjq block into a bmf result through Format.
/// </summary>
internal interface IBlockFormatter
{
	bmf Format(bjq block);
}
