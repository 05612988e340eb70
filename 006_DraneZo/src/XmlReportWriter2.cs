#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

#endregion

/// <summary>
/// Class that provides API for serializer routines.
/// </summary>
internal class XmlReportWriter2 : IDisposable
{
    #region Fields

    /// <summary>
    /// UTF-8 encoding without BOM.
    /// </summary>
    protected static readonly Encoding Utf8NoBom = new UTF8Encoding(false);

    /// <summary>
    /// Xml stream writer.
    /// </summary>
    private XmlTextWriter writer;

    /// <summary>
    /// Current XML node.
    /// </summary>
    private CodeLabel currentScope;

    protected CodeLabel GetCurrentScope()
    {
        return this.currentScope;
    }

    protected void SetCurrentScope(CodeLabel value)
    {
        this.currentScope = value;
    }

    /// <summary>
    /// Current temporary attributes.
    /// </summary>
    private KeyedSettings pendingAttributes;

    /// <summary>
    /// Current attributes.
    /// </summary>
    private readonly ObjectStreamWriter attributeStore;

    /// <summary>
    /// Output stream.
    /// </summary>
    private readonly Stream stream;

    /// <summary>
    /// Patch service.
    /// </summary>
    private readonly PathParts patchService;

    /// <summary>
    /// XML entity identifier.
    /// </summary>
    private readonly string entityId;

    /// <summary>
    /// Serialization stack.
    /// </summary>
    private readonly Stack<AccessorPair> scopes = new Stack<AccessorPair>();
    #endregion

