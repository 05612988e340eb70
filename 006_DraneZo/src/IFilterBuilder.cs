/// <summary>
/// A builder whose Build call takes a force flag and returns jir, with IsBuilt to query the build
/// state.
/// </summary>
internal interface IFilterBuilder
{
    jir Build(bool force);
    bool IsBuilt();
}
