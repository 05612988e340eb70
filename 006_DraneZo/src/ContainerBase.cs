/*
 * Three independent pieces of tree and metadata handling live here. ContainerBase is a tree node
 * whose child list can be spliced, replaced by ranges and re-indexed, and it prints itself as
 * nested parenthesised text. CertificateFields reads positional fields from an ASN.1 sequence into
 * read-only properties and an X509 extension collection. XmpRuleList is an XMP struct field that
 * keeps uniquely named child fields, builds XML from them and parses several XML layouts back into
 * them. KeepTogetherBlock records a frame and a keep-together property and tracks whether a break
 * attribute was accepted.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using DraneZo;

/// <summary>
/// Abstract class which implements INode interface.
/// If collection is not null contains INode objects.
/// </summary>
internal abstract class ContainerBase : INode
{
    /// <summary>
    /// Stays null until a child is first added. AddChild can also adopt another container's list
    /// object, so two containers may then hold the same list.
    /// </summary>
    protected IList<INode> children;
    public override abstract System.String ToString();
    public abstract INode GetNext();
    public abstract int GetKind();
    public abstract int GetWidth();
    public abstract void SetWidth(int nat);
    public abstract int GetHeight();
    public abstract void SetHeight(int nat);
    public abstract string GetName();

    /// <summary>
    /// This is the real child count, and RefreshIndices and Attach use it as their loop bound. The
    /// base GetChildCount below returns 0 whatever the list holds.
    /// </summary>
    public virtual int GetDepth()
    {
        if (children == null) return 0;
        return children.Count;
    }

    /// <summary>
    /// A node that returns true here is treated by AddChild, InsertChild, ReplaceRange and GetText
    /// as a bag of children to splice in, not as one child.
    /// </summary>
    public virtual bool IsLeaf()
    {
        return false;
    }

    public virtual int GetLevel()
    {
        return 0;
    }

    public virtual int GetChildCount()
    {
        return 0;
    }

    /// <summary>
    /// Returns null for an index at or past the end, or when there is no list yet.
    /// </summary>
    public virtual INode GetChild(int index)
    {
        if (children == null || index >= children.Count) return null;
        return children[index];
    }

    public IList<INode> GetChildren()
    {
        return children;
    }

    /// <summary>
    /// The argument is cast to ContainerBase, so any other INode implementation throws
    /// InvalidCastException. A node whose IsLeaf is true has its children merged in. Any other node
    /// is appended as a single child.
    /// </summary>
    public virtual void AddChild(INode obj)
    {
        if (obj == null) return;
        ContainerBase cln = (ContainerBase)obj;
        if (cln.IsLeaf())
        {
            // Refuses to merge a container whose list is the very list this container already
            // holds.
            if ((children != null) && (children == cln.children))
                throw new InvalidOperationException("Operation is invalid");
            if (cln.children != null)
            {
                if (children != null)
                {
                    // The count is read once before the loop, so only the children present at the
                    // start are copied.
                    int count = cln.children.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        INode o = cln.GetChildren()[i];
                        children.Add(o);
                        o.SetParent(this);
                        // Each merged child gets its new position. With 3 existing children, the
                        // first merged child gets index 3.
                        o.SetIndex(children.Count - 1);
                    }
                }
                else
                {
                    // With no list of its own, the container takes over the other's list object.
                    // Detach then points every element's parent and index at this container,
                    // starting from 0.
                    children = cln.children;
                    Detach();
                }
            }
        }
        else
        {
            // The list is created lazily through CreateChildList, so subclasses can supply their
            // own list type.
            if (children == null)
                children = CreateChildList();
            children.Add(obj);
            cln.SetParent(this);
            cln.SetIndex(children.Count - 1);
        }
    }

    public void AddChildren(IList<INode> arrayList)
    {
        for (int i = 0; i < arrayList.Count; i++)
            AddChild(arrayList[i]);
    }

    /// <summary>
    /// This writes into an existing slot with the indexer, so index must already be below the list
    /// count. Nodes whose IsLeaf is true are rejected outright.
    /// </summary>
    public virtual void InsertChild(int index, INode obj)
    {
        if (obj == null) return;
        if (obj.IsLeaf()) throw new ArgumentException("A collection can not be moved in a collection");
        if (children == null)
            children = CreateChildList();
        children[index] = obj;
        obj.SetParent(this);
        obj.SetIndex(index);
    }

    /// <summary>
    /// After removal, later children are renumbered: removing index 1 of 4 moves the former 2 and 3
    /// to 1 and 2. The removed node's own parent and index are not touched here.
    /// </summary>
    public virtual INode RemoveChild(int index)
    {
        if (children == null) return null;
        var obj = (ContainerBase)children[index];
        children.RemoveAt(index);
        RefreshIndices(index);
        return obj;
    }

    /// <summary>
    /// startIndex and endIndex are inclusive. A value whose IsLeaf is true supplies all of its
    /// children; any other value is a single replacement. The range is then overwritten, shrunk or
    /// grown to fit.
    /// </summary>
    public virtual void ReplaceRange(int startIndex, int endIndex, Object value)
    {
        if (children == null)
            throw new ArgumentException("The collection is empty");
        ContainerBase cln = (ContainerBase)value;
        IList<INode> updateArrayList;
        if (cln.IsLeaf())
            updateArrayList = cln.GetChildren();
        else
        {
            updateArrayList = new List<INode>(1);
            updateArrayList.Add(cln);
        }
        int count1 = updateArrayList.Count;
        int count2 = updateArrayList.Count;
        // dif is the slot count minus the replacement count. Range 2..4 (3 slots) with 1
        // replacement gives dif 2.
        int dif = endIndex - startIndex + 1 - count2;
        int i;
        // Equal sizes mean a plain overwrite, so each new element's parent and index are set
        // directly and nothing shifts.
        if (dif == 0)
        {
            int j = 0;
            for (i = startIndex; i <= endIndex; ++i)
            {
                var obj = (ContainerBase)updateArrayList[j];
                children[i] = obj;
                obj.SetParent(this);
                obj.SetIndex(i);
                ++j;
            }

            return;
        }

        // With surplus slots, the first count2 slots are overwritten and the rest are removed. In
        // the example, slot 2 is overwritten, then RemoveAt(3) runs twice.
        if (dif > 0)
        {
            for (i = 0; i < count2; ++i)
                children[startIndex + i] = updateArrayList[i];
            int itr = startIndex + count2;
            // Removal always happens at itr because each RemoveAt shifts the following elements
            // down into that position.
            for (int j = itr; j <= endIndex; ++j)
                children.RemoveAt(itr);
            RefreshIndices(startIndex);
            return;
        }

        // With more replacements than slots, all slots are overwritten and the remainder is
        // inserted after them. For 3 slots at 2..4 and 5 replacements, slots 2–4 are overwritten
        // and items are inserted at 5 and 6.
        i = 0;
        for (; i < endIndex - startIndex + 1; ++i)
            children[startIndex + i] = updateArrayList[i];
        for (; i < count1; ++i)
            children.Insert(startIndex + i, updateArrayList[i]);
        RefreshIndices(startIndex);
    }

    protected internal virtual System.Collections.Generic.IList<INode> CreateChildList()
    {
        return new System.Collections.Generic.List<INode>();
    }

    public virtual void Detach()
    {
        RefreshIndices(0);
    }

    /// <summary>
    /// Re-stamps index and parent on every child from index to the end. Call it after any shift in
    /// positions.
    /// </summary>
    public virtual void RefreshIndices(int index)
    {
        int len = GetDepth();
        for (int i = index; i < len; ++i)
        {
            INode el = GetChild(i);
            el.SetIndex(i);
            el.SetParent(this);
        }
    }

    /// <summary>
    /// A root call passes a null owner and index -1, so a root must report exactly those from
    /// GetParent and GetIndex.
    /// </summary>
    public virtual void Attach()
    {
        Attach(null, -1);
    }

    /// <summary>
    /// Checks that this node's stored parent and index match what the caller passes, then recurses
    /// with itself and each child's position. A mismatch anywhere in the subtree throws.
    /// </summary>
    public virtual void Attach(INode owner, int ownIdent)
    {
        if (owner != GetParent())
            throw new ArgumentException("The owner is not correct it's " + owner + " but expected " +
                                        GetParent());
        if (ownIdent != GetIndex())
            throw new NotSupportedException("The index of the object is not correct it's " + ownIdent +
                                            " but expected " + GetIndex());
        int length = GetDepth();
        for (int i = 0; i < length; ++i)
        {
            // Every child must be a WrappedNode here, or the cast throws.
            var el = (WrappedNode)GetChild(i);
            el.Attach(this, i);
        }
    }

    public virtual int GetIndex()
    {
        return 0;
    }

    public virtual void SetIndex(int ind)
    {
    }

    public virtual INode GetParent()
    {
        return null;
    }

    public virtual void SetParent(INode owner)
    {
    }

    /// <summary>
    /// With no children, ToString is returned. A non-leaf with children renders as "(name a b)". A
    /// leaf renders its children joined by spaces with no parentheses, so a leaf holding x and y
    /// under node n gives "(n x y)".
    /// </summary>
    public virtual string GetText()
    {
        if (children == null || children.Count == 0) return ToString();
        StringBuilder sb = new StringBuilder();
        if (!IsLeaf())
        {
            sb.Append('(');
            sb.Append(ToString());
            sb.Append(' ');
        }

        for (int i = 0; children != null && i < children.Count; i++)
        {
            var el = (ContainerBase)children[i];
            if (i > 0) sb.Append(' ');
            sb.Append(el.GetText());
        }

        if (!IsLeaf())
            sb.Append(')');
        return sb.ToString();
    }
}

/// <summary>
/// Represent a `SignerInfo` structure.
/// 
/// Ref. RFC 2630, 6.1 Signer Information
/// See: https://tools.ietf.org/html/rfc2630#section-6.1
/// ```
/// SignerInfo ::= SEQUENCE {
/// version CMSVersion,
/// sid SignerIdentifier,
/// digestAlgorithm DigestAlgorithmIdentifier,
/// signedAttrs [0] IMPLICIT SignedAttributes OPTIONAL,
/// signatureAlgorithm SignatureAlgorithmIdentifier,
/// signature SignatureValue,
/// unsignedAttrs [1] IMPLICIT UnsignedAttributes OPTIONAL }
/// 
/// SignerIdentifier ::= CHOICE {
/// issuerAndSerialNumber IssuerAndSerialNumber,
/// subjectKeyIdentifier [0] SubjectKeyIdentifier }
/// ```
/// </summary>
internal sealed class CertificateFields
{
    /// <summary>
    /// Set only when the first element's tag number is 0.
    /// </summary>
    private readonly bool critical;
    /// <summary>
    /// Used as objectId when the sequence does not begin with a tag-0 element.
    /// </summary>
    private static readonly AsnElement DefaultObjectId = new AsnElement(Asn1Tag.Integer, new byte[] {0x00});
    private readonly AsnElement objectId;
    private readonly ReaderSource algorithm;
    private readonly AsnElement encodedValue;
    private readonly X509ExtensionCollection extensions;
    /// <summary>
    /// Elements are read by position. An optional tag-0 element comes first, then the algorithm,
    /// then one skipped element, then the value, then an optional extensions container.
    /// </summary>
    public CertificateFields(AsnElement seq)
    {
        var pos = 0;
        // When the first element is tag 0, it becomes objectId and all later positions shift by
        // one.
        if (seq[0].ReadLongTagNumber() == 0)
        {
            critical = true;
            objectId = (AsnElement) seq[0];
            pos++;
        }
        else
            objectId = DefaultObjectId;
        algorithm = new ReaderSource((AsnElement) seq[pos++]);
        // skip digestEncryptionAlgorithm
        pos++;
        // read signature
        encodedValue = (AsnElement) seq[pos++];
        // extensions stays null when the trailing element is absent or has no children.
        if (seq.GetChildCount() > pos && seq[pos].GetChildCount() > 0)
        {
            extensions = new X509ExtensionCollection();
            for (int i = 0; i < seq[pos].GetChildCount(); i++)
            {
                // Only Sequence children that have content become extensions, each marked
                // non-critical. Other elements are ignored.
                if (seq[pos][i].GetTagType() == Asn1Tag.Sequence && seq[pos][i].GetChildCount() > 0)
                    extensions.Add(new X509Extension(new AsnEncodedData(seq[pos][i].GetEncodedBytes()), false));
            }
        }
    }

    public  bool IsCritical()
    {
        return critical;
    }

    public AsnElement GetObjectId()
    {
        return objectId;
    }

    public  ReaderSource GetAlgorithm()
    {
        return algorithm;
    }

    public AsnElement GetValue()
    {
        return encodedValue;
    }

    public X509ExtensionCollection GetExtensions()
    {
        return extensions;
    }
}

/// <summary>
/// An XMP field of Struct type whose children are fields. CanAdd allows at most one child per
/// qualified name.
/// </summary>
internal sealed class XmpRuleList : ItemCollection10, cwk, IXmpMetadataField, IXmlNodeStore, IItemList4
{
    /// <summary>
    /// Initializes a new instance of the <see cref="XmpRuleList"/> class.
    /// </summary>
    /// <param name="field">Field of "Struct" type.</param>
    /// <param name="schema">Namespace resolver of the field.</param>
    public XmpRuleList(XmpField field, INamespaceResolver2 schema) : base(field, schema, false)
    {
        // The field's value may be a structure or a set of named values; any other value leaves
        // the list empty.
        if(field.FieldType != XmpFieldType.Struct)
            throw new ArgumentException("Field must be of \"Struct\" type");
        if (field.Value.IsStructure)
        {
            foreach (XmpField f in field.Value.ToStructure())
                    Add(XmpNode.CreateFieldFromField(f, schema));
        }
        else
            if (field.Value.IsNamedValues)
            {
                foreach (var namedValue in field.Value.ToNamedValues())
                {
                    // Each key is split on ':' into prefix and local name, and the namespace is
                    // resolved from the prefix.
                    string[] names = namedValue.Key.ToString().Split(':');
                    XmpField namedField = new XmpField(names[0], names[1], NamespaceContext().Resolve(names[0]), namedValue.Value);
                    Add(XmpNode.CreateFieldFromField(namedField, NamespaceContext()));
                }
            }
    }

    /// <summary>
    /// Produces an element named after the field. AppendToElement supplies the inner value element,
    /// which receives a "struct" element holding one node per child field.
    /// </summary>
    public override System.Xml.XmlNode ReadNode()
    {
        if (Field() == XmpField.Empty)
            throw new InvalidOperationException("Field property couldn't be \"Empty\"");
        System.Xml.XmlElement xmlNode =
            XmpNode.GetDocument().CreateElement(Field().Prefix, Field().LocalName,
                Field().NamespaceUri);
        // Field() is called repeatedly here, and each call rebuilds the struct value from the
        // current children.
        System.Xml.XmlElement xmlValue = AppendToElement(xmlNode);
        // create struct 
        System.Xml.XmlElement xmlStruct = XmpNode.GetDocument().CreateElement(NamespaceContext().GetPrefix(), "struct",
                NamespaceContext().GetNamespaceUri());

        foreach (IXmpMetadataField field in this)
            xmlStruct.AppendChild(field.ReadNode());
        // append struct 
        xmlValue.AppendChild(xmlStruct);
        return xmlNode;
    }

    /// <summary>
    /// The first matching layout is parsed: a title child, then a parseType="Resource" element,
    /// then an attribute-only element, then nested child elements. Afterwards the field takes the
    /// node's name.
    /// </summary>
    public override void WriteNode(XmlNode node)
    {
        if (!IsValidNode(node))
            throw new ArgumentException("Node has incorrect format");
        XmlNode xmlStruct = ParseChildren(node);

        // check xmp structure
        System.Xml.XmlNode structValues = XmpNode.FindChildNode(xmlStruct, NamespaceContext().GetTitle());
        // In the title-child layout, its attributes become text fields and its element children
        // become fields.
        if (structValues != null)
        {
            foreach (XmlAttribute xmlAttr in structValues.Attributes)
            {
                // Namespace declarations are not data fields, so they are skipped.
                if (xmlAttr.Prefix == "xmlns") // Ignore declarations of namespaces that used in document only
                    continue;
                IXmpMetadataField field = new XmpTextField(new XmpField(xmlAttr.Prefix, xmlAttr.LocalName, xmlAttr.NamespaceURI, (XmpValue)xmlAttr.Value), NamespaceContext());
                Add(field);
            }

            foreach (XmlNode xmlField in structValues.ChildNodes)
            {
                IXmpMetadataField field = XmpNode.CreateFieldFromNode(xmlField, NamespaceContext());
                if(field != null)
                    Add(field);
            }
        }
        else
            if (xmlStruct.Attributes[NamespaceContext().GetParseType()] != null
                && xmlStruct.Attributes[NamespaceContext().GetParseType()].Value == "Resource")
            {
                // In a Resource element, each element child becomes a field. Text and other node
                // types are skipped.
                foreach (XmlNode xmlField in xmlStruct.ChildNodes)
                {
                    if (xmlField.NodeType != XmlNodeType.Element)
                        continue;
                    IXmpMetadataField field = XmpNode.CreateFieldFromNode(xmlField, NamespaceContext());
                    if (field != null)
                        Add(field);
                }
            }
            else
                if (xmlStruct.NodeType == XmlNodeType.Element && !xmlStruct.HasChildNodes 
                           && xmlStruct.Attributes.Count > 0 && xmlStruct.Attributes[NamespaceContext().GetEncoding()] == null)
                {
                    // An empty element carrying attributes (and no encoding attribute) stores each
                    // attribute as a text field.
                    foreach (XmlAttribute xmlAttr in xmlStruct.Attributes)
                    {
                        if (xmlAttr.Prefix == "xmlns") // Ignore declarations of namespaces that used in document only
                            continue;
                        IXmpMetadataField field = new XmpTextField(new XmpField(xmlAttr.Prefix, xmlAttr.LocalName, xmlAttr.NamespaceURI, (XmpValue)xmlAttr.Value), NamespaceContext());
                        Add(field);
                    }
                }
                else
                {
                    // The fallback: each element child that itself has content must parse as a
                    // nested struct. Anything else is skipped.
                    foreach (XmlNode xmlChildNode in xmlStruct.ChildNodes)
                    {
                        if (xmlChildNode.NodeType != XmlNodeType.Element)
                            continue;
                        XmpRuleList itemField = null;
                        if (xmlChildNode.HasChildNodes)
                        {
                            var temp = XmpNode.CreateFieldFromNode(xmlChildNode, NamespaceContext()) as XmpRuleList;
                            if (temp == null)
                                continue;
                            itemField = temp;
                            // The nested struct is renamed to the XML element it came from.
                            itemField.Field().Prefix = xmlChildNode.Prefix;
                            itemField.Field().LocalName = xmlChildNode.LocalName;
                            itemField.Field().NamespaceUri = xmlChildNode.NamespaceURI;
                            Add(itemField);
                        }

                        if (itemField != null)
                        {
                            // Grandchildren with a text first child become text fields, keeping
                            // any language attribute as a qualifier. Other grandchildren are
                            // parsed from their first child.
                            foreach (XmlNode xmlField in xmlChildNode.ChildNodes)
                            {
                                if ((xmlField.NodeType != XmlNodeType.Element) || (xmlField.FirstChild == null))
                                    continue;
                                if (xmlField.FirstChild.NodeType == XmlNodeType.Text)
                                {
                                    XmpTextField field = new XmpTextField(new XmpField(xmlField.Prefix, xmlField.LocalName, xmlField.NamespaceURI, (XmpValue)xmlField.InnerText), NamespaceContext());
                                    var langAttr = xmlField.Attributes[XmpField.Lang.Name];
                                    if (langAttr != null)
                                        field.AddChildField(new XmpField(XmpField.Lang,
                                            new XmpValue(langAttr.Value)));
                                    itemField.Add(field);
                                }
                                else
                                    itemField.Add(XmpNode.CreateFieldFromNode(xmlField.FirstChild, NamespaceContext()));
                            }
                        }
                    }
                }

        // The node's name is applied last, after all children have been added.
        Field().Prefix = node.Prefix;
        Field().LocalName = node.LocalName;
        Field().NamespaceUri = node.NamespaceURI;
    }

    /// <summary>
    /// Checks if the XmlNode is a part of the XmpMetadata
    /// </summary>
    /// <param name="node"></param>
    /// <returns>True - node is part of the XmpMetadata</returns>
    public override bool IsValidNode(XmlNode node)
    {
        // The checks mirror the layouts WriteNode accepts, with a struct wrapper checked first and
        // resolved by recursing into its inner "struct" element.
        if (node == null)
            return false;
        if (IsStructNode(node))
        {
            if (IsValidNode(XmpNode.FindChildNode(node.FirstChild, NamespaceContext().GetPrefix() + ":struct")))
                return true;
            else
                return false;
        }
        else if (node.NodeType == XmlNodeType.Element 
            && node.HasChildNodes 
            && node.ChildNodes.Count == 1
            && XmpNode.FindChildNode(node, NamespaceContext().GetTitle()) != null)
            return true;
        else if (node.NodeType == XmlNodeType.Element 
            && node.Attributes[NamespaceContext().GetParseType()] != null
            && node.Attributes[NamespaceContext().GetParseType()].Value == "Resource")
            return true;
        else if (node.NodeType == XmlNodeType.Element && !node.HasChildNodes
            && node.Attributes.Count > 0 && node.Attributes[NamespaceContext().GetEncoding()] == null)
            return true;
        else if (node.NodeType == XmlNodeType.Element && node.HasChildNodes 
            && node.FirstChild.NodeType == XmlNodeType.Element && node.FirstChild.HasChildNodes)
            return true;
        return false;
    }

    /// <summary>
    /// Field's type
    /// </summary>
    public override XmpFieldType FieldType()
    {
        return XmpFieldType.Struct;
    }

    protected override bool CanAdd(IXmpMetadataField field)
    {
        // Fails when a child with the same qualified name already exists, so duplicate names are
        // refused.
        if (base.CanAdd(field))
            return (this[field.Field().Name] == null);
        return false;
    }

    /// <summary>
    /// A linear search that returns the first child whose qualified name matches, or null.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("FieldByName")]
    public IXmpMetadataField this[string qname]
    {
        get
        {
            foreach (IXmpMetadataField field in this)
            {
                if (field.Field().Name == qname)
                    return field;
            }

            return null;
        }
    }

    public void RemoveField(string qname)
    {
        IXmpMetadataField field = this[qname];
        if (field != null)
            base.Remove(field);
    }

    public XmpField[] GetStructure()
    {
        return Field().Value.ToStructure();
    }

    /// <summary>
    /// Rebuilds the stored value from the children on every call, under the sync lock, so it always
    /// reflects the current contents.
    /// </summary>
    public override XmpField Field()
    {
        lock (GetSyncRoot())
        {
            // The array is sized from Count(), so it holds exactly one name/value pair per child.
            KeyValuePair<string, XmpValue>[] structValues = new KeyValuePair<string, XmpValue>[Count()];
            int index = 0;
            foreach(IXmpMetadataField field in this)
            {
                XmpField currentField = field.Field();
                structValues[index++] = new KeyValuePair<string, XmpValue>(currentField.Name, currentField.Value);
            }
            SetField(new XmpField(base.Field(), new XmpValue(structValues)));
            return base.Field();
        }
    }
}

/// <summary>
/// A layout node that keeps its frame and keep-together property, and records whether a break
/// attribute was accepted.
/// </summary>
internal abstract class KeepTogetherBlock : TreeNodeBase, IFrameSource
{
    private StringPair3 frame;
    private Node6 keepTogether;
    private bool breakSet;

    /// <summary>
    /// The base identity is read first, then the frame and a clone of the keep-together property
    /// from the same context.
    /// </summary>
    public override void ReadIdentity(ParseContext a)
    {
        base.ReadIdentity(a);
        frame = StringPair3.Create(a);
        keepTogether = a.GetProperty(PropertyId.PR_KEEP_TOGETHER).Clone();
    }

    /// <summary>
    /// Only the "break" attribute is handled; every other name falls through with no effect.
    /// </summary>
    internal override void ApplyAttribute(IViewportInfo viewport, string nme, string abk)
    {
        if ("break".Equals(nme))
        {
            if (abk.Equals("page"))
            {
                // A "page" value becomes a break-before page only once breakSet is already true;
                // otherwise it is ignored.
                if (breakSet)
                {
                    SetAttribute(viewport, "break-before", "page");
                    return;
                }
            }
            else if (!MatchesPrimaryKind(nme, abk))
            {
                // Values that do not match the primary kind are passed to HandleAttribute without
                // setting breakSet.
                HandleAttribute(viewport, nme, abk);
                return;
            }
            else
                breakSet = true;
        }
    }

    /// <summary>
    /// Reports a missing property with "auto" only when no break value was accepted.
    /// </summary>
    internal override void ReportMissingKeepTogether()
    {
        if (!breakSet)
        {
            String nme = "auto";
            GetEventProducer().MissingPropertyValue(this, GetElementName(), nme, true, GetLocator());
        }
    }

    public StringPair3 GetFrame()
    {
        return frame;
    }

    public Node6 GetKeepTogetherValue()
    {
        return keepTogether;
    }
}
