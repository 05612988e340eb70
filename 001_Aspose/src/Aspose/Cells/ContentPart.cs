/*
 * Pairs an object identifier with a writable content item and writes the content's encoding to a
 * stream. If the content converts to a collection, each item writes itself with the same string
 * argument. Otherwise the encoded bytes are written without their leading tag and length bytes.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace Aspose.Cells
{
    internal sealed class ContentPart : global::Aspose.Cells.ContainerStream, IStreamConsumer
    {
        private readonly ObjectIdentifier key;

        private readonly WritableContent content;

        public ContentPart(ObjectIdentifier key, WritableContent content)
        {
            this.key = key;
            this.content = content;
        }

        public WritableContent GetContent()
        {
            return this.content;
        }

        [SpecialName]
        public ObjectIdentifier Key()
        {
            return this.key;
        }

        public void WriteTo(Stream stream)
        {
            Asn1Collection collection = Asn1Collection.FromItem(this.content);
            if (collection != null)
            {
                foreach (WritableContent item in collection)
                {
                    item.WriteToStreamAs(stream, "[Content_Types].xml");
                }
            }
            else
            {
                // Skips byte 0 and the length bytes. Starting at index 1, every byte with its high
                // bit set is passed over, plus one more. With an encoding that begins 0x30 0x05,
                // writing starts at index 2.
                byte[] encoded = this.content.ToBytesOf("[Content_Types].xml");
                int offset = 1;
                while ((128 & (int)encoded[offset]) != 0)
                {
                    offset++;
                }
                offset++;
                stream.Write(encoded, offset, encoded.Length - offset);
            }
        }

        public object AsObject()
        {
            return this.content;
        }
    }
}
