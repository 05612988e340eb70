/// <summary>
/// Returns a ttt profile for a wuo source, input and output tables as IPage by index, and rwe
/// curves by index.
/// </summary>
internal interface IColorProfileProvider
{
	ttt GetProfile(wuo source);

	IPage GetInputTable(int index);

	IPage GetOutputTable(int index);

	rwe GetCurve(int index);
}
