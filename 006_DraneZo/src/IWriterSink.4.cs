/// <summary>
/// Writer sink with one Write method that takes a urk value.
/// </summary>
internal interface IWriterSink
{
    void Write(urk value);
}
