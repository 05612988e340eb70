/*
 * Catalog for one origin string: its endpoint check accepts only addresses from that origin whose
 * port is one of six listed strings. The constructor stores the same decoded origin string in
 * goux, and both label rewriters receive it too. The filter table mapping four names to transforms
 * is built on the first call of the override and then kept.
 */
using System;

internal sealed class SchemaRegistry : ResourceCatalog3
{
    #region Fields
    public static string Identifier;
    private static System.Collections.Generic.List<string> allowedPorts;
    #endregion

    #region Static Constructor
    static SchemaRegistry()
    {
        // Identifier is public and writable, so the override that returns it reflects any later
        // assignment.
        Identifier = StringDecoder2.GetString(1579517029);
        allowedPorts = new System.Collections.Generic.List<string>();
        allowedPorts.Add(StringDecoder2.GetString(1579542273));
        allowedPorts.Add(StringDecoder2.GetString(1579542308));
        allowedPorts.Add(StringDecoder2.GetString(1579542478));
        allowedPorts.Add(StringDecoder2.GetString(1580671536));
        allowedPorts.Add(StringDecoder2.GetString(1579542483));
        allowedPorts.Add(StringDecoder2.GetString(1579568398));
    }
    #endregion

    #region Constructors
    public SchemaRegistry() : base()
    {
        goux = StringDecoder2.GetString(1579568477);
    }
    #endregion

    #region Methods
    protected override void __n700a670e724e2ecba4553b61()
    {
        // The null check builds the table only once; later calls leave it unchanged.
        if (filters == null)
        {
            filters = new System.Collections.Generic.Dictionary<string, ResourceCatalog3.ResourceTransform>();
            filters.Add(StringDecoder2.GetString(1580674504), new LabeledNode4.LabelRewriter(StringDecoder2.GetString(1579568477)));
            filters.Add(StringDecoder2.GetString(1580460344), new LabeledNode4.LabelRewriter(StringDecoder2.GetString(1579568477)));
            filters.Add(StringDecoder2.GetString(1579542512), new ElementFactory());
            filters.Add(StringDecoder2.GetString(1579542402), new DocumentFactory());
        }
    }
    #endregion

    #region External Methods
    public override string __n37141604da9a1cacf5dd888b() => Identifier;

    public override bool Matches(EndpointAddress address)
    {
        // The origin must equal the stored string exactly, or ArgumentException is thrown, and a
        // null origin also fails. The port is then matched case-sensitively against the list.
        if (!StringDecoder2.GetString(1579568477).Equals(address.Origin()))
        {
            throw new ArgumentException(StringDecoder2.GetString(1579542442));
        }
        return allowedPorts.Contains(address.Port());
    }
    #endregion

    #region Type ElementFactory
    private sealed class ElementFactory : ResourceCatalog3.ResourceTransform
    {
        #region External Methods
        public override Node10 Transform(Node10 node) => new NamedElement(node);
        #endregion
    }
    #endregion

    #region Type DocumentFactory
    private sealed class DocumentFactory : ResourceCatalog3.ResourceTransform
    {
        #region External Methods
        public override Node10 Transform(Node10 node) => new ExternalGraphic(node);
        #endregion
    }
    #endregion
}
