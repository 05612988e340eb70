/// <summary>
/// Exposes the X and Y of a Shape2 as two numeric columns in a fixed column group, along with one
/// function that applies a path transform. The getters box the float coordinates into binding
/// values, and the setters convert incoming values back to float. The function unwraps a
/// PathTransform from its first argument, applies it to the shape and wraps the resulting node
/// using the current binding context.
/// </summary>
internal sealed class PointColumnMapper : BindingBase<Shape2> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ColumnGroup() {
        return StringTable.Get(-74639897);
    }
    protected override void RegisterColumns(BindingContext<Shape2>.PropertyBuilder builder) {
        builder.AddProperty(StringTable.Get(-74897088), ValueKind.Number, new System.Func<Shape2, BindingValue>(GetX), new System.Action<Shape2, BindingValue>(SetX));
        builder.AddProperty(StringTable.Get(-74897035), ValueKind.Number, new System.Func<Shape2, BindingValue>(GetY), new System.Action<Shape2, BindingValue>(SetY));
        builder.AddFunction(StringTable.Get(-74640106), new System.Func<Shape2, BindingValue[], BindingValue>(Transform));
    }
    private BindingValue GetX(Shape2 shape) {
        return CreateValue((object)shape.X);
    }
    private void SetX(Shape2 shape, BindingValue value) {
        // Convert.ChangeType accepts any IConvertible value, so the double 2.75 becomes 2.75f. A
        // value that cannot convert throws, and the shape is then left as it was.
        shape.X = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private BindingValue GetY(Shape2 shape) {
        return CreateValue((object)shape.Y);
    }
    private void SetY(Shape2 shape, BindingValue value) {
        shape.Y = (float)System.Convert.ChangeType(value.GetValue(), typeof(float));
    }
    private BindingValue Transform(Shape2 shape, BindingValue[] args) {
        // The first argument must wrap a PathTransform, or the cast throws.
        PathTransform transform = (PathTransform)args[0].GetWrapped();
        DomNode2 node = shape.ApplyTransform(transform);
        // When the transform produces no node, the caller gets null rather than a wrapped value.
        if (node == null) {
            return null;
        }
        return ValueConverter.Create(node, GetContext()).ToBindingValue();
    }
}
