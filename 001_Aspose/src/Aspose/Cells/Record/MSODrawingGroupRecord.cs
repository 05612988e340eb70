/*
 * Serializes a drawing group container into a BIFF record and, when it outgrows one record, into a
 * chain of continuation buffers. SetDggContainer sizes the whole container and allocates the first
 * buffer. It then writes the container header, the Dgg through SetDgg, the picture store through
 * SetBseContainer, and finally the container's remaining raw parts. All writes share the buffer
 * and offset fields, and AddContinue swaps in the next buffer when one fills, recording in
 * LengthList how much of the old one was used. WriteRecord then emits the first buffer under this
 * record's id and each further buffer as a continuation record.
 */
using System.Collections;
using Aspose.Cells.Xls;
using Aspose.Cells.MsoDrawing;

namespace Aspose.Cells.Record
{
    class MSODrawingGroupRecord : BIFFRecord
    {

        /// <summary>
        /// Largest body a single record may hold: 8224 minus the header size passed to the
        /// constructor, for example 8220 for a 4-byte header.
        /// </summary>
        short maxDataLength;
        /// <summary>
        /// Extra buffers after the first one; created only when the container does not fit in one
        /// record.
        /// </summary>
        ArrayList continueList;
        [Internal.Porting.CXXRawPointerMember]
        WorksheetCollection sheets;
        [Internal.Porting.CXXRawPointerMember]
        Aspose.Cells.MsoDrawing.DggContainer dggContainer;
        System.Collections.Generic.List<Aspose.Cells.MsoDrawing.BSE> bseContainer;

        /// <summary>
        /// Bytes of the container that have no buffer yet; each AddContinue draws the next buffer's
        /// size from this count.
        /// </summary>
        int leftLength;
        /// <summary>
        /// The buffer currently being filled, first data and then each continuation; offset is the
        /// write position inside it.
        /// </summary>
        byte[] buffer;

        int offset;

        /// <summary>
        /// Total size of the picture store including its own 8-byte header, computed by
        /// InitBseContainer.
        /// </summary>
        uint _bseContainerLength;
        /// <summary>
        /// Used length of each closed buffer in order, with the first entry for data; null while no
        /// buffer has been closed.
        /// </summary>
        internal ArrayList LengthList;

        internal MSODrawingGroupRecord(WorksheetCollection sheets, int headerSize)
        {

            Identifier = 0xeb;
            this.sheets = sheets;
            maxDataLength = (short)(8224 - headerSize);
        }

        internal ArrayList ContinueList
        {
            get { return continueList; }
        }

