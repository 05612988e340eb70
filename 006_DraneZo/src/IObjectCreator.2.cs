/// <summary>
/// Creator contract whose Create makes an aio from a string.
/// </summary>
internal interface IObjectCreator
{
    aio Create(string p0);
}
