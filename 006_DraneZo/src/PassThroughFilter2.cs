/*
 * Operator accepting a DrawingState: processing takes the drawing state from the context, copies
 * the current scope into it, pushes it and reports success.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.XPath;

[System.Serializable]
internal sealed class PassThroughFilter2 : OperatorSet
{
    private bool initialized = false;
    public PassThroughFilter2()
    {
        // A new instance always starts with initialized false, so allowedTypes is always set here;
        // the serialization constructor skips this.
        bool needsInit = !initialized;
        if (needsInit)
        {
            InitAllowedTypes();
            initialized = true;
        }
    }
    public PassThroughFilter2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580235016);
    }
    private void InitAllowedTypes()
    {
        allowedTypes = new System.Type[]{typeof(DrawingState)};
    }
    public override bool Process(ExecutionContext context)
    {
        DrawingState state = context.PeekDrawingState();
        context.GetCurrentScope().CopyTo(state);
        context.Push(state);
        return true;
    }
}
