/*
 * Exposes an attribute node's DOM properties to the script engine. It registers getters with the
 * registrar passed to DefineAttributes, plus setters for two of them. Scalar values (strings,
 * booleans, the node type) are turned into script values by elfy. The owner element and schema
 * type info, which are FormInfo objects, go through CollectionWrapperFactory instead and come back
 * as null when absent. The value and node value can both be written; either write converts
 * whatever the script supplied to a string with Convert.ChangeType before assigning it.
 */
using System;

internal sealed class DomAttributeBinding : StylePropertyGroupBase<DomAttribute>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return ResourceStrings.yfi(990599554);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri()
    {
        return ResourceStrings.yfi(990599669);
    }

    protected override void DefineAttributes(PropertyCollectionBase<DomAttribute>.PropertyRegistrar registrar)
    {
        // Entries that pass null as the setter are read-only; only the value and node value
        // entries below carry a setter.
        registrar.elgc(ResourceStrings.yfi(990426436), ValueKind.ReadOnly, new PropertyGetter<DomAttribute, CssValue>(GetName), null);
        // This inline lambda, and the ones for the node name and prefix below, do exactly what
        // GetSpecified, GetNodeName and GetPrefix do.
        registrar.elgc(ResourceStrings.yfi(990599672), ValueKind.ReadOnly, new PropertyGetter<DomAttribute, CssValue>((DomAttribute attribute) =>
        {
            bool specified_ = attribute.Specified;
            CssValue result = elfy(specified_);
            return result;
        }
        ), null);
        // Value is the first read-write entry. Its getter passes the string through elfy, and the
        // inline setter converts and assigns exactly as SetValue does.
        registrar.elgc(ResourceStrings.yfi(990425675), ValueKind.ReadWrite, new PropertyGetter<DomAttribute, CssValue>(GetValue), new PropertySetter<DomAttribute, CssValue>(delegate (DomAttribute attribute, CssValue value)
        {
            // Convert.ChangeType turns a null script value into a null string. It formats numbers
            // with the current culture, so 1.5 becomes "1,5" under a comma-decimal culture. It
            // throws InvalidCastException for a value that is not IConvertible.
            attribute.Value = (string)Convert.ChangeType(value.ajoz(), typeof(string));
            return;
        }
        ));
        registrar.elgc(ResourceStrings.yfi(990599656), ValueKind.ReadOnly, new PropertyGetter<DomAttribute, CssValue>(GetOwnerElement), null);
        registrar.elgc(ResourceStrings.yfi(990599643), ValueKind.ReadOnly, new PropertyGetter<DomAttribute, CssValue>(GetSchemaTypeInfo), null);
        registrar.elgc(ResourceStrings.yfi(990599216), ValueKind.ReadOnly, new PropertyGetter<DomAttribute, CssValue>(GetIsId), null);
        registrar.elgc(ResourceStrings.yfi(990599227), ValueKind.ReadOnly, new PropertyGetter<DomAttribute, CssValue>((DomAttribute attribute) =>
        {
            string nodeName_ = attribute.NodeName;
            CssValue result = elfy(nodeName_);
            return result;
        }
        ), null);
        // Node value is writable as well; SetNodeValue converts the same way as the Value setter,
        // so the two accept the same script values.
        registrar.elgc(ResourceStrings.yfi(990599210), ValueKind.ReadWrite, new PropertyGetter<DomAttribute, CssValue>(GetNodeValue), new PropertySetter<DomAttribute, CssValue>(SetNodeValue));
        registrar.elgc(ResourceStrings.yfi(990599194), ValueKind.ReadOnly, new PropertyGetter<DomAttribute, CssValue>(GetLocalName), null);
        registrar.elgc(ResourceStrings.yfi(990599178), ValueKind.ReadOnly, new PropertyGetter<DomAttribute, CssValue>(GetNamespaceUri), null);
        registrar.elgc(ResourceStrings.yfi(990599269), ValueKind.ReadOnly, new PropertyGetter<DomAttribute, CssValue>((DomAttribute attribute) =>
        {
            string prefix_ = attribute.Prefix;
            CssValue result = elfy(prefix_);
            return result;
        }
        ), null);
        registrar.elgc(ResourceStrings.yfi(990599274), ValueKind.ReadOnly, new PropertyGetter<DomAttribute, CssValue>(GetNodeType), null);
    }

    private CssValue GetName(DomAttribute attribute)
    {
        string name_ = attribute.Name;
        CssValue result = elfy(name_);
        return result;
    }

    private CssValue GetSpecified(DomAttribute attribute)
    {
        bool specified_ = attribute.Specified;
        CssValue result = elfy(specified_);
        return result;
    }

    private CssValue GetValue(DomAttribute attribute)
    {
        string value_ = attribute.Value;
        CssValue result = elfy(value_);
        return result;
    }

    private void SetValue(DomAttribute attribute, CssValue value)
    {
        attribute.Value = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }

    /// <summary>
    /// When OwnerElement is null the script gets null. Otherwise the element is wrapped through
    /// eyxp with the eeiq() context and unwrapped by eyxn(), the same path the schema type info
    /// takes.
    /// </summary>
    private CssValue GetOwnerElement(DomAttribute attribute)
    {
        FormInfo ownerElement = attribute.OwnerElement;
        if (ownerElement == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(ownerElement, eeiq()).eyxn();
    }

    private CssValue GetSchemaTypeInfo(DomAttribute attribute)
    {
        FormInfo schemaTypeInfo = attribute.SchemaTypeInfo;
        if (schemaTypeInfo == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(schemaTypeInfo, eeiq()).eyxn();
    }

    private CssValue GetIsId(DomAttribute attribute)
    {
        bool isId_ = attribute.IsId;
        CssValue result = elfy(isId_);
        return result;
    }

    private CssValue GetNodeName(DomAttribute attribute)
    {
        string nodeName_ = attribute.NodeName;
        CssValue result = elfy(nodeName_);
        return result;
    }

    private CssValue GetNodeValue(DomAttribute attribute)
    {
        string nodeValue_ = attribute.NodeValue;
        CssValue result = elfy(nodeValue_);
        return result;
    }

    private void SetNodeValue(DomAttribute attribute, CssValue value)
    {
        attribute.NodeValue = (string)Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private CssValue GetLocalName(DomAttribute attribute)
    {
        string localName_ = attribute.LocalName;
        CssValue result = elfy(localName_);
        return result;
    }

    private CssValue GetNamespaceUri(DomAttribute attribute)
    {
        string namespaceURI_ = attribute.NamespaceURI;
        CssValue result = elfy(namespaceURI_);
        return result;
    }

    private CssValue GetPrefix(DomAttribute attribute)
    {
        string prefix_ = attribute.Prefix;
        CssValue result = elfy(prefix_);
        return result;
    }

    /// <summary>
    /// NodeType is held as object before elfy, so elfy always receives it boxed, whatever the
    /// property's own type is.
    /// </summary>
    private CssValue GetNodeType(DomAttribute attribute)
    {
        object nodeType_ = attribute.NodeType;
        CssValue result = elfy(nodeType_);
        return result;
    }
}
