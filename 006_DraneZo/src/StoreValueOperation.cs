/*
 * Takes a numeric value and then an array node from the execution stack. It passes the array as
 * floats and the value as a single to the current scope's unnamed method; allowedTypes names the
 * array first and the number second.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class StoreValueOperation : OperatorSet
{

    bool __fieldInit = false;

    public StoreValueOperation() {
      if (!__fieldInit) {
        init__fields();
        __fieldInit = true;
      }
    }

    public StoreValueOperation(SerializationInfo info, StreamingContext context) {}

    public override String GetKindName() {
		return StringDecoder2.GetString(1581231244);
    }

    private void init__fields() {
    	allowedTypes = new Type[] {typeof( ArrayNode), typeof( NumericValue3) };
    }

    public override bool Process(ExecutionContext args) {
        NumericValue3 value = args.PeekDnh();
        ArrayNode key = args.PeekAnb();

        args.GetCurrentScope().__n486feec53c005f1fa8442d07(key.ToFloatArray(), value.ToSingle());
        return true;
    }
}
