/*
 * Handler that declares a single ConformanceLevelBase argument and appends the result of
 * IsAtLeastStandard for the value on top of the feeder, without removing that value.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TypedArgumentHandler : RecordFactory
{
    private bool isNewClass = false;

    public TypedArgumentHandler()
    {
        // isNewClass is always false at this point, so the default constructor always sets the
        // allowed types; the serialization constructor skips this step.
        if (!this.isNewClass)
        {
            this.InitArguments();
            this.isNewClass = true;
        }
    }

    public TypedArgumentHandler(SerializationInfo info, StreamingContext context)
    {
    }

    #region Protected & Internal Members

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581228133);
    }

    private void InitArguments()
    {
        this.allowedTypes = new Type[] { typeof(ConformanceLevelBase) };
    }

    public override bool Process(ExecutionContext feeder)
    {
        ConformanceLevelBase level = feeder.PeekPex();
        feeder.Append(level.IsAtLeastStandard());
        return true;
    }

    #endregion
}
