/*
 * A text record built on EncodedBlock with RecordType.Text. The string constructor encodes through
 * TextCodec2.Convert with extraOption false. GetText decodes the payload through Convert, and
 * GetBytes returns the result of GetPayloadCopy.
 */
using System;
using System.Linq.Expressions;
using System.Security;
using System.Text;
using Group = Aspose.Cells;

namespace Aspose.Cells
{
    using System.Text;

    internal sealed class TextPayload : EncodedBlock
    {
        public TextPayload(bool option, string text)
            : this(option, false, TextCodec2.Convert(text))
        {
        }

        public TextPayload(bool option, bool extraOption, byte[] data)
            : base(RecordType.Text, option, extraOption, data)
        {
        }

        public string GetText()
        {
            return TextCodec2.Convert(GetPayload());
        }

        public byte[] GetBytes()
        {
            return GetPayloadCopy();
        }
    }
}
