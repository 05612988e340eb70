using DraneZo;
using System.IO;

/// <summary>
/// Rewrites annotation appearance streams in place on the given document.
/// </summary>
internal sealed class DocumentPatcher
{
    internal void ProcessDocument(Document document)
    {
        PageTree pageTree = document.coreDocument.GetCatalog().GetStyle();
        // Null entries, unresolvable nodes and dictionaries without the type key are skipped
        // rather than treated as errors.
        foreach (Annotation3 annotation in pageTree.GetAnnotations())
        {
            if (annotation == null) continue;

            IFlowNode node = pageTree.ResolveNode(annotation);
            if (node == null) continue;

            INamedNodeCollection operatorInfo = node.AsDictionary();
            if (operatorInfo == null || !operatorInfo.Contains(StringTable5.Lookup(-844737472))) continue;

            // Types matching none of the four names are left unchanged.
            var op_type_operator = operatorInfo[StringTable5.Lookup(-844737472)].AsName().GetValue();
            if (op_type_operator == StringTable5.Lookup(-844767457))
                ObtainText(operatorInfo);
            else if (op_type_operator == StringTable5.Lookup(-845082739))
                ObtainForm(operatorInfo);
            else if (op_type_operator == StringTable5.Lookup(-845087208))
                ObtainImage(operatorInfo);
            else if (op_type_operator == StringTable5.Lookup(-844735422))
                ObtainRectangle(operatorInfo);
        }
    }

    private static void ObtainText(INamedNodeCollection operatorInfo)
    {
        if (!operatorInfo.Contains(StringTable5.Lookup(-845083830))) return;
        var op_content_items = NodeWalker.UnwrapContainer(operatorInfo[StringTable5.Lookup(-845083830)]);
        // The value may be a single appearance or an array of them. Any other kind is ignored.
        if (op_content_items.IsAppearance())
        {
            ObtainPdfTextSource(op_content_items.AsAppearance());
            return;
        }
        if (op_content_items.IsArray())
        {
            foreach (PdfObject element in op_content_items.Elements())
            {
                ObtainPdfTextSource(element.AsAppearance());
            }
        }
    }

    private static void ObtainForm(INamedNodeCollection operatorInfo)
    {
        ObtainPdfTextSource(operatorInfo.AsObject().AsAppearance());
    }

    private static void ObtainImage(INamedNodeCollection operatorInfo)
    {
        // Proceeds only when the key exists and its number is exactly 1.
        if (!operatorInfo.Contains(StringTable5.Lookup(-845037492)) || operatorInfo[StringTable5.Lookup(-845037492)].AsNumber().GetInt() != 1) return;
        ObtainPdfTextSource(operatorInfo.AsObject().AsAppearance());
    }

    private static void ObtainRectangle(INamedNodeCollection operatorInfo)
    {
        // Requires both the name match and the dictionary key. Every value in that dictionary is
        // then rewritten.
        if (!operatorInfo.Contains(StringTable5.Lookup(-845039016)) || operatorInfo[StringTable5.Lookup(-845039016)].AsName().GetValue() != StringTable5.Lookup(-844715627) || !operatorInfo.Contains(StringTable5.Lookup(-845036478)))
            return;
        INamedNodeCollection op_content_items = operatorInfo[StringTable5.Lookup(-845036478)].AsDictionary();
        if (op_content_items == null) return;
        foreach (PdfObject element in op_content_items.Values())
        {
            Appearance appearance = element.AsAppearance();
            ObtainPdfTextSource(appearance);
        }
    }

    private static void ObtainPdfTextSource(Appearance appearance)
    {
        // Skips the stream when the key is present but resolves to null.
        if (appearance.Contains(StringTable5.Lookup(-845037200)) && appearance[StringTable5.Lookup(-845037200)].Resolve() == null)
            return;

        ICodec2 codec = ArrayFactory.CreateCodec(FilterKind.Flate);
        IBlockTransform transform = CipherFactory.CreateTransform(FilterKind.Flate);

        // The buffer is sized from the stream length, then transformed before being stored.
        byte[] data = new byte[appearance.GetStream().GetData().Length];
        appearance.GetStream().GetData().Read(data, 0, data.Length);
        data = transform.Transform(data, new object[0]);

        // The original stream parameters are kept, and the Flate codec is applied to the
        // transformed bytes.
        appearance.GetStream().SetData(codec, appearance.GetStream().GetParameters(), new MemoryStream(data));
    }
}
