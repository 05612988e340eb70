/// <summary>
/// Registers one IChildAppender per call through Register.
/// </summary>
internal interface IHandlerRegistrar
{
    void   Register(IChildAppender appender);
}
