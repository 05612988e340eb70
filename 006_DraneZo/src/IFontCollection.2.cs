/// <summary>
/// Font lookup in which GetAll and FindByName return IStateValue arrays and GetFont maps one of
/// those values to a zwd.
/// </summary>
internal interface IFontCollection
{
	kqb GetSource();

	IStateValue[] GetAll();

	IStateValue[] FindByName(string name);

	zwd GetFont(IStateValue value);
}
