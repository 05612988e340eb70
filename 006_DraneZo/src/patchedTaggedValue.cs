/*
 * Declares an abstract node whose name is its node type and whose CreateInstance returns a clone,
 * plus a plain holder that pairs a label with a marked reference.
 */
using System.Linq;
using System.Text;
using System.Xml;

#region xmlparsing

abstract class DocumentNode : ChildNode5
{
    internal abstract DocumentNode CloneNode();

    internal abstract string GetNodeType();

    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return GetNodeType();
    }

    internal virtual void CheckElementName(LoadContext parsedState, XmlNode node)
    {
        // Any node type other than the two looked-up names reports the element's name as
        // unexpected.
        if (GetNodeType() != StringTable5.Lookup(-844356491) && GetNodeType() != StringTable5.Lookup(-844942654))
        {
            ReportUnexpectedElement(node.Name);
        }
    }

    internal void AppendDescription(StringBuilder sb)
    {
        // Both lines format through looked-up patterns, the first with the name and identifier,
        // the second with the name alone.
        sb.AppendFormat(StringTable5.Lookup(-843619453), Name(), GetIdentifier());
        sb.AppendFormat(StringTable5.Lookup(-843619429), Name());
    }

    public override ChildNode5 CreateInstance()
    {
        return CloneNode();
    }
}
#endregion

sealed class TaggedValue
{
    string label;
    MarkedReference target;
    public string GetLabel()
    {
        return label;
    }
    public void SetLabel(string value)
    {
        this.label = value;
    }
    public MarkedReference GetTarget()
    {
        return target;
    }
    public void SetTarget(MarkedReference value)
    {
        this.target = value;
    }
}