    #region Constructors
    /// <summary>
    /// Creates new writer instance.
    /// </summary>
    /// <param name="stream">Output stream.</param>
    /// <param name="attributes">Attributes.</param>
    /// <param name="patchService">Patch service.</param>
    /// <param name="entityId">XML entity identifier.</param>
    public XmlReportWriter2(Stream stream, ObjectStreamWriter attributes, PathParts patchService, string entityId)
    {
        this.stream = stream;
        // The output has no byte order mark, and elements are indented with one tab per level.
        this.writer = new XmlTextWriter(this.stream, Utf8NoBom);
        this.writer.IndentChar = '\t';
        this.writer.Formatting = Formatting.Indented;
        this.writer.Indentation = 1;

        this.entityId = entityId;
        this.attributeStore = attributes;
        this.patchService = patchService;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets XmlTextWriter stream writer.
    /// </summary>
    public XmlTextWriter GetWriter()
    {
        return this.writer;
    }

    /// <summary>
    /// Returns encoding instance used for serialization.
    /// </summary>
    /// <returns>Encoding instance used for serialization.</returns>
    public Encoding GetEncoding()
    {
        return Utf8NoBom;
    }

    #endregion
    #region XML output

    /// <summary>
    /// Writes char data parsing all XML ambiguous chars and processing newlines.
    /// </summary>
    /// <param name="text">Raw text.</param>
    /// <param name="decodeNewlines">Indicates whether to decode newlines.</param>
    /// <param name="encode">Indicates whether a line break markup has to be written for newlines.</param>
    public void WriteText(string text, bool decodeNewlines, bool encode)
    {
        // Runs of ordinary characters are buffered and written escaped; whitespace runs are
        // flushed and written raw so they are not collapsed.
        StringBuilder records = new StringBuilder();
        for (int charIndex = 0; charIndex < text.Length; charIndex++)
        {
            char ch = text[charIndex];

            if (decodeNewlines)
            {
                // With newline decoding on, each carriage return ends the buffered run and is
                // replaced by line-break markup only when encode is set; line feeds fall through
                // to whitespace handling.
                if (ch == '\r')
                {
                    this.writer.WriteString(records.ToString());
                    records.Remove(0, records.Length);

                    if (encode)
                    {
                        this.writer.WriteRaw(StringDecoder2.GetString(1580725085));
                    }

                    continue;
                }
            }

            // The ideographic space counts as an ordinary character here, although
            // char.IsWhiteSpace treats it as whitespace.
            if (this.IsIdeographicSpace(ch) ||
                !char.IsWhiteSpace(ch))
            {
                ch = this.NormalizeChar(ch);

                records.Append(ch);
            }
            else
            {
                int countWs = CountWhitespace(text, charIndex);
                int crIndex = decodeNewlines ? text.IndexOf('\r', charIndex, countWs) : -1;
                if (crIndex >= 0)
                {
                    countWs = crIndex - charIndex;
                }

                // A single space between visible characters stays in the buffered text; a run of
                // two or more spaces, or a space at the start, is written as one raw unit per
                // character. For example "a  b" gives "a", two raw units, then "b".
                if (countWs == 1 &&
                    records.Length > 0)
                {
                    records.Append(ch);
                }
                else
                {
                    this.writer.WriteString(records.ToString());
                    records.Remove(0, records.Length);

                    // The loop's own increment moves past the last character of the run.
                    charIndex += countWs - 1;

                    for (;
                         countWs != 0;
                         countWs--)
                    {
                        this.writer.WriteRaw(StringDecoder2.GetString(1580725075));
                    }
                }
            }
        }

        if (records.Length != 0)
        {
            this.writer.WriteString(records.ToString());
        }
    }

    private char NormalizeChar(char ch)
    {
        // A soft hyphen is output as a plain hyphen-minus.
        if (ch == (char)173)
        {
            ch = (char)45;
        }

        return ch;
    }

    private bool IsIdeographicSpace(char ch)
    {
        return ch == (char)12288;
    }

    #region Formatted methods

    /// <summary>
    /// Writes formatted content to the stream.
    /// </summary>
    /// <param name="format">Format string.</param>
    /// <param name="arg">Object instance.</param>
    public void WriteFormatted(string format, object arg)
    {
        this.writer. WriteString(string.Format(format,
                                                     arg));
    }

    /// <summary>
    /// Writes formatted content to the stream.
    /// </summary>
    /// <param name="format">Format string.</param>
    /// <param name="arg1">First argument.</param>
    /// <param name="arg2">Second argument.</param>
    public void WriteFormatted(string format, object arg1, object arg2)
    {
        this.writer. WriteString(string.Format(format,
                                                     arg1, arg2));
    }

    /// <summary>
    /// Writes formatted content to the stream.
    /// </summary>
    /// <param name="format">Format string.</param>
    /// <param name="arg1">First argument.</param>
    /// <param name="arg2">Second argument.</param>
    /// <param name="arg3">Third argument.</param>
    public void WriteFormatted(string format, object arg1, object arg2, object arg3)
    {
        this.writer. WriteString(string.Format(format,
                                                     arg1, arg2, arg3));
    }

    /// <summary>
    /// Writes formatted content to the stream.
    /// </summary>
    /// <param name="format">Format string.</param>
    /// <param name="args">Arguments.</param>
    public void WriteFormatted(string format, object[] args)
    {
        this.writer. WriteString(string.Format(format,
                                                     args: args));
    }

    #endregion

    /// <summary>
    /// Writes end of line to the output stream
    /// </summary>
    public void WriteLine()
    {
        this.writer.WriteString(Environment.NewLine);
    }

    /// <summary>
    /// Writes formatted content to the stream.
    /// </summary>
    /// <param name="format">Format string.</param>
    /// <param name="arg">Object instance.</param>
    public void WriteLine(string format, object arg)
    {
        this.writer.WriteString(string.Format(format,
                                                     arg));

        this.WriteLine();
    }

    /// <summary>
    /// Writes formatted content to the stream.
    /// </summary>
    /// <param name="format">Format string.</param>
    /// <param name="arg1">First argument.</param>
    /// <param name="arg2">Second argument.</param>
    public void WriteLine(string format, object arg1, object arg2)
    {
        this.writer.WriteString(string.Format(format,
                                                     arg1,
                                                     arg2));
        this.WriteLine();
    }

    /// <summary>
    /// Writes formatted content to the stream.
    /// </summary>
    /// <param name="format">Format string.</param>
    /// <param name="arg1">First argument.</param>
    /// <param name="arg2">Second argument.</param>
    /// <param name="arg3">Third argument.</param>
    public void WriteLine(string format, object arg1, object arg2, object arg3)
    {
        this.writer.WriteString(string.Format(format,
                                                     arg1, arg2, arg3));

        this.WriteLine();
    }

    /// <summary>
    /// Writes formatted content to the stream.
    /// </summary>
    /// <param name="format">Format string.</param>
    /// <param name="args">Arguments.</param>
    public void WriteLine(string format, object[] args)
    {
        this.writer.WriteString(string.Format(format,
                                                     args));

        this.WriteLine();
    }

    /// <summary>
    /// Writes string content to the stream.
    /// </summary>
    /// <param name="format">Format string.</param>
    public void WriteLine(string format)
    {
        this.writer.WriteString(format);

        this.WriteLine();
    }

    #endregion

    #region XML Document generator

    /// <summary>
    /// Serializes node.
    /// </summary>
    /// <param name="node">Node to be serialized.</param>
    public void BeginElement(Code2 node)
    {
        this.BeginElement(node, null);
    }

    /// <summary>
    /// Writes the document header.
    /// </summary>
    internal void WriteVersion()
    {
        string instruction = this.attributeStore.GetPrefix();

        // The header is written raw, so the store's prefix is inserted without escaping.
        this.writer.WriteRaw(StringDecoder2.GetString(1580725094) +
                  instruction +
                           StringDecoder2.GetString(1580724992));
    }

    /// <summary>
    /// Serializes node.
    /// </summary>
    /// <param name="node">Node to be serialized.</param>
    /// <param name="nodeName">Node name.</param>
    public void BeginElement(Code2 node, string nodeName)
    {
        CodeLabel ext = new CodeLabel(node);
        // Subclasses see the node before its start tag is written.
        this.OnElementStarting(node);

        if (nodeName == null)
        {
            this.writer.WriteStartElement(this.GetElementName(ext));
        }
        else
        {
            this.writer.WriteStartElement(this.GetElementName(ext), nodeName);
        }

        this.SetCurrentScope(ext);
        // Each scope entry records the node and its parent so FinishElement can restore the parent
        // scope.
        this.PushScope(this.GetCurrentScope());
    }

    /// <summary>
    /// Writes end element.
    /// </summary>
    public void EndElement()
    {
        this.FinishElement();

        this.writer.WriteEndElement();
    }

    /// <summary>
    /// Writes full end element.
    /// </summary>
    public void EndFullElement()
    {
        this.FinishElement();

        this.writer.WriteFullEndElement();
    }

    private void FinishElement()
    {
        AccessorPair item = PopScope();

        // The style link is emitted just before the head element closes, so it ends up as the last
        // child of head.
        if (this.GetCurrentScope().Code() == Code2.Head)
        {
            this.WriteStyleLink();
        }

        // The scope returns to the parent recorded when this element was pushed; for the root this
        // is null.
        this.SetCurrentScope(item.GetSecond());
    }

    private void WriteStyleLink()
    {
        new SvgWriter(this).
            StartElement(Code2.Link).
            SetAttribute(AttributeKind2.Media, StringDecoder2.GetString(1580725032)).
            SetAttribute(AttributeKind2.Type, StringDecoder2.GetString(1580698802)).
            SetAttribute(AttributeKind2.Href, this.entityId).
            EndElement();
    }

    public void WriteAttribute(AttributeKind2 name, string value)
    {
        this.writer.WriteAttributeString(this.GetAttributeName(new StatusTextMap(name)),
                                                    value);
    }

    public void BeginAttributes()
    {
        this.pendingAttributes = new KeyedSettings();
    }

    /// <summary>
    /// BeginAttributes must come first; afterwards pending attributes can be added until they are
    /// taken.
    /// </summary>
    public void AddPendingAttribute(AttributeKey2 attribute, string value)
    {
        if (this.pendingAttributes == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580725051));
        }

