/// <summary>
/// Turns a measurement into a CSS value by its Int16 tag: three tags become CssLength3 values built
/// from the next single with fixed unit codes, tag 66 goes to CssValue2.ParseValue, and any other
/// tag raises CharUtils.InvalidValue.
/// </summary>
internal abstract class CssValueFactory : PropertyHandlerBase
{
    public override CssValue3 ComputeValue(IMeasurement cs, StyleEngine context)
    {
        short cid = cs.GetInt16();
        switch (cid)
        {
            case 23:
                return new CssLength3(cs.GetSingle(), 2);
            case 31:
                return new CssLength3(cs.GetSingle(), 14);
            case 32:
                return new CssLength3(cs.GetSingle(), 15);
            case 66:
                return CssValue2.ParseValue(cs);
            default:
                throw CharUtils.InvalidValue(cs.GetInt16());
        }
    }
}
