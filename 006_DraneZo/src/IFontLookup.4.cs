/// <summary>
/// Finds an iru result for a given fwx context.
/// </summary>
internal interface IFontLookup
{
	iru Find(fwx context);
}
