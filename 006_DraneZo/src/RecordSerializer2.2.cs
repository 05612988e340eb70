/*
 * Turns a TextElement into named attributes and child elements, and rebuilds one from an
 * IAttributeSource. WriteFields always writes the name, rotation, font, position, text and size.
 * It adds flags, transform, brush, pen, path, action, label, mesh bytes and a string tag only when
 * present. ReadFields needs the font, position, text, size and rotation plus a brush or pen, or
 * else a colour, and returns null otherwise; it then applies each optional field it finds.
 */
using System.IO;

internal sealed class RecordSerializer2 : ElementConverter
{
    protected override string TypeName()
    {
        return StringTable5.Lookup(-845079878);
    }

    public override bool CanHandle(Element4 element)
    {
        return element is TextElement;
    }

    protected override void WriteFields(Element4 element, ElementWriter2 writer)
    {
        // The cast relies on CanHandle having accepted the element, so any other Element4 throws
        // InvalidCastException here.
        var dr = (TextElement)element;
        writer.Fields().WriteAttribute(StringTable5.Lookup(-844388951), dr.GetName());
        writer.Fields().WriteAttribute(StringTable5.Lookup(-844388794), dr.GetRotation());
        // Zero flags are left out, so on read TryGetInt fails and SetFlags is not called.
        if (dr.GetFlags() != 0)
        {
            writer.Fields().WriteAttribute(StringTable5.Lookup(-844220874), dr.GetFlags());
        }

        if (dr.GetTransform() != (TransformMatrix2)null)
        {
            writer.Fields().WriteAttribute(StringTable5.Lookup(-845079958), dr.GetTransform());
        }

        writer.Fields().WriteElement(StringTable5.Lookup(-844735422), dr.GetFont());

        writer.Fields().WriteElement(StringTable5.Lookup(-844389362), dr.GetPosition());

        writer.Fields().WriteElement(StringTable5.Lookup(-844767623), dr.GetText());

        writer.Fields().WriteElement(StringTable5.Lookup(-844739591), dr.GetSize());

        if (dr.GetBrush() != null)
        {
            writer.Fields().WriteElement(StringTable5.Lookup(-844389075), dr.GetBrush());
        }

        if (dr.GetPen() != null)
        {
            writer.Fields().WriteElement(StringTable5.Lookup(-845047300), dr.GetPen());
        }

        if (dr.GetPath() != null)
        {
            writer.Fields().WriteElement(StringTable5.Lookup(-845080060), (Element4)dr.GetPath());
        }

        if (dr.GetAction() != null)
        {
            writer.Fields().WriteElement(StringTable5.Lookup(-844720657), dr.GetAction());
        }

        if (dr.GetLabel() != null)
        {
            writer.Fields().WriteElement(StringTable5.Lookup(-844389181), dr.GetLabel());
        }

        if (dr.GetMesh() != null)
        {
            // The mesh is registered with the writer, then saved into a memory stream whose bytes
            // become the element. ReadFields loads those bytes back and registers the mesh with
            // the source.
            writer.Fields().Register(dr.GetMesh());

            using (var msi = new MemoryStream())
            {
                dr.GetMesh().Save(msi);
                writer.Fields().WriteElement(StringTable5.Lookup(-845079752), msi.ToArray());
            }
        }

        // Only a string tag is written, so a tag of any other type is dropped.
        if (dr.GetTag() != null && dr.GetTag() is string str)
        {
            writer.Fields().WriteElement(StringTable5.Lookup(-844187548), (string)str);
        }
    }

    protected override Element4 ReadFields(IAttributeSource source)
    {
        TextElement obj;
        ColorValue6 secondColor = null;
        PenSettings pen = null;
        System.IO.MemoryStream meshStream;
        if (source.TryGetFont(StringTable5.Lookup(-844735422), out StyledFont font))
        {
            // All four lookups must succeed along with the font. If any one fails, control falls
            // through to return null.
            if (source.TryGetPoint(StringTable5.Lookup(-844389362), out System.Drawing.PointF position) && source.TryGetString(StringTable5.Lookup(-844767623), out string text) && source.TryGetSize(StringTable5.Lookup(-844739591), out System.Drawing.SizeF size) && source.TryGetFloat(StringTable5.Lookup(-844388794), out float rotation))
            {
                // The single | evaluates both lookups, so brush and pen are both tried, and
                // finding either one selects this constructor.
                if (source.TryGetBrush(StringTable5.Lookup(-844389075), out BrushBase3 brush) | source.TryGetPen(StringTable5.Lookup(-845047300), out pen))
                {
                    obj = new TextElement(font, brush, pen, position, text, size, rotation);
                }
                else if (source.TryGetColor(StringTable5.Lookup(-844739952), out ColorValue6 color) | source.TryGetColor(StringTable5.Lookup(-844388778), out secondColor))
                {
                    obj = new TextElement(font, color, secondColor, position, text, size, rotation);
                }
                else
                {
                    return null;
                }

                if (source.TryGetInt(StringTable5.Lookup(-844220874), out int flags))
                {
                    obj.SetFlags(flags);
                }

                if (source.TryGetTransform(StringTable5.Lookup(-845079958), out TransformMatrix2 transform))
                {
                    obj.SetTransform(transform);
                }

                if (source.TryGetPath(StringTable5.Lookup(-845080060), out PathElement path))
                {
                    obj.SetPath(path);
                }

                if (source.TryGetAction(StringTable5.Lookup(-844720657), out ActionReader action))
                {
                    obj.SetAction(action);
                }

                if (source.TryGetLabel(StringTable5.Lookup(-844389181), out LabelShape label))
                {
                    // The label takes the element's font before it is attached.
                    label.SetFont(font);
                    obj.SetLabel(label);
                }

                if (source.TryGetBytes(StringTable5.Lookup(-845079752), out byte[] meshBytes))
                {
                    var mesh = new MeshData();
                    meshStream = new MemoryStream(meshBytes);
                    using (meshStream)
                    {
                        mesh.Load(meshStream);
                        // A mesh that loads as empty is neither registered nor attached. The using
                        // disposes the stream in either case.
                        if (!mesh.IsEmpty())
                        {
                            source.Register(mesh);
                            obj.SetMesh(mesh);
                        }
                    }
                }

                if (source.TryGetString(StringTable5.Lookup(-844187548), out string tag))
                {
                    obj.SetTag(tag);
                }

                return obj;
            }
        }

        return null;
    }
}
