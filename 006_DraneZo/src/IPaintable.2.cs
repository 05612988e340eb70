/// <summary>
/// Paints and unpaints through a MessageHandler.
/// </summary>
internal interface IPaintable
{
    void Paint(MessageHandler handler);
    void Unpaint(MessageHandler handler);
}
