/// <summary>
/// Delivers caption and text messages through Send or Post, each with a painter argument.
/// </summary>
internal interface IMessageSink
{
    void Send(string caption, string text, ITextPainter reason);
    void Post(string caption, string text, ITextPainter reason);
}
