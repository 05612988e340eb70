/*
 * Handles a six-number operation. When the current scope's checked value is present, Process reads
 * six values, converts each to float and passes them to gjpr on another scope member; otherwise it
 * reports a BlankStringRule error.
 */
using System;

[Serializable]
internal sealed class FloatTransformSerializer : ElementSet {

    bool initialized = false;


    public FloatTransformSerializer() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }

    public FloatTransformSerializer(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) {
    }

    public override String GetKindName() {
        return StringDecoder2.GetString(1580665371);
    }

    /// <summary>
    /// Lists six NumericValue3 entries in allowedTypes, one per value that Process reads.
    /// </summary>
    void InitializeTypes() {
        this.allowedTypes = new Type[] { typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3) };
    }

    public override bool Process(ExecutionContext context) {
        if (!context.GetCurrentScope().__n9a79d474cbc19fa98ee1ecbe().HasValue) {
            ProtocolMessage.SendError(context, new BlankStringRule());
        } else {
            float first = context.PeekDnh().ToSingle();
            float second = context.PeekDnh().ToSingle();
            float third = context.PeekDnh().ToSingle();
            float fourth = context.PeekDnh().ToSingle();
            float fifth = context.PeekDnh().ToSingle();
            float sixth = context.PeekDnh().ToSingle();
            // Arguments go in reverse of read order, so the value read first becomes gjpr's last
            // argument.
            context.GetCurrentScope().__necadd9279643f3ae1051e6f0().gjpr(sixth, fifth, fourth, third, second, first);
        }

        // Returns true whether or not the error was sent.
        return true;
    }

}
