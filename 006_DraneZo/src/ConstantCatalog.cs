internal sealed partial class ConstantCatalog : GroupNode3, IRenderable3, IRenderable, INamed3
{
    /// <summary>
    /// A sealed set of named keywords, each built once as a static field and sealed in its
    /// constructor so its children cannot change afterwards.
    /// </summary>
    public sealed class NamedKeyword : EnumBase
    {
        /// <summary>
        /// When withDefault is true, the shared DefaultValue.Instance is added as the keyword's
        /// only child before sealing. When it is false, the keyword is sealed with no children.
        /// </summary>
        private NamedKeyword(string name, bool withDefault = true) : base(name, new ErrorDetail[0]) { bool addDefault = withDefault; if (addDefault) { AddChildren(new ErrorDetail[] { DefaultValue.Instance }); } Seal(); }
        public static readonly NamedKeyword Option01 = new NamedKeyword(StringDecoder2.GetString(1581226543), true);
        public static readonly NamedKeyword Option02 = new NamedKeyword(StringDecoder2.GetString(1581226556), true);
        public static readonly NamedKeyword Option03 = new NamedKeyword(StringDecoder2.GetString(1581226699), true);
        public static readonly NamedKeyword Option04 = new NamedKeyword(StringDecoder2.GetString(1581226708), true);
        public static readonly NamedKeyword Option05 = new NamedKeyword(StringDecoder2.GetString(1581226720), true);
        public static readonly NamedKeyword Option06 = new NamedKeyword(StringDecoder2.GetString(1581226738), true);
        public static readonly NamedKeyword Option07 = new NamedKeyword(StringDecoder2.GetString(1581226652), true);
        public static readonly NamedKeyword Option08 = new NamedKeyword(StringDecoder2.GetString(1581226657), true);
        public static readonly NamedKeyword Option09 = new NamedKeyword(StringDecoder2.GetString(1581245768), true);
        public static readonly NamedKeyword Option10 = new NamedKeyword(StringDecoder2.GetString(1581245778), true);
        public static readonly NamedKeyword Option11 = new NamedKeyword(StringDecoder2.GetString(1581245818), true);
        public static readonly NamedKeyword Option12 = new NamedKeyword(StringDecoder2.GetString(1581245707), true);
        public static readonly NamedKeyword Option13 = new NamedKeyword(StringDecoder2.GetString(1581245719), true);
        /// <summary>
        /// Option14 is the only keyword built with withDefault false, so it is the only one without
        /// the DefaultValue child.
        /// </summary>
        public static readonly NamedKeyword Option14 = new NamedKeyword(StringDecoder2.GetString(1581226900), false);
    }
    /// <summary>
    /// A marker node shared by every keyword that takes a default, rather than a separate node for
    /// each keyword.
    /// </summary>
    public sealed class DefaultValue : NodeGroup3, IDefaultMarker, ErrorDetail, INamed3
    {
        /// <summary>
        /// Because this field lives in its own class, it is initialized on first access, so it is
        /// ready when the NamedKeyword constructors read it.
        /// </summary>
        public static readonly DefaultValue Instance = new DefaultValue();
    }
}
