internal interface IValueWriter3
{
    /// <summary>
    /// The value is typed object, so any type dispatch has to happen inside the writer.
    /// </summary>
    void Write(object value, fvp context);
}
