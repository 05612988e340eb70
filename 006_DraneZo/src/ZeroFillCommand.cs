/*
 * A node handler whose Set replaces the context's current numeric value with zero, stores it back
 * and returns true.
 */
using System;

[Serializable]
internal sealed class ZeroFillCommand : NodeHandlerBase
{
    /// <summary>
    /// Every new instance starts false here, so the default constructor runs Init, which declares
    /// NumericNode2 as the accepted type.
    /// </summary>
    private bool isInit = false;
    public ZeroFillCommand()
    {
        if (!isInit)
        {
            Init();
            isInit = true;
        }
    }

    /// <summary>
    /// This serialization constructor does not call Init, so mTypes is not set here.
    /// </summary>
    public ZeroFillCommand(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {

    }
    public override string GetDisplayName()
    {
        return StringTable2.GetString(734755722);
    }

    private void Init()
    {
        mTypes = new System.Type[]{typeof(NumericNode2)};
    }

    public override bool Set(ExecutionContext invoker)
    {
        NumericNode2 value = invoker.GetValueFunction();
        value.SetValue(0);
        invoker.SetValueAction(value);
        return true;
    }
}
