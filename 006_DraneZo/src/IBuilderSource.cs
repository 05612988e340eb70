/// <summary>
/// Supplies a ContentBuilder to callers that need one.
/// </summary>
internal interface IBuilderSource
{
    ContentBuilder GetBuilder();
}
