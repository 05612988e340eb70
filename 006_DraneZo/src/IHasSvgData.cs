/// <summary>
/// Marks a type that can hand out its svt value on request.
/// </summary>
internal interface IHasSvgData
{svt GetSvgData();
}
