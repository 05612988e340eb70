/// <summary>
/// Returns the current value wrapped as an IOptional.
/// </summary>
internal interface IPageProvider2
{
    IOptional GetCurrent();
}
