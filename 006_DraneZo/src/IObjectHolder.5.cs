/// <summary>
/// A PdfObject that carries an arbitrary state object, which can be read and replaced.
/// </summary>
internal interface IObjectHolder : PdfObject
{
    object GetState();

    void SetState(object state);
}
