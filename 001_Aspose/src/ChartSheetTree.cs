/*
 * A parentless root node of kind 5 that is filled from text or a stream and written back out as
 * XML. Each Save overload picks a reader by the type of saveTarget: an HtmlTextReader when it is a
 * ShapeStateFactory, an XmlTokenReader otherwise. It then sets any flags, attaches this node with
 * SetRoot and calls BuildTree, in that order. SaveXml and WriteXmlNode go the other way, streaming
 * every child node through an XmlStreamWriter, while the Create helpers make detached nodes with a
 * null parent.
 */
using System.IO;
using System.Diagnostics;

internal sealed class ChartSheetTree : Node
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private NodeFilter saveTarget;

    /// <summary>
    /// c becomes saveTarget, which both chooses the reader type and is handed to BuildTree.
    /// </summary>
    public ChartSheetTree(NodeFilter c) : base(null, (NodeKind2)5)
    {
        this.saveTarget = c;
    }

    /// <summary>
    /// Leaves saveTarget null; a null target is not a ShapeStateFactory, so every Save overload
    /// uses XmlTokenReader until SetSaveTarget is called.
    /// </summary>
    public ChartSheetTree() : base(null, (NodeKind2)5)
    {

    }

    /// <summary>
    /// The text overloads pass true as the reader's second argument, except the three-argument
    /// overload, which passes isHtml instead.
    /// </summary>
    public void Save(string text)
    {
        XmlTokenReader comment = null;
        if (this.saveTarget is ShapeStateFactory)
            comment = new HtmlTextReader(text, true);
        else
            comment = new XmlTokenReader(text, true);

        comment.SetRoot(this);
        comment.BuildTree(this.saveTarget, true);
    }

    public void Save(string text, bool isNoteComment)
    {
        XmlTokenReader comment = null;
        if (this.saveTarget is ShapeStateFactory)
            comment = new HtmlTextReader(text, true);
        else
            comment = new XmlTokenReader(text, true);

        comment.SetEscapeDecoding(isNoteComment);
        comment.SetRoot(this);
        comment.BuildTree(this.saveTarget, true);
    }

    /// <summary>
    /// hasLegacyDrawingRecord goes into the reader's inTextMode field and bHideComments into escape
    /// decoding, both before the tree is built.
    /// </summary>
    public void Save(Stream g, bool bHideComments, bool hasLegacyDrawingRecord)
    {
        XmlTokenReader comment = null;
        if (this.saveTarget is ShapeStateFactory)
            comment = new HtmlTextReader(g);
        else
            comment = new XmlTokenReader(g);

        comment.inTextMode = hasLegacyDrawingRecord;

        comment.SetEscapeDecoding(bHideComments);
        comment.SetRoot(this);

        comment.BuildTree(this.saveTarget, true);
    }

    public void Save(Stream g)
    {
        XmlTokenReader comment = null;
        if (this.saveTarget is ShapeStateFactory)
            comment = new HtmlTextReader(g);
        else
            comment = new XmlTokenReader(g);

        comment.SetRoot(this);
        comment.BuildTree(this.saveTarget, true);
    }

    public void Save(string text, bool isNoteComment, bool isHtml)
    {
        XmlTokenReader comment = null;
        if (this.saveTarget is ShapeStateFactory)
            comment = new HtmlTextReader(text, isHtml);
        else
            comment = new XmlTokenReader(text, isHtml);

        comment.SetEscapeDecoding(isNoteComment);
        comment.SetRoot(this);

        comment.BuildTree(this.saveTarget, true);
    }

    /// <summary>
    /// Both getters cast bcpd and throw InvalidCastException if it holds another node type.
    /// </summary>
    public NamedValueNode GetNode()
    {
        return (NamedValueNode)this.bcpd;
    }

    public NamedValueNode GetNode2()
    {
        return (NamedValueNode)this.bcpd;

    }

    public NodeFilter GetSaveTarget()
    {
        return this.saveTarget;
    }

    public void SetSaveTarget(NodeFilter value)
    {
        this.saveTarget = value;
    }

    public TextAttribute CreateName(string cellName)
    {
        TextAttribute comment = new TextAttribute(null);

        comment.ajmv(cellName);

        return comment;
    }

    /// <summary>
    /// Sets bcpf and bcpg from author and commentText on a new parentless attribute.
    /// </summary>
    public TextAttribute CreateNameWithRef(string author, string commentText, string noteText)
    {
        TextAttribute comment = new TextAttribute(null)
        {
            bcpf = author,
            bcpg = commentText,
        };

        return comment;

    }

    public NamedValueNode CreateNode(string cellName)
    {
        NamedValueNode comment = new NamedValueNode(null);

        comment.ajmv(cellName);

        return comment;
    }

    public NamedValueNode CreateNodeWithValue(string author, string text)
    {
        NamedValueNode comment = new NamedValueNode(null);

        comment.ajmv(author);

        return comment;
    }

    public NamedValueNode CreateNodeWithRef(string author, string commentText, string noteText)
    {
        NamedValueNode comment = new NamedValueNode(null)
        {
            bcpf = author,
            bcpg = commentText,
        };

        return comment;
    }

    public TagElement CreateItem(string author, string commentText, string format)
    {
        return new TagElement(author, commentText, format, this);
    }

    /// <summary>
    /// Writes a UTF-8 document in this order: the flag sets OOXML mode, then the standalone
    /// declaration, every child, a final newline when indenting, and a flush.
    /// </summary>
    public void SaveXml(Stream output, bool keepCommentsVisibilityStates)
    {
        XmlStreamWriter xw = new XmlStreamWriter(output, System.Text.Encoding.UTF8);

        xw.SetOoxmlMode(keepCommentsVisibilityStates);
        xw.WriteStandalone(true);
        this.WriteChildren(xw);
        xw.WriteNewLineIfIndented();
        xw.Flush();
    }

    /// <summary>
    /// Runs the same sequence on a writer the caller supplies, leaving its encoding and OOXML mode
    /// as the caller set them.
    /// </summary>
    public void WriteXmlNode(XmlStreamWriter writer)
    {
        writer.WriteStandalone(true);
        this.WriteChildren(writer);
        writer.WriteNewLineIfIndented();
        writer.Flush();
    }

    /// <summary>
    /// Children write themselves through nmc in enumeration order; WriteContent reuses this, so the
    /// node adds no markup of its own.
    /// </summary>
    public override void WriteChildren(XmlStreamWriter writer)
    {
        foreach (Node comment in this)
        {
            comment.nmc(writer);
        }

    }

    public override void WriteContent(XmlStreamWriter writer)
    {
        this.WriteChildren(writer);
    }
}
