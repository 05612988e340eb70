/// <summary>
/// Writes any object value, using a supplied context object.
/// </summary>
internal interface IWriter
{
    void Write(object value, rbk context);
}
