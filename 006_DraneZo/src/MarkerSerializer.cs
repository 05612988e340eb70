/*
 * Process pushes the fixed number 9265294 onto the context and always returns true.
 */
using System;


[Serializable]
internal sealed class MarkerSerializer : NodeRegistry {

    public override String GetKindName() {
        return StringDecoder2.GetString(1581231606);
    }

    public override bool Process(ExecutionContext context) {
        context.PushFloat(9265294);
        return true;
    }

}
