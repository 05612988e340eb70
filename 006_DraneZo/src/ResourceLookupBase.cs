/// <summary>
/// Serves as a base for lookups bound to a document context, with subclasses supplying a font name.
/// FindChildByName selects children of the engine's root locator by that name. It returns the first
/// child whose nameKey value equals the requested name, or null when there is no match.
/// </summary>
internal abstract class ResourceLookupBase
{
    protected DocumentContext2 context;
    public abstract string GetFontName();
    public ResourceLookupBase(DocumentContext2 A_0)
    {
        context = A_0;
    }
    private static string nameKey = StringDecoder2.GetString(1580482888);
    protected ResourceLocator FindChildByName(string A_0)
    {
        ResourceLocator root = context.GetEngine().bqfo();
        // Without a root the search returns null before GetFontName is ever called.
        if (root == null)
        {
            return null;
        }
        ResourceLocator result = null;
        string a_ = GetFontName();
        foreach (ResourceLocator current in root.__n24e990438722a91ae2fae098(a_ + StringDecoder2.GetString(1580565707)).__na577f820bc7ec0f434c06e93(a_))
        {
            try
            {
                if (current.__n1ab809cbc083a79717909fbb(nameKey).Equals(A_0))
                {
                    result = current;
                    break;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        return result;
    }
}
