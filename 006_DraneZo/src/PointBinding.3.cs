/// <summary>
/// Exposes a PointValue to script as read-write X and Y float properties, plus a matrix-transform
/// method whose result is wrapped as a node. The getters box the float through CreateResult. The
/// setters convert the incoming value with Convert.ChangeType before storing it.
/// </summary>
internal sealed class PointBinding : BindingBase<PointValue> {
    public PointBinding(BindingContext context) : base(context) {
    }
    public override string GetBindingName() {
        return StringTable.Get(1666233150);
    }
    protected override void RegisterProperties(BindingRegistry<PointValue>.Registrar registrar) {
        // The X setter is an inline lambda and Y uses SetY. Both read the value with GetValue, not
        // Unwrap as MatrixTransform does; for example, an int 4 is stored as 4f.
        registrar.AddProperty(StringTable.Get(1666484827), ValueKind.ReadWrite, new System.Func<PointValue, ResultValue>(GetX), new System.Action<PointValue, ResultValue>((PointValue point, ResultValue value) => {
            point.X = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
        } ));
        registrar.AddProperty(StringTable.Get(1666484854), ValueKind.ReadWrite, new System.Func<PointValue, ResultValue>(GetY), new System.Action<PointValue, ResultValue>(SetY));
        registrar.AddMethod(StringTable.Get(1666232527), new System.Func<PointValue, ResultValue[], ResultValue>(MatrixTransform));
    }
    private ResultValue GetX(PointValue point) {
        return CreateResult((object)point.X);
    }
    private ResultValue GetY(PointValue point) {
        return CreateResult((object)point.Y);
    }
    private void SetY(PointValue point, ResultValue value) {
        point.Y = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private ResultValue MatrixTransform(PointValue point, ResultValue[] args) {
        // A first argument that unwraps to another type throws InvalidCastException. An empty args
        // array throws IndexOutOfRangeException.
        Matrix matrix = (Matrix)args[0].Unwrap();
        DomNode node = point.MatrixTransform(matrix);
        if (node == null) {
            return null;
        }
        return NodeFactory.Wrap(node, GetContext()).ToResultValue();
    }
}
