/// <summary>
/// Element node whose string constructor passes only non-null, non-empty values on to a base
/// method.
/// </summary>
internal sealed class StyleNode2 : ElementNodeBase
{
    public StyleNode2()
    {
    }

    public StyleNode2(string value)
    {
        if (!string.IsNullOrEmpty(value))
        {
            base.__n3ab2ec8a5785f12063c4c25b(value);
        }
    }
}