        /// <summary>
        /// Turns every image in the pool into a BSE, converting RefImage entries with ToBse. It
        /// sums 8 header bytes plus Length for each entry, plus 8 for the container; for example,
        /// BSEs of 100 and 50 bytes give 174. A missing or empty pool returns early and leaves the
        /// list and length unchanged.
        /// </summary>
        private void InitBseContainer()
        {
            Aspose.Cells.Drawing.ImagePool imagePool = dggContainer.m_ImagePool;
            if (imagePool == null || imagePool.Count == 0) return;

            bseContainer = new System.Collections.Generic.List<BSE>();
            for (int i = 0; i < imagePool.Count; i++)
            {
                Aspose.Cells.MsoDrawing.AbstractRefImage ari = imagePool[i];

                if (ari.IsBse)
                    bseContainer.Add((BSE)ari);
                else
                {
                    RefImage refImage = (RefImage)ari;
                    bseContainer.Add(refImage.ToBse());
                }
            }

            uint length = 0;
            foreach (BSE bse in bseContainer)
            {
                length += 8 + bse.Length;
            }
            _bseContainerLength = length + 8;
        }
        /// <summary>
        /// Sets a given a MsoDrawingGroup record and construct a given a container record
        /// </summary>
        /// <param name="dggContainer"></param>
        internal void SetDggContainer(Aspose.Cells.MsoDrawing.DggContainer dggContainer)
        {
            this.dggContainer = dggContainer;

            InitBseContainer();

            // Total size is the header plus 8 bytes for the container's own header. When that
            // exceeds maxDataLength, the first buffer is full size and the rest waits in
            // leftLength; for example, 10000 bytes with a limit of 8220 leaves 1780.
            int valueLength = (int)(dggContainer.HeaderLength + _bseContainerLength);
            leftLength = valueLength + 8;
            offset = 0;
            if (valueLength + 8 > maxDataLength)
            {
                this.Length = maxDataLength;
                continueList = new ArrayList();
                leftLength -= Length;
            }
            else
            {
                this.Length = (short)(valueLength + 8);
                this.leftLength = 0;
            }
            data = new byte[Length];
            this.buffer = data;
            //DggContainer Header
            buffer[offset] = 0x0F;
            buffer[offset + 2] = 0x00;    //rh.recType
            buffer[offset + 3] = 0xf0;

            // recLen counts only the content after this 8-byte header.
            System.Array.Copy(System.BitConverter.GetBytes(valueLength), 0, buffer, offset + 4, 4);
            offset += 8;

            //add dgg
            SetDgg(dggContainer.Dgg);
            SetBseContainer();

            // Parts the container holds beyond the Dgg and picture store are copied as raw bytes;
            // when there are none, a fixed default block is written instead.
            ArrayList innerList = this.dggContainer.GetInternalUnknownList();
            if (innerList == null || innerList.Count == 0)
            {
                byte[] tmp = {
                    //按照xls文件里最后一个结构写入。
                    0x33, 0x00, 0x0B, 0xF0, 0x12, 0x00, 0x00, 0x00, 0xBF, 0x00, 0x08, 0x00, 
                    0x08, 0x00, 0x81, 0x01, 0x09, 0x00, 0x00, 0x08, 0xC0, 0x01, 0x40, 0x00, 
                    0x00, 0x08, 0x40, 0x00, 0x1E, 0xF1, 0x10, 0x00, 0x00, 0x00, 0x0D, 0x00, 
                    0x00, 0x08, 0x0C, 0x00, 0x00, 0x08, 0x17, 0x00, 0x00, 0x08, 0xF7, 0x00, 
                    0x00, 0x10 };
                SetData(tmp);
            }
            else
            {
                foreach (byte[] arr in innerList)
                {
                    SetData(arr);
                }
            }
            // Dropping the buffer reference ends writing; the filled bytes remain in data and
            // continueList.
            buffer = null;
        }
        /// <summary>
        /// Sets the bse container.
        /// </summary>
        internal void SetBseContainer()
        {
            //write bseContainer
            if (bseContainer == null || bseContainer.Count == 0) return;


            // The store header packs 0x0F in the low four bits and the BSE count above them, so 3
            // entries give 0x3F. Its recLen excludes the header itself.
            byte[] tmp = new byte[8];
            //Header
            ushort value = 0x0f;

            //fOptions
            value |= (ushort)(bseContainer.Count << 4);
            System.Array.Copy(System.BitConverter.GetBytes(value), 0, tmp, 0, 2);   // fOptions
            tmp[2] = 0x01; // BSECONTAINER.rh.recType
            tmp[3] = 0xF0;

            System.Array.Copy(System.BitConverter.GetBytes(_bseContainerLength - 8), 0, tmp, 4, 4); // BSECONTAINER.rh.recLen
            SetData(tmp);
            foreach (BSE bse in bseContainer)
            {
                // Each entry writes its header bytes and then, if present, the blip content; both
                // go through SetData, so an entry may span buffers.
                tmp = new byte[bse.HeaderLength + 8];
                bse.SetHeader(tmp);
                SetData(tmp);
                if (bse.Blip != null && bse.Blip.Content != null)
                    SetData(bse.Blip.Content);
            }
        }
        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="tmp">The TMP.</param>
        internal void SetData(byte[] tmp)
        {
            // Copies tmp in pieces: each pass fills as much of the current buffer as fits, and
            // when the buffer runs out AddContinue opens the next and the loop resumes. For
            // example, with a 100-byte buffer at offset 90 and 25 bytes to copy, 10 go to this
            // buffer and 15 to the next, ending at offset 15.
            int length = 0;
            int maxLength = 0;
            bool flag = false;
            do
            {
                maxLength = tmp.Length - length;
                if (maxLength > buffer.Length - offset)
                {
                    maxLength = buffer.Length - offset;
                    flag = true;
                }
                else
                {
                    flag = false;
                }
                System.Array.Copy(tmp, length, buffer, offset, maxLength);
                length += maxLength;
                if (flag)
                {
                    offset = this.buffer.Length;
                    AddContinue();
                    continue;
                }
                offset += maxLength;
                // Ending exactly on the buffer end also switches buffers now, so the next write
                // starts in a fresh one.
                if (offset == this.buffer.Length)
                {
                    AddContinue();
                }
                break;
            } while (true);
        }
        /// <summary>
        /// Sets the DGG.
        /// </summary>
        /// <param name="dgg">The DGG.</param>
        internal void SetDgg(Aspose.Cells.MsoDrawing.Dgg dgg)
        {
            //Header
            buffer[offset + 2] = 0x06;    //rh.recType
            // The 8-byte header and four 4-byte fields go straight into the current buffer; only
            // the FIDCL loop below checks for room.
            buffer[offset + 3] = 0xf0;

            System.Array.Copy(System.BitConverter.GetBytes(dgg.Length), 0, buffer, offset + 4, 4);
            offset += 8;

            System.Array.Copy(System.BitConverter.GetBytes(dgg.FDGG.MaxShapeID), 0, buffer, offset, 4);
            offset += 4;

            // This field stores one more than the number of FIDCL entries.
            System.Array.Copy(System.BitConverter.GetBytes(dgg.FIDCLs.Count + 1), 0, buffer, offset, 4);
            offset += 4;

            System.Array.Copy(System.BitConverter.GetBytes(dgg.FDGG.ShapesSaved), 0, buffer, offset, 4);
            offset += 4;

            System.Array.Copy(System.BitConverter.GetBytes(dgg.FDGG.TotalDrawingSaved), 0, buffer, offset, 4);
            offset += 4;

            foreach (FIDCL item in dgg.FIDCLs)
            {
                System.Array.Copy(System.BitConverter.GetBytes(item.DGID), 0, buffer, offset, 4);
                System.Array.Copy(System.BitConverter.GetBytes(item.SPIDUSED), 0, buffer, offset + 4, 4);
                offset += 8;
                // After each 8-byte pair, a buffer with fewer than 8 bytes left is closed so that
                // no pair is split across records. AddContinue returns the unused tail to
                // leftLength.
                if (offset == buffer.Length || offset + 8 > buffer.Length)
                {
                    AddContinue();
                }
            }
        }
        /// <summary>
        /// Closes the current buffer: any unused tail is added back to leftLength and the used
        /// length goes to LengthList. Unless nothing remains, a new buffer of at most maxDataLength
        /// is then allocated and appended to continueList. For example, 1780 bytes left with a
        /// limit of 8220 gives one 1780-byte buffer and leftLength 0.
        /// </summary>
        internal void AddContinue()
        {
            if (offset < buffer.Length)
            {
                this.leftLength += (buffer.Length - offset);
            }

            if (LengthList == null)
            {
                LengthList = new ArrayList();
            }
            LengthList.Add(offset);

            if (leftLength == 0)
            {
                return;
            }
            if (leftLength <= maxDataLength)
            {
                buffer = new byte[leftLength];
                leftLength = 0;
            }
            else
            {
                buffer = new byte[maxDataLength];
                leftLength -= maxDataLength;
            }
            continueList.Add(buffer);
            offset = 0;
        }

        internal override void WriteRecord(DataOutStream stream)
        {
            // When split, the first header length comes from LengthList[0]. Each continuation uses
            // its filled length from LengthList, or its buffer length when it has none.
            int length = LengthList == null ? Length : (int)LengthList[0];
            stream.WriteShort(Identifier);
            stream.WriteShort((short)length);
            stream.WriteData(data, length);

            if (continueList != null)
            {
                for (int i = 0; i < continueList.Count; i++)
                {
                    byte[] buffArray = (byte[])this.continueList[i];

                    if (i + 1 < LengthList.Count)
                        length = (int)LengthList[i + 1];
                    else
                        length = buffArray.Length;

                    // 0x3C is the BIFF CONTINUE record id.
                    stream.WriteShort(0x3c);
                    stream.WriteShort((short)length);
                    stream.WriteData(buffArray, length);
                }
            }
        }
    }
}
