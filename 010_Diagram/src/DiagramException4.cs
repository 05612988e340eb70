/// <summary>
/// Exception type that offers the four standard System.Exception constructors; each passes its
/// arguments unchanged to the base, and the protected one rebuilds an instance from serialization
/// data.
/// </summary>
[System.Runtime.InteropServices.Guid("ebc25cf6-9120-4283-b972-0e5520d00006")]
internal class DiagramException4 : System.Exception
{
    public DiagramException4()
    {
    }
    public DiagramException4(string message) : base(message)
    {
    }
    public DiagramException4(string message, System.Exception innerException) : base(message, innerException)
    {
    }
    protected DiagramException4(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
}
