/*
 * Font catalog provider identified by a fixed origin and name. Both are decoded once in the static
 * constructor, together with a two-entry list of accepted ports. Each instance stamps the shared
 * origin into the base class. Matches rejects an address from another origin with an
 * ArgumentException, and otherwise accepts it only when its port is one of the two listed.
 */
using System;
using System.Collections.Generic;

internal sealed class StandardFontProvider : ResourceCatalog3
{
    #region Fields
    public static string ProviderOrigin;
    public static string ProviderName;
    public static string FirstPort;
    public static string SecondPort;
    private static List<string> supportedPorts;
    #endregion

    #region Constructors
    static StandardFontProvider()
    {
        ProviderOrigin = StringDecoder2.GetString(1579542081);
        ProviderName = StringDecoder2.GetString(1579517055);
        FirstPort = StringDecoder2.GetString(1579542128);
        SecondPort = StringDecoder2.GetString(1579542016);
        supportedPorts = new List<string>();

        // The list order is FirstPort then SecondPort; Matches only tests membership.
        supportedPorts.Add(FirstPort);
        supportedPorts.Add(SecondPort);
    }

    public StandardFontProvider()
    {
        base.origin = ProviderOrigin;
    }
    #endregion

    #region Methods
    protected override void InitializeFilters()
    {
        // Creates an empty filter dictionary only when none exists, so repeated calls keep any
        // registered entries.
        if (base.filters == null)
        {
            base.filters = new Dictionary<string, ResourceCatalog3.ResourceTransform>();
        }
    }

    public override string GetName()
    {
        return ProviderName;
    }

    public override bool Matches(EndpointAddress fontStyle)
    {
        if (!ProviderOrigin.Equals(fontStyle.Origin()))
        {
            throw new ArgumentException(StringDecoder2.GetString(1579542442));
        }
        return supportedPorts.Contains(fontStyle.Port());
    }
    #endregion
}
