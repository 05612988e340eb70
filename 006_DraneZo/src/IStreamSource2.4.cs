/// <summary>
/// Stream source with a length and explicit Open and Close calls.
/// </summary>
internal interface IStreamSource2
{
    System.IO.Stream GetStream();

    int GetLength();

    void Open();

    void Close();
}
