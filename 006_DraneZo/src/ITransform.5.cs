/// <summary>
/// Maps one xoq to another through Apply.
/// </summary>
internal interface ITransform
{
	xoq Apply(xoq source);
}
