/*
 * Binds the rectangle type ind, exposing X, Y, Width and Height as read-write float properties
 * through inline getter and setter lambdas.
 */
using System;

internal sealed class RectangleBinding : BindingBase<ind>
{
    public override string TagName()
    {
        return StringTable.xmn(-74639676);
    }

    protected override void BuildAttributes(BindingContext<ind>.PropertyBuilder builder)
    {
        // Each setter converts the incoming value to float with Convert.ChangeType, so 3 becomes
        // 3f and a string such as "2.5" is parsed with the current culture; a value that cannot
        // convert throws.
        builder.fazh(StringTable.xmn(-74897088), ValueKind.ReadWrite, item => fazb(item.X), (item, value) => item.X = (float)Convert.ChangeType(value.abdk(), typeof(float)));
        builder.fazh(StringTable.xmn(-74897035), ValueKind.ReadWrite, item => fazb(item.Y), (item, value) => item.Y = (float)Convert.ChangeType(value.abdk(), typeof(float)));

        // No range check is applied, so a negative Width or Height is stored as given.
        builder.fazh(StringTable.xmn(-74902733), ValueKind.ReadWrite, item => fazb(item.Width), (item, value) => item.Width = (float)Convert.ChangeType(value.abdk(), typeof(float)));
        builder.fazh(StringTable.xmn(-74903229), ValueKind.ReadWrite, item => fazb(item.Height), (item, value) => item.Height = (float)Convert.ChangeType(value.abdk(), typeof(float)));
    }
    
    private BindingValue GetX(ind rectangle)
    {
        return fazb(rectangle.X);
    }

    private void SetX(ind rectangle, BindingValue value)
    {
        rectangle.X = (float)Convert.ChangeType(value.abdk(), typeof(float));
    }

    private BindingValue GetY(ind rectangle)
    {
        return fazb(rectangle.Y);
    }

    private void SetY(ind rectangle, BindingValue value)
    {
        rectangle.Y = (float)Convert.ChangeType(value.abdk(), typeof(float));
    }

    private BindingValue GetWidth(ind rectangle)
    {
        return fazb(rectangle.Width);
    }

    private void SetWidth(ind rectangle, BindingValue value)
    {
        rectangle.Width = (float)Convert.ChangeType(value.abdk(), typeof(float));
    }

    private BindingValue GetHeight(ind rectangle)
    {
        return fazb(rectangle.Height);
    }

    private void SetHeight(ind rectangle, BindingValue value)
    {
        rectangle.Height = (float)Convert.ChangeType(value.abdk(), typeof(float));
    }
}
