/*
 * Keeps an embedded drawing object's settings (locked, printed, automatic fill and line,
 * additional flag, type) together with raw byte blocks. A macro formula is stored as tokens at
 * offset 10 of FtMacro, and further formulas sit at offset 12 of DataList blocks. GetMacroName and
 * SetMacroName convert the macro between text and tokens, turning on AllowInvalidName only for the
 * call. ProcessFormulas lets a handler rewrite or drop each formula, and Copy makes independent
 * copies of the buffers.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.FormulaModel;
using System.Text;
using System.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.MsoDrawing
{
    using System;
    using System.Collections;
    using Aspose.Cells.Drawing;
    using Aspose.Cells.FormulaModel;
    using Aspose.Cells.Internal.Porting;

    internal class MsoDrawingObj
    {
        internal ArrayList DataList;
        private MsoDrawingType m_type;
        private bool m_isLocked;
        internal byte[] FtMacro;
        private bool m_printed;

        private bool m_isAutoFill = true;
        private bool m_isAutoLine = true;
        private bool m_additional = false;

        internal MsoDrawingObj(MsoDrawingType type)
        {
            m_type = type;
            m_isLocked = true;
            m_printed = true;
        }

        internal string GetMacroName(FormulaBuildRelInfo relInfo)
        {
            StringBuilder sb = new StringBuilder(64);
            relInfo.AllowInvalidName = true;
            // The token length comes from the 16-bit value at offset 4, and the tokens are read
            // from offset 10 up to that length.
            relInfo.ConvertToBuffer(FtMacro, 10, 10 + BitConverter.ToInt16(FtMacro, 4), sb);
            relInfo.AllowInvalidName = false;
            // Drops the first character of the converted text; a result of one character or less
            // gives null.
            if (sb.Length > 1)
            {
                return sb.ToString(1, sb.Length - 1);
            }
            return null;
        }

        internal void SetMacroName(FormulaParseRelInfo relInfo, string val)
        {
            relInfo.AllowInvalidName = true;
            byte[] data = relInfo.Parse(val, true);
            relInfo.AllowInvalidName = false;
            // A failed parse leaves the previous macro in place.
            if (data == null) return;
            FtMacro = BuildFtMacroData(data);
        }

        /// <summary>
        /// Lays out 11 + n bytes: byte 0 is 4, bytes 2-3 hold n + 7, bytes 4-5 hold n, the tokens
        /// start at byte 10, and one byte follows them. A 5-byte formula gives a 16-byte buffer
        /// with 12 and 5 in the two length fields.
        /// </summary>
        private static byte[] BuildFtMacroData(byte[] data)
        {
            byte[] buffer = new byte[11 + data.Length];
            buffer[0] = 0x04;
            PalConvertUtil.ToBytes(buffer, 2, (Int16)(data.Length + 7));
            PalConvertUtil.ToBytes(buffer, 4, (Int16)data.Length);
            Array.Copy(data, 0, buffer, 10, data.Length);
            return buffer;
        }

        internal void ProcessFormulas(AbstractFormulaHandler handler)
        {
            if (FtMacro != null)
            {
                if (handler.Process(FtMacro, 10, 10 + BitConverter.ToInt16(FtMacro, 4)))
                {
                    byte[] buf = handler.Result;
                    if (buf == null)
                    {
                        FtMacro = null;
                    }
                    else
                    {
                        FtMacro = BuildFtMacroData(buf);
                    }
                }
                // The handler can stop the scan after the macro, before any DataList block is
                // visited.
                if (handler.Terminate) return;
            }
            if (DataList == null || DataList.Count < 1) return;
            // Walks backwards so removing a block never shifts one not yet visited.
            for (int i = DataList.Count - 1; i >= 0; i--)
            {
                byte[] data = (byte[])DataList[i];
                // Only blocks whose first byte is 0x09 and whose 16-bit value at offset 4 is at
                // least 1 are processed; the token length is then read from offset 6.
                if (data[0] != 0x09) continue;
                int len = BitConverter.ToUInt16(data, 4);
                if (len < 1) continue;
                len = BitConverter.ToUInt16(data, 6);
                if (handler.Process(data, 12, 12 + len))
                {
                    byte[] buf = handler.Result;
                    if (buf == null)
                    {
                        DataList.RemoveAt(i);
                    }
                    else
                    {
                        // Keeps the first 12 bytes, writes the new token length at offset 6,
                        // places the new tokens, then appends any bytes that followed the old
                        // tokens. A 30-byte block with 10 old and 6 new token bytes becomes 26
                        // bytes, with its last 8 bytes moved to offset 18.
                        byte[] newData = new byte[data.Length + buf.Length - len];
                        Array.Copy(data, 0, newData, 0, 12);
                        PalConvertUtil.ToBytes(newData, 6, (short)buf.Length);
                        Array.Copy(buf, 0, newData, 12, buf.Length);
                        if (data.Length > 12 + len)
                        {
                            Array.Copy(data, 12 + len, newData, 12 + buf.Length, data.Length - 12 - len);
                        }
                        DataList[i] = newData;
                    }
                }
                if (handler.Terminate) return;
            }
        }

        internal void RemoveMacro()
        {
            FtMacro = null;
        }

        /// <summary>
        /// Copies the four flags, rebuilds the macro through FormulaCopy.Copy with the given
        /// options, and clones every DataList block. The type and the additional flag keep their
        /// current values.
        /// </summary>
        internal void Copy(MsoDrawingObj source, CopyOptions options)
        {
            m_isLocked = source.m_isLocked;
            m_printed = source.m_printed;
            m_isAutoFill = source.m_isAutoFill;
            m_isAutoLine = source.m_isAutoLine;
            if (source.FtMacro != null)
            {
                byte[] data = new byte[BitConverter.ToInt16(source.FtMacro, 4)];
                Array.Copy(source.FtMacro, 10, data, 0, data.Length);
                data = FormulaCopy.Copy(data, 0, options);
                FtMacro = BuildFtMacroData(data);
            }
            else
            {
                FtMacro = null;
            }
            if (source.DataList != null)
            {
                DataList = new ArrayList();
                foreach (byte[] buff in source.DataList)
                {
                    byte[] tmp = new byte[buff.Length];
                    Array.Copy(buff, 0, tmp, 0, buff.Length);
                    DataList.Add(tmp);
                }
            }
            else
            {
                DataList = null;
            }
        }

        internal bool IsLocked
        {
            get { return m_isLocked; }
            set { m_isLocked = value; }
        }

        internal bool IsPrinted
        {
            get { return m_printed; }
            set { m_printed = value; }
        }

        internal bool IsAutoFill
        {
            get { return m_isAutoFill; }
            set { m_isAutoFill = value; }
        }

        internal bool IsAutoLine
        {
            get { return m_isAutoLine; }
            set { m_isAutoLine = value; }
        }

        internal bool IsAdditional
        {
            get { return m_additional; }
            set { m_additional = value; }
        }

        internal MsoDrawingType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
    }
}
