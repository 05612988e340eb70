/*
 * Holds three unrelated pieces. The first is an HTML tree-builder state for tokens that arrive
 * before the root element. The second is a reader that builds an entry list and a mode from an XML
 * node. The third is a resolver factory whose nested resolver forwards each Resolve overload to
 * HttpContentFactory and appends DOM events to the context.
 */
using System.Xml;

internal sealed class BeforeHtmlInsertionMode : InsertionMode
{
    /// <summary>
    /// Whitespace is ignored and comments are inserted. A doctype is reported and dropped, as are
    /// end tags other than the four listed. An html start tag goes to the InBody mode. A head tag
    /// is inserted and switches the mode to InHead. Everything else takes the implied-head path.
    /// </summary>
    public override bool ProcessToken(Token token, TreeBuilder2 builder)
    {
        if (token.GetKind() == TokenKind7.Character && ((Token.CharacterToken)token).IsWhitespace())
        {
            return true;
        }
        if (token.GetKind() == TokenKind7.Comment)
        {
            builder.Insert((Token.TreeToken)token);
            return true;
        }
        else if (token.GetKind() == TokenKind7.Doctype)
        {
            builder.ReportError(this);
            return false;
        }
        if (token.GetKind() == TokenKind7.StartTag)
        {
            AttributeKey3 name = ((Token.TagToken)token).GetName(builder.Settings);
            if (AttributeNames.AttributeNameTable.Html.Equals(name))
            {
                return InsertionMode.InBody.ProcessToken(token, builder);
            }
            if (AttributeNames.AttributeNameTable.Head.Equals(name))
            {
                Element6 head = builder.Insert((Token.TagToken2)token);
                builder.SetHeadElement(head);
                builder.SetInsertionMode(InsertionMode.InHead);
                return true;
            }
            return ProcessInBody(token, builder);
        }
        if (token.GetKind() == TokenKind7.EndTag)
        {
            AttributeKey3 endName = ((Token.TagToken)token).GetName(builder.Settings);
            if (AttributeNames.AttributeNameTable.Head.Equals(endName)
                || AttributeNames.AttributeNameTable.Body.Equals(endName)
                || AttributeNames.AttributeNameTable.Html.Equals(endName)
                || AttributeNames.AttributeNameTable.Br.Equals(endName))
            {
                return ProcessInBody(token, builder);
            }
            builder.ReportError(this);
            return false;
        }
        return ProcessInBody(token, builder);
    }

    /// <summary>
    /// Inserts an implied head element, records it and switches to InHead. It then reprocesses the
    /// same token, so the token is handled again under the new mode.
    /// </summary>
    public override bool ProcessInBody(Token token, TreeBuilder2 builder)
    {
        Element6 head = builder.Insert(AttributeNames.AttributeNameTable.Head);
        builder.SetHeadElement(head);
        builder.SetInsertionMode(InsertionMode.InHead);
        return builder.Reprocess(token);
    }
}

internal sealed class XmlConfigReader2
{
    private BinaryEntry[] entries;

    private SettingsMode settings;

    internal BinaryEntry[] GetEntries()
    {
        return entries;
    }

    internal void SetEntries(BinaryEntry[] value)
    {
        entries = value;
    }

    internal SettingsMode GetSettings()
    {
        return settings;
    }

    internal void SetSettings(SettingsMode value)
    {
        settings = value;
    }

    /// <summary>
    /// Child elements are read before attributes, and the reader is returned even when neither kind
    /// matches.
    /// </summary>
    internal static XmlConfigReader2 ParseXml(XmlNode node)
    {
        XmlConfigReader2 reader = new XmlConfigReader2();
        ReadEntries(node, reader);
        ReadAttributes(node, reader);
        return reader;
    }

    /// <summary>
    /// Child names are compared ignoring case. Each match becomes one BinaryEntry, and no matches
    /// give an empty array.
    /// </summary>
    private static void ReadEntries(XmlNode node, XmlConfigReader2 reader)
    {
        System.Collections.Generic.List<BinaryEntry> list = new System.Collections.Generic.List<BinaryEntry>();
        foreach (XmlNode childNode in node.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringTable5.Lookup(-844355968), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(BinaryEntry.FromXml(childNode));
            }
        }
        reader.SetEntries(list.ToArray());
    }

    /// <summary>
    /// A value that matches neither mode string leaves the settings unchanged.
    /// </summary>
    private static void ReadMode(XmlConfigReader2 reader, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-845083654), System.StringComparison.OrdinalIgnoreCase))
        {
            reader.SetSettings(SettingsMode.Primary);
            return;
        }
        if (attribute.Value.Equals(StringTable5.Lookup(-845083776), System.StringComparison.OrdinalIgnoreCase))
        {
            reader.SetSettings(SettingsMode.Secondary);
        }
    }

    private static void ReadAttributes(XmlNode node, XmlConfigReader2 reader)
    {
        // If several attributes match the name, each one is applied in turn, so the last
        // recognised value wins.
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844454928), System.StringComparison.OrdinalIgnoreCase))
            {
                ReadMode(reader, attribute);
            }
        }
    }
}

internal sealed partial class ResolverFactory : HandlerRegistry5
{
    private sealed partial class FileResourceResolver : ResourceResolverBase
    {
        public override ContentResponse Resolve(string path)
        {
            // Resolves the relative path against the current working directory. A separator is
            // appended so that the directory acts as the base.
            return HttpContentFactory.Create(new RelativeHyperlink(path, string.Concat(System.IO.Directory.GetCurrentDirectory(),
                System.IO.Path.DirectorySeparatorChar.ToString())));
        }

        public override ContentResponse Resolve(Hyperlink2 link)
        {
            return HttpContentFactory.Create(link);
        }

        public override ContentResponse Resolve(string path, string baseUri)
        {
            return HttpContentFactory.Create(path, baseUri);
        }

        public override ContentResponse Resolve(string path, Hyperlink2 baseLink)
        {
            return HttpContentFactory.Create(path, baseLink);
        }

        public override ContentResponse Resolve(System.IO.Stream stream, string baseUri)
        {
            return HttpContentFactory.Create(stream, baseUri);
        }

        public override ContentResponse Resolve(System.IO.Stream stream, Hyperlink2 baseLink)
        {
            return HttpContentFactory.Create(stream, baseLink);
        }

        public override void AppendTo(DomEvent domEvent)
        {
            // The cast throws InvalidCastException if the owner is not a Context4. Events go to
            // Body when one exists, and to the context itself otherwise.
            Context4 context = (Context4)owner;
            if (context.Body != null)
            {
                context.Body.AppendChild(domEvent);
                return;
            }
            context.AppendChild(domEvent);
        }
    }

    public override ResourceResolverBase Resolve(DocumentContext context)
    {
        // Creates a new resolver bound to the given context on every call.
        return new FileResourceResolver(context);
    }
}
