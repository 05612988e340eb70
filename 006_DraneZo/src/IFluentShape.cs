/// <summary>
/// Path builder whose With methods each return IFluentShape for chaining, taking a name or int or
/// float range values.
/// </summary>
internal interface IFluentShape : IPathBuilderBase
{
    IFluentShape WithName(string name);
    IFluentShape WithRange(string name, int bestcase, int worstcase, int value, int max);
    IFluentShape WithRange(string name, float bestcase, float worstcase, float value, float max);
}
