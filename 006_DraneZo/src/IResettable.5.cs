/// <summary>
/// Writes a start and an end through a given message callback.
/// </summary>
internal interface IResettable
{
    void WriteStart(MessageCallback callback);

    void WriteEnd(MessageCallback callback);
}
