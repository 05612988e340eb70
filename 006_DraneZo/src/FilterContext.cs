/*
 * Wraps another TextWriter and sends every string and char written through this class to it, and
 * takes its Encoding from it. Virtual per-node methods build markup by calling this.Write with
 * decoded delimiter strings and node data. A subclass can change output by overriding those node
 * methods or the encoding hooks. WriteElement sets the order for elements: BeginElement, then
 * ShouldWriteAttribute and WriteAttribute for each attribute in list order, then EndElement.
 * Several hooks are empty by default, so a node kind produces output only where a method body or
 * an override writes it.
 */
using System;
using System.IO;
using System.Text;

internal abstract class FilterContext : TextWriter
{
    /// <summary>
    /// The constructor does not check this for null, so a null writer only fails when Write or
    /// Encoding is first used.
    /// </summary>
    private readonly TextWriter writer;
    protected FilterContext(TextWriter writer) =>
        this.writer = writer;
    
    /// <summary>
    /// The text is encoded by the object returned from context.GetHandle(), not by this class's
    /// EncodeTextContent.
    /// </summary>
    public virtual void WriteTextNode(TextNode5 node, ScopeHandle context) =>
        this.Write(context.GetHandle().EncodeTextContent(node.TextContent, context));
    
    public virtual void WriteEntityReference(EntityReference2 node, ScopeHandle context)
    {}
    
    public virtual void WriteNotation(EntityReferenceNode node, ScopeHandle context)
    {}
    
    public virtual void WriteComment(XmlDocumentType2 node, ScopeHandle context)
    {}
    
    public virtual void WriteCData(ProcessingInstructionNode node, ScopeHandle context)
    {}
    
    public virtual void WriteProcessingNode(CommentNode2 node, ScopeHandle context)
    {
        var flagged = node.IsFlagged();
        // Both comparisons use node.Owner.GetToken(); the node matches when its owner's token
        // equals either Token06 or Token09.
        var matches = Config2.Tokens.Token06 == node.Owner.GetToken() || Config2.Tokens.Token09 == node.Owner.GetToken();
        // The same flagged-and-matching test picks both the opening and the closing delimiter, so
        // the two always come from the same pair.
        if (flagged & matches)
            this.Write(StringDecoder2.GetString(1580706448));
        else
            this.Write(StringDecoder2.GetString(1580636881));
        this.Write(node.Data);
        if (flagged & matches)
            this.Write(StringDecoder2.GetString(1580706472));
        else
            this.Write(StringDecoder2.GetString(1580636906));
    }
    
    public virtual void WriteDoctype(DocumentTypeNode node, ScopeHandle context)
    {
        this.Write(StringDecoder2.GetString(1580264693));
        this.Write(' ');
        this.Write(StringDecoder2.GetString(1580695755));
        // A public id takes precedence. With PublicId "p" and SystemId "s", both ids are written
        // after the first keyword. With PublicId empty and SystemId "s", the else branch writes s
        // after a different keyword. With both empty, only the opening parts and the closing
        // string are written.
        if (!string.IsNullOrEmpty(node.PublicId))
        {
            this.Write(' ');
            this.Write(StringDecoder2.GetString(1580320861));
            this.Write(' ');
            // The same decoded delimiter wraps each id here and each attribute value in
            // WriteAttribute.
            this.Write(StringDecoder2.GetString(1580700880) + node.PublicId + StringDecoder2.GetString(1580700880));
            if (!string.IsNullOrEmpty(node.SystemId))
            {
                this.Write(' ');
                this.Write(StringDecoder2.GetString(1580700880) + node.SystemId + StringDecoder2.GetString(1580700880));
            }
        }
        else if (!string.IsNullOrEmpty(node.SystemId))
        {
            this.Write(' ');
            this.Write(StringDecoder2.GetString(1580320848));
            this.Write(' ');
            this.Write(StringDecoder2.GetString(1580700880) + node.SystemId + StringDecoder2.GetString(1580700880));
        }
        this.Write(StringDecoder2.GetString(1580706472));
    }
    
    public virtual void WriteProcessingInstruction(CDataSectionNode node, ScopeHandle context)
    {
        this.Write(StringDecoder2.GetString(1580446719));
        this.Write(node.Data);
        this.Write(StringDecoder2.GetString(1580446607));
    }
    
    public virtual void WriteElement(Element6 element, ScopeHandle context)
    {
        this.BeginElement(element, context);
        // Attributes are only fetched when HasAttributes() is true, so an element without
        // attributes still gets BeginElement and EndElement.
        if (element.HasAttributes())
        {
            ItemSet5 attributes = element.GetAttributeList();
            // The count is read once before the loop, so the loop covers the number of attributes
            // present at its start.
            for (int count = attributes.Count(), index = 0; index < count; ++index)
            {
                LookupKey2 attribute = attributes.GetItem(index);
                // By default every attribute passes, because ShouldWriteAttribute returns true.
                if (this.ShouldWriteAttribute(element, attribute, context))
                    this.WriteAttribute(element, attribute, context);
            }
        }
        this.EndElement(element, context);
    }
    
    public virtual void OnWritingElement(Element6 element, ScopeHandle context)
    {}
    
    public virtual void BeginElement(Element6 element, ScopeHandle context)
    {}
    
    public virtual bool ShouldWriteAttribute(
        Element6 element,
        LookupKey2 attribute,
        ScopeHandle context) =>
        
    true;
    
    public virtual void WriteAttribute(Element6 element, LookupKey2 attribute, ScopeHandle context)
    {
        this.Write(StringDecoder2.GetString(1580700880));
        // The value comes from the attribute's qualifier and goes through EncodeAttributeValue,
        // which returns it unchanged unless a subclass overrides it.
        this.Write(this.EncodeAttributeValue(attribute.GetQualifier().GetValue(), context));
        this.Write(StringDecoder2.GetString(1580700880));
    }
    
    public virtual string EncodeAttributeValue(
        string value,
        ScopeHandle context) =>
        
    value;
    
    public virtual string EncodeTextContent(string value, ScopeHandle context) => value;
    
    public virtual void EndElement(Element6 element, ScopeHandle context)
    {}
    
    public override void Write(string value) => this.writer.Write(value);
    
    /// <summary>
    /// A char is turned into a string and sent straight to the wrapped writer's Write(string), not
    /// through this class's Write(string).
    /// </summary>
    public override void Write(char value) => this.writer.Write(value.ToString());
    
    public override Encoding Encoding => this.writer.Encoding;
}
