/*
 * Takes a value and then a name from the execution stack and stores the pair in the binding table.
 * When GetElement finds a table for the name, the entry is set there; otherwise it goes into the
 * table returned by the binding table's unnamed accessor. The operator always reports success.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class MergeValueOperation : ProviderRegistry4
{

    bool __fieldInit = false;

    public MergeValueOperation() {
      if (!__fieldInit) {
        init__fields();
        __fieldInit = true;
      }
    }

    public MergeValueOperation(SerializationInfo info, StreamingContext context) {}

    public override String GetKindName() {
        return StringDecoder2.GetString(1580465224);
    }

    private void init__fields() {
    	allowedTypes = new Type[] { typeof( ProtocolMessage), typeof( ProtocolMessage) };
    }

    public override bool Process(ExecutionContext args) {
        ProtocolMessage value = args.PopTyped();
        ProtocolMessage name = args.PopTyped();


        ConfigTable property = args.GetBindingTable().GetElement(name);
        if (property == null)
        {
            args.GetBindingTable().__nf09b51a2d1e9586cf2a748f1().SetEntry(name, value);
        }
        else
        {
            property.SetEntry(name, value);
        }
        return true;
    }
}
