/// <summary>
/// Every constructor ends in the two-argument one, so no arguments means a null message, and a
/// missing code becomes FileFormat2.Undefined.
/// </summary>
internal sealed class ResultDetail : FileDescriptor
{
    /// <summary>Initializes a new instance of the <see cref="ResultDetail" /> class.</summary>
    public ResultDetail()
        : this(null)
    {
    }

    /// <summary>Initializes a new instance of the <see cref="ResultDetail" /> class.</summary>
    /// <param name="message">The message.</param>
    public ResultDetail(string message)
        : this(FileFormat2.Undefined, message)
    {
    }

    /// <summary>Initializes a new instance of the <see cref="ResultDetail" /> class.</summary>
    /// <param name="code">The code.</param>
    /// <param name="message">The message.</param>
    public ResultDetail(FileFormat2 code, string message)
        : base(code, message)
    {
    }    
}
