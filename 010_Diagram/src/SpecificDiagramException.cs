/*
 * A sealed DiagramException4 with a fixed COM GUID and the usual empty, message and private
 * serialization constructors.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

[Guid("ebc25cf6-9120-4283-b972-0e5520d00008")]
internal sealed class SpecificDiagramException : DiagramException4
{
    public SpecificDiagramException()
    {
    }

    public SpecificDiagramException(string message)
        : base(message)
    {
    }

    private SpecificDiagramException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
