/// <summary>
/// Reports a count and a measurable, blends an IBlendResult array under a RenderContext5, and
/// signals whether more remains.
/// </summary>
internal interface IDataPipe {
int GetCount();
IMeasurable GetMeasurable();
IBlendResult Blend(IBlendResult[] p0, RenderContext5 p1);
bool HasNext();
}
