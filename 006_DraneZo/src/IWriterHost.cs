/// <summary>
/// Holds a LinkedSlot writer through a getter and a setter.
/// </summary>
internal interface IWriterHost
{
    void SetWriter(LinkedSlot writer);
    LinkedSlot GetWriter();
}
