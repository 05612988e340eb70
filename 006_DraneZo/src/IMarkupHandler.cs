/// <summary>
/// Receives start, content and end callbacks for ozy nodes.
/// </summary>
internal interface IMarkupHandler
{
    void OnStart(ozy node);

    void OnContent(ozy node);

    void OnEnd(ozy node);
}
