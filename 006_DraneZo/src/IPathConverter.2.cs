/// <summary>
/// Turns a ConvertSource into a glz.
/// </summary>
internal interface IPathConverter
{
    glz ConvertPath(ConvertSource p0);
}
