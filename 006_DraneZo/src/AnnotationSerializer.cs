    /*
     * Writes EditableImage nodes into a handler's session as keyed values and rebuilds them from a
     * ScopedValueReader. ConfigureResponse hands the image bytes to the context's gczl and stores
     * only the returned integer id, along with location, size and any non-null attributes, options
     * and context. CreateMessage reads location, size and id back, gets the bytes from gczm(id),
     * and then applies the optional values. Both methods use the same decoded keys, so a key
     * changed in one must change in the other.
     */
    using System.Drawing;

    internal sealed class AnnotationSerializer : HttpMessageHandler
    {
        [System.Runtime.CompilerServices.SpecialName]
        protected override string Name()
        {
            return StringDecoder2.DecodeString(1580461630);
        }

        public override bool CanHandle(Node5 node)
        {
            return node is EditableImage;
        }

        protected override void ConfigureResponse(Node5 node, StreamHandler handler)
        {
            EditableImage image;

            image = node as EditableImage;
            // The raw bytes never go into the session; only the id from gczl does, and
            // CreateMessage needs that same id to get the bytes back through gczm.
            int id = handler.GetContext().gczl(image.GetBytes());
            handler.GetSession().bbjz(StringDecoder2.DecodeString(1580888041), id);
            handler.GetSession().bbjw(StringDecoder2.DecodeString(1580887066), image.GetLocation());
            handler.GetSession().bbjw(StringDecoder2.DecodeString(1580722842), image.GetSize());
            // Null optional values are not written at all, so on read they show up as missing keys
            // rather than as stored nulls.
            if (image.GetAttributes() != null)
                handler.GetSession().bbjw(StringDecoder2.DecodeString(1580676236), image.GetAttributes());
            if (image.GetImageOptions() != null)
                handler.GetSession().bbjw(StringDecoder2.DecodeString(1580887679), image.GetImageOptions());
            if (image.GetContext() != null)
                handler.GetSession().bbjw(StringDecoder2.DecodeString(1580887664), image.GetContext());
        }

        protected override Node5 CreateMessage(ScopedValueReader reader)
        {
            int id;
            SizeF size;
            PointF location;

            EditableImage result;
            // Location, size and id are all required: if any one of the three is missing, no image
            // is built and null is returned.
            if (reader.TryGetScopedPoint(StringDecoder2.DecodeString(1580887066), out location) && reader.TryGetScopedSize(StringDecoder2.DecodeString(1580722842), out size) && reader.TryGetInt(StringDecoder2.DecodeString(1580888041), out id))
            {
                CropMargins pdfColorSpace;
                // The Try results for insets and colour pair are ignored, so a missing key passes
                // on whatever the reader put in the out value.
                reader.TryGetInsets(StringDecoder2.DecodeString(1580887679), out pdfColorSpace);
                ColorRange pdfImageFilter;
                reader.TryGetColorPair(StringDecoder2.DecodeString(1580887664), out pdfImageFilter);

                byte[] streamContent = reader.GetContext().gczm(id);

                result = new EditableImage(location, size, streamContent, pdfColorSpace, pdfImageFilter);
                ElementKey key;
                // Attributes are set after construction because the constructor takes no
                // attributes argument.
                if (reader.TryGetFillSpec(StringDecoder2.DecodeString(1580676236), out key))
                    result.SetAttributes(key);
                return result;
            }
            return null;
        }
    }
