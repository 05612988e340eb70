/// <summary>
/// Loads a DataModel into a RenderSession from a content source, a file path or a stream.
/// </summary>
internal interface ILoader
{
    RenderSession<DataSession.EditorStateBase, DataModel> Load(DataModel model, ContentSource2 source);

    RenderSession<DataSession.EditorStateBase, DataModel> Load(DataModel model, string path);

    RenderSession<DataSession.EditorStateBase, DataModel> Load(DataModel model, System.IO.Stream stream);
}
