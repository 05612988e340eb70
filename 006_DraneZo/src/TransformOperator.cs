/// <summary>
/// Copies the current scope's transformation matrix into the operand returned by PeekOpn. The
/// public constructor makes PayloadNode2 the only allowed type; the serialization constructor
/// leaves allowedTypes unset.
/// </summary>
[System.Serializable]
internal sealed class TransformOperator : ComponentRegistry {
    private bool initialized = false;
    public TransformOperator() {
        bool a = !initialized;
        if (a) {
            InitializeTypes();
            initialized = true;
        }
    }
    public TransformOperator(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1580235168);
    }
    private void InitializeTypes() {
        allowedTypes = new System.Type[]{typeof(PayloadNode2)};
    }
    public override bool Process(ExecutionContext a) {
        PayloadNode2 b = a.PeekOpn();
        // Fewer than six entries reports an error instead, and Process returns true either way.
        // Otherwise the six Matrix.Elements values are copied in order: m11, m12, m21, m22, dx,
        // dy.
        bool c = b.Count() < 6;
        if (c) {
            ProtocolMessage.SendError(a, new LabelProvider12());
        } else {
            System.Drawing.Drawing2D.Matrix d = a.GetCurrentScope().__n229693d1d684bace1d31ca1f();
            double[] e = new double[]{d.Elements[0], d.Elements[1], d.Elements[2], d.Elements[3], d.Elements[4], d.Elements[5]};
            b.SetDoubles(e);
            a.Append((ProtocolMessage)b);
        }
        return true;
    }
}
