/*
 * Loads a named configuration section from XML. It first runs a processor chain built from four
 * keys, then hands the node to the base loader. It reports one key provider as its dependency.
 */
using System.Xml;

internal sealed class DocumentSectionLoader : BaseElement2 {
    internal override void ReadFromXml(LoadContext context, System.Xml.XmlNode node) {
        // The chain's processors get the node before base.LoadXml reads it.
        ProcessorChain chain = new ProcessorChain(new string[]{CloneableKeyed.LookupKey(), ScriptSettings.GetDefaultName(), TagNames.GetTagName(), AttributeNames3.GetAttributeName()}, this);
        chain.Apply(context, node, this);
        base.LoadXml(context, node);
    }
    internal override ConfigNode2 CreateInstance() {
        return new DocumentSectionLoader();
    }
    internal static string DefaultName() {
        return StringTable5.Lookup(-845012103);
    }
    internal override string GetElementName() {
        return DefaultName();
    }
    internal override string[] GetDependencies() {
        return new string[]{KeyProvider2.GetKey()};
    }
}
