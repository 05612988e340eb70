/*
 * Line-join operator that reads an IntegerValue6 with PeekSsp, converts its integer with
 * DrawingState.ToLineJoin and sets the result on the current scope, always reporting itself as
 * handled. IntegerValue6 is the only allowed operand type.
 */
using System;
using System.Text;

[System.Serializable]
internal sealed class TypeListHandler : OperatorSet
{
    private bool initialized = false;

    public TypeListHandler()
    {
        bool notInitialized = !initialized;
        if (notInitialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// The serialization constructor does not call InitializeAllowedTypes, so it does not set the
    /// allowed types here.
    /// </summary>
    public TypeListHandler(System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231913);
    }

    private void InitializeAllowedTypes()
    {
        base.allowedTypes = new System.Type[]
        {
            typeof(IntegerValue6)
        };
    }

    public override bool Process(ExecutionContext context)
    {
        IntegerValue6 value = context.PeekSsp();
        context.GetCurrentScope().SetLineJoin(
            DrawingState.ToLineJoin(value.GetIntValue()));
        bool handled = true;
        return handled;
    }
}
