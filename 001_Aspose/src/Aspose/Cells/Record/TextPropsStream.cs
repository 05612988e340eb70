/*
 * Carries a caller-supplied byte chain as its record body under identifier 0x8A5. Set copies the
 * whole chain and sets Length to its size cast to a short, so the record mirrors the chain
 * exactly.
 */
using System;

using Aspose.Cells.Charts;
using Aspose.Cells.Xls;
using Aspose.Cells.Utility;
using Aspose.Cells.Crypto;
using Aspose.Cells.Errors;
using Aspose.Cells.Internal.Core;
using Aspose.Cells.Internal.Utility;
using Aspose.Cells.Services;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Record
{
    /// <summary>
    /// Summary description for TextPropsStream.
    /// </summary>
    internal class TextPropsStream : BIFFRecord
    {
        internal TextPropsStream()
        {
            this.Identifier = 0x8A5;
        }

        internal void Set(byte[] chain)
        {
            this.Length = (short)chain.Length;
            this.data = new byte[(int)this.Length];
            Array.Copy(chain, 0, data, 0, chain.Length);
        }
    }
}
