//Represents a diagram document exception.
[System.Runtime.InteropServices.Guid("ebc25cf6-9120-4283-b972-0e5520d0000B")]
internal sealed class DiagramException3 : DiagramException4
{
    //Supports initialization by type initializer.
    public DiagramException3()
    {
    }

    //Supports initialization by type initializer and a message.
    //
    //  The error message.
    public DiagramException3(string message) : base(message)
    {
    }

    //Supports initialization by type initializer and a message.
    //
    //  The error message.
    //  A instance that contains the inner-exception.
    public DiagramException3(string message, System.Exception innerException) : base(message, innerException)
    {
    }

    //Supports initialization by type initializer.
    //
    //  The serialization information.
    //  The serialization context.
    protected DiagramException3(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
}
