/// <summary>
/// Builds one of two kinds of result from a type name and a parameter map by comparing the type's
/// string form with two LayoutKeys constants. Create returns null when either argument is null,
/// when the type matches neither constant, or when a required parameter is absent. Each key that is
/// present is copied into the new object through its setter, with a conversion chosen per key.
/// </summary>
internal abstract class ElementFactory6 {
    /// <summary>
    /// Each concrete kind that Create returns supplies this, mapping a DocumentContext and a node
    /// list to a named-value map.
    /// </summary>
    public abstract INamedValueMap __na9da9eac0c02df734c1add76(DocumentContext p0, IMutableNodeList p1);
    public static ElementFactory6 Create(INamedValue bcType, INamedValueMap encodeParams) {
        if (encodeParams == null || bcType == null)
        {
            return null;
        }
        string type = bcType.ToString();
        if (type == LayoutKeys.FirstKey)
        {
            DocMdpSignature signature = new DocMdpSignature();
            if (encodeParams.ContainsKey("compact"))
            {
                signature.SetFilter(encodeParams["compact"].GetYuv());
            }
            if (encodeParams.ContainsKey("compaction"))
            {
                signature.SetPermissions(encodeParams["compaction"].GetSm());
            }
            if (encodeParams.ContainsKey("ecinputmode"))
            {
                signature.SetHandlerName(encodeParams["ecinputmode"].GetYuv());
            }
            return signature;
        }
        if (type == LayoutKeys.cppy)
        {
            FieldDescriptor5 descriptor = new FieldDescriptor5();
            if (encodeParams.ContainsKey("compact"))
            {
                descriptor.SetName(encodeParams["compact"].GetYuv());
            }
            // For the second kind "symbolcompression" is mandatory, so a map without it yields
            // null even though "compact" may already have been applied.
            if (!encodeParams.ContainsKey("symbolcompression"))
            {
                return null;
            }
            descriptor.SetValue(encodeParams["symbolcompression"].GetYuv());
            string text = descriptor.GetValue().ToString();
            // When the stored value's text equals egre or egrd, "datamode" becomes mandatory as
            // well; for any other value it stays optional.
            if (text == KindNames4.egre || text == KindNames4.egrd)
            {
                if (!encodeParams.ContainsKey("datamode"))
                {
                    return null;
                }
            }
            if (encodeParams.ContainsKey("datamode"))
            {
                descriptor.SetHandler(encodeParams["datamode"].GetSdl());
            }
            if (encodeParams.ContainsKey("ecinputmode"))
            {
                descriptor.SetLabel(encodeParams["ecinputmode"].GetYuv());
            }
            return descriptor;
        }
        return null;
    }
}
