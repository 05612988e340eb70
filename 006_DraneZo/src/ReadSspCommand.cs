/*
 * Command that reads an integer value and sets it, converted by DrawingState.ToLineCap, as the
 * current scope's line cap.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ReadSspCommand : OperatorSet {
    private bool initialized = false;

    public ReadSspCommand() {
        bool a = !initialized;
        if (a) {
            InitAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// The serialization constructor leaves allowedTypes unassigned here and does not call
    /// InitAllowedTypes.
    /// </summary>
    public ReadSspCommand(SerializationInfo a, StreamingContext b) {
    }

    public override string GetKindName() {
        return StringDecoder2.GetString(1581231902);
    }

    private void InitAllowedTypes() {
        allowedTypes = new Type[]{typeof(IntegerValue6)};
    }

    public override bool Process(ExecutionContext a) {
        IntegerValue6 b = a.PeekSsp();
        a.GetCurrentScope().SetLineCap(DrawingState.ToLineCap(b.GetIntValue()));
        return true;
    }
}