        this.pendingAttributes[attribute] = value;
    }

    public string TakePendingAttributes()
    {
        if (this.pendingAttributes == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580725244));
        }

        // Equal attribute sets reuse the stored key, so identical styling shares one class name.
        string style = this.attributeStore.ContainsObject(this.pendingAttributes) ? this.attributeStore.FindKeyOf(this.pendingAttributes) : this.attributeStore.StoreObject(this.pendingAttributes);

        // The class attribute must be written while the start tag is still open.
        this.WriteAttribute(AttributeKind2.Class, RemoveDuplicateParts(style));
        this.pendingAttributes = null;

        return style;
    }

    /// <summary>
    /// Unlike TakePendingAttributes, these methods write no attribute, and excepted reports whether
    /// an existing entry was reused.
    /// </summary>
    internal string TakeValue(out bool excepted)
    {
        return this.TakeValue(null, out excepted);
    }

    internal string TakeValue(string styleSectionName, out bool excepted)
    {
        if (this.pendingAttributes == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580725244));
        }

        excepted = this.attributeStore.ContainsObject(this.pendingAttributes);

        string style =
            excepted
                ? this.attributeStore.FindKeyOf(this.pendingAttributes)
                : string.IsNullOrEmpty(styleSectionName)
                    ? this.attributeStore.StoreObject(this.pendingAttributes)
                    : this.attributeStore.StoreObjectWithKey(this.pendingAttributes, styleSectionName);

        this.pendingAttributes = null;

        return style;
    }

    internal void WriteNameAttribute(string style)
    {
        this.WriteAttribute(AttributeKind2.Class, RemoveDuplicateParts(style));
    }

    public void SetElementAttributes(string name, KeyedSettings css)
    {
        // The first definition for a name wins; later ones are ignored.
        if (!this.attributeStore.ContainsKey(name))
        {
            this.attributeStore.StoreObjectByKey(name, css);
        }
    }

    /// <summary>
    /// Gets node name.
    /// </summary>
    /// <param name="ext">Node extension.</param>
    /// <returns>Node name.</returns>
    protected virtual string GetElementName(CodeLabel ext)
    {
        return ext.Label();
    }

    /// <summary>
    /// Gets attribute name.
    /// </summary>
    /// <param name="attr">Identifier.</param>
    /// <returns>Attribute name.</returns>
    protected virtual string GetAttributeName(StatusTextMap attr)
    {
        return attr.GetStatusText();
    }

    /// <summary>
    /// Called before a node is written.
    /// </summary>
    /// <param name="node">Node to be serialized.</param>
    protected virtual void OnElementStarting(Code2 node)
    {
    }

    private void PushScope(CodeLabel node)
    {
        CodeLabel parent = null;

        if (this.scopes.Count > 0)
        {
            parent = this.scopes.Peek().GetFirst();
        }

        // The parent is taken from the entry on top of the stack, so the first element gets a null
        // parent.
        this.scopes.Push(new AccessorPair(node, parent));
    }

    private AccessorPair PopScope()
    {
        return this.scopes.Pop();
    }

    /// <summary>
    /// Flushes the buffer.
    /// </summary>
    public void Flush()
    {
        this.writer.Flush();
    }

    /// <summary>
    /// Closes the writer.
    /// </summary>
    public void Close()
    {
        this.writer.Close();
    }

    /// <summary>
    /// Terminates serialization.
    /// </summary>
    internal void StartDocument()
    {
        this.attributeStore.FlushWriter();

        this.attributeStore.CloseWriter();
    }
    #endregion

    #region IDisposable Members

    protected virtual void ReleaseResources(bool disposing)
    {
        if (!disposing)
        {
            return;
        }

        if (this.writer == null)
        {
            return;
        }

        // Disposal happens only once, because the writer is cleared afterwards and a second call
        // returns early.
        this.writer.Dispose();
        this.writer = null;
    }

    public void Dispose()
    {
        this.ReleaseResources(true);
        GC.SuppressFinalize(this);
    }
    #endregion

    #region Helper methods

    private static int CountWhitespace(string text, int position)
    {
        int result = 0;
        // Counting starts at the given position, so the result is at least 1 when that character
        // is whitespace.
        for (int index = position; index < text.Length; index++)
        {
            if (!char.IsWhiteSpace(text[index]))
            {
                break;
            }

            result++;
        }

        return result;
    }

    private static string RemoveDuplicateParts(string style)
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        // Empty parts are dropped and the first occurrence of each part keeps its place, so "a b
        // a" becomes "a b".
        foreach (string str in style.Split(new string[] {StringDecoder2.GetString(1580706615), StringDecoder2.GetString(1580704052)}, System.StringSplitOptions.RemoveEmptyEntries))
        {
            if (!list.Contains(str))
            {
                list.Add(str);
            }
        }
        return string.Join(StringDecoder2.GetString(1580706615), list.ToArray());
    }
    #endregion
}
