/// <summary>
/// Creates a qbf value from a single float scale.
/// </summary>
internal interface IScaleFactory
{
    qbf CreateFromScale(float scale);
}
