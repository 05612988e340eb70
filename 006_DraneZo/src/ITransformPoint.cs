/// <summary>
/// Contract that maps one IFilterTarget to another.
/// </summary>
internal interface ITransformPoint
{
	IFilterTarget Transform(IFilterTarget target);
}
