/// <summary>
/// Filter takes a FilterInput and a ChangeInfo and returns a ChangeInfo.
/// </summary>
internal interface IPostProcessor
{
    ChangeInfo Filter(FilterInput input, ChangeInfo change);
}
