/// <summary>
/// A sealed, serializable exception deriving from BaseError whose four usual constructors pass the
/// message, cause or serialization data to the base.
/// </summary>
[System.Serializable]
internal sealed class ReportException : BaseError
{
    public ReportException()
    {
    }

    public ReportException(string message)
        : base(message)
    {
    }

    public ReportException(string message, System.Exception cause)
        : base(message, cause)
    {
    }

    protected ReportException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
    {
    }
}
