/// <summary>
/// Single-method contract that turns an lxt into a cxe.
/// </summary>
interface ICodeConverter
{
	cxe Convert(lxt p0);
}
