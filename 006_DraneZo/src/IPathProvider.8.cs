/// <summary>
/// Maps one fwm argument to an array of aqt values.
/// </summary>
internal interface IPathProvider
{aqt[] GetPaths(fwm p0);
}
