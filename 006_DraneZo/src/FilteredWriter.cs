internal sealed partial class FilteredWriter : ForwardingWriter
{
    /// <summary>
    /// While this is set, text nodes are dropped. It is cleared whenever OnWritingElement goes on
    /// to the base element write.
    /// </summary>
    private bool suppressed;
    /// <summary>
    /// pendingStart and pendingEnd also suppress text. The next OnWritingElement call consumes one
    /// of them, checking pendingStart first, and writes a fixed string in place of the element.
    /// </summary>
    private bool pendingStart;
    private bool pendingEnd;
    private static readonly System.Collections.Generic.List<System.Tuple<NullableText, NullableText>> keyPairs = new System.Collections.Generic.List<System.Tuple<NullableText, NullableText>>()
    {
        new System.Tuple<NullableText, NullableText>(NullableText.Null, Config2.CatalogKeys.CatalogKey007),
        new System.Tuple<NullableText, NullableText>(Config2.MarkerKeys.DefaultMarker, Config2.CatalogKeys.CatalogKey007),
        new System.Tuple<NullableText, NullableText>(NullableText.Null, Config2.CatalogKeys.CatalogKey074),
        new System.Tuple<NullableText, NullableText>(NullableText.Null, Config2.CatalogKeys.CatalogKey050)
    };

    public override void WriteTextNode(TextNode5 node, ScopeHandle context)
    {
        // Text is written only when all three flags are clear.
        if (suppressed || pendingStart || pendingEnd)
            return;

        base.WriteTextNode(node, context);
    }

    public override void WriteElement(Element6 element, ScopeHandle context)
    {
        // A skipped element writes nothing at all: no start, no attributes and no end.
        if (!IsElementSkippedForExport(element, context))
        {
            BeginElement(element, context);

            if (element.HasAttributes())
            {
                var attributes = element.GetAttributeList();

                // The count is read once before the loop. Each attribute is both filtered and
                // written by the scope's handle, and writing happens only when
                // ShouldWriteAttribute accepts it.
                for (int i = attributes.Count(), j = 0; j < i; j++)
                {
                    var attribute = attributes.GetItem(j);

                    if (context.GetHandle().ShouldWriteAttribute(element, attribute, context))
                    {
                        context.GetHandle().WriteAttribute(element, attribute, context);
                    }
                }
            }

            EndElement(element, context);
        }
    }

    public override void OnWritingElement(Element6 element, ScopeHandle context)
    {
        // When a pending flag is consumed, the base write is skipped and suppressed keeps its
        // current value.
        if (pendingStart)
        {
            Write(StringDecoder2.GetString(1580264616));
            pendingStart = false;
            return;
        }

        if (pendingEnd)
        {
            Write(StringDecoder2.GetString(1580264632));
            pendingEnd = false;
            return;
        }

        suppressed = false;
        base.OnWritingElement(element, context);
    }

    public override void WriteAttribute(Element6 parent, LookupKey2 curr, ScopeHandle context)
    {
        // The value is encoded by the scope handle using the key from GetNsKey. It is then
        // enclosed between two copies of the same fixed string.
        this.Write(StringDecoder2.GetString(1580700880));
        this.Write(context.GetHandle().EncodeAttributeValue(this.GetNsKey(parent, curr, context), context));
        this.Write(StringDecoder2.GetString(1580700880));
    }
}
