/*
 * Holds a filter name, a numeric permissions value and a handler name, and writes the three into a
 * new dictionary node under fixed keys when serialized. The handler name starts as a fixed path
 * reference, and the full constructor replaces it only when it is given a non-empty handler.
 */
using System;
using DraneZo;
using DraneZo.Forms;

internal sealed class DocMdpSignature : ElementFactory6
{
    private INamedValue filter;

    private INumericValue permissions;

    /// <summary>
    /// This default stays in place when the constructor receives a null or empty handler.
    /// </summary>
    private INamedValue handlerName = new PathReference(StringDecoder2.GetString(1581072409));

    public DocMdpSignature()
    {
    }

    public DocMdpSignature(string filterName, DocMDPAccessPermissions accessPermissions, string handler)
    {
        filter = new PathReference(filterName);
        // The enum's integer value is stored as a double inside the numeric value.
        permissions = new NumericValue4(Convert.ToDouble((int)accessPermissions));
        if (!string.IsNullOrEmpty(handler))
        {
            handlerName = new PathReference(handler);
        }
    }

    public INamedValue GetFilter()
    {
        return filter;
    }

    public void SetFilter(INamedValue value)
    {
        filter = value;
    }

    public INumericValue GetPermissions()
    {
        return permissions;
    }

    public void SetPermissions(INumericValue value)
    {
        permissions = value;
    }

    public INamedValue GetHandlerName()
    {
        return handlerName;
    }

    public void SetHandlerName(INamedValue value)
    {
        handlerName = value;
    }

    /// <summary>
    /// Each field is cast to IStreamObject as it is added, so any value set through the setters
    /// must implement that interface. After the parameterless constructor, filter and permissions
    /// are still null at this point.
    /// </summary>
    public override INamedValueMap Serialize(DocumentContext context, IMutableNodeList objects)
    {
        DictionaryNode dictionary = new DictionaryNode(context);
        dictionary.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)filter);
        dictionary.SetChild(StringDecoder2.GetString(1580727666), (IStreamObject)permissions);
        dictionary.SetChild(StringDecoder2.GetString(1580565914), (IStreamObject)handlerName);
        return dictionary;
    }
}
