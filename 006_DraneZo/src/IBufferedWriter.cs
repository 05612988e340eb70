/// <summary>
/// Writer with a reported buffer size that can be flushed or cleared, and that also inherits
/// IValidator.
/// </summary>
internal interface IBufferedWriter : IValidator
{
    int   GetBufferSize();
    void   Flush();
    void   Clear();
}
