/// <summary>
/// Wraps a single Token4 as a CSS value whose text is the token's ToString; the setter stores
/// nothing and only calls ErrorHelper.
/// </summary>
internal sealed class CssFragment : CssValue
{
    private Token4 payload;

    public CssFragment(Token4 payload)
        : base(3)
    {
        SetPayload(payload);
    }

    public override string CSSText
    {
        get
        {
            return GetPayload().ToString();
        }
        set
        {
            ErrorHelper.ThrowErrorCode9();
        }
    }

    internal Token4 GetPayload()
    {
        return payload;
    }

    private void SetPayload(Token4 value)
    {
        payload = value;
    }
}
