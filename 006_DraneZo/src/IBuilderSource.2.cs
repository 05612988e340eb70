/// <summary>
/// Supplies a zsv instance through one parameterless getter.
/// </summary>
internal interface IBuilderSource
{
    zsv GetBuilder();
}
