/// <summary>
/// Generic delegate taking an ISize and returning a Measured of T, where T implements ISize.
/// </summary>
internal delegate Measured<T> MeasureCallback<T>(ISize size) where T : ISize;
