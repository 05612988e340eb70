internal interface IScaleProvider
{
/// <summary>
/// Returns one float, so this contract offers no separate x and y scale.
/// </summary>
float GetScale();
} // END interface
