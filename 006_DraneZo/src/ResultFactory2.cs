/// <summary>
/// Chooses the XPath value wrapper for a kind, passing the value and result type through; each
/// array kind shares the wrapper of its single form.
/// </summary>
internal abstract class ResultFactory2 {
    public static ResultFactory2 Create(object value, ArgumentsInfo kind, System.Xml.XPath.XPathResultType resultType, DomDocument document) {
        switch (kind) {
            case ArgumentsInfo.String:
                return new XPathStringValue(value, resultType);

            case ArgumentsInfo.Number:
                return new XPathNumberValue(value, resultType);

            case ArgumentsInfo.Boolean:
                return new XPathBooleanValue(value, resultType);

            case ArgumentsInfo.NodeSet:
            case ArgumentsInfo.NodeSetArray:
                return new NodeSetValue(value, resultType);

            case ArgumentsInfo.NodeList:
            case ArgumentsInfo.NodeListArray:
                return new XPathNodeList(value, resultType);

            case ArgumentsInfo.Fragment:
            case ArgumentsInfo.FragmentArray:
                // Only fragments receive the owning document.
                return new NodeSetValue2(value, resultType, document);
        }

        // Any kind not listed yields null rather than an exception, so callers must check the
        // result.
        return null;
    }
}
