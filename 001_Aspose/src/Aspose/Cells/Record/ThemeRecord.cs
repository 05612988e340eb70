/*
 * Holds a theme record whose body is a 16-byte header followed by a zip package built in memory.
 * Write copies every file entry of the built-in 2007 theme package and adds
 * theme/theme/theme1.xml, generated from the workbook. It then stores the zip after the header,
 * with an optional version at offset 12. WriteRecord emits the 4-byte id/length header and the
 * body, and emits nothing while Length is 0.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Xls;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;


namespace Aspose.Cells.Record
{
    internal class ThemeRecord : BIFFRecord
    {
        /// <summary>
        /// 初始化新实例
        /// </summary>
        internal ThemeRecord()
        {
            this.Identifier = 0x0896;
        }

        /// <summary>
        /// 初始化新实例
        /// </summary>
        /// <param name="themeVersion">主题使用的xp版本号.</param>
        internal ThemeRecord(int themeVersion)
        {
            this.Identifier = 0x0896;
            this.Length = 16;
            data = new byte[16];
            // Bytes 0 and 1 repeat the record id 0x0896 in little-endian order; the version goes
            // at offset 12 and the rest stays zero.
            data[0] = 0x96;
            data[1] = 0x08;
            Array.Copy(BitConverter.GetBytes(themeVersion), 0, data, 12, 4);
        }

        /// <summary>
        /// Opens the named entry stamped with the current time. The returned writer writes indented
        /// UTF-8 XML straight into the zip stream, so it must be flushed before the stream is
        /// finished.
        /// </summary>
        static XmlTextWriter CreateXmlWriter(string entryName, ZipOutputStream s)
        {
            ZipEntry entry = s.PutNextEntry(entryName);
            entry.DateTime = DateTime.Now;
            XmlTextWriter xmlTempWriter = new XmlTextWriter(s, System.Text.Encoding.UTF8);
            xmlTempWriter.Formatting = Formatting.Indented;
            return xmlTempWriter;
        }

        private void DoCopy(ZipFile _zFile, ZipOutputStream s)
        {
            System.Collections.IEnumerator enumerator = _zFile.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ZipEntry e = (ZipEntry)enumerator.Current;

                // Directory entries are skipped; each file entry is copied under its own name.
                if (e.IsDirectory)
                {
                    continue;
                }

                ZipHelper.ReadEntryToStream(_zFile, e, s, e.Name);
            }
        }

        /// <summary>
        /// 填写record数据
        /// </summary>
        /// <param name="workbook">excel文件.</param>
        /// <param name="themeVersion">This theme saved version</param>
        internal void Write(Workbook workbook, int themeVersion)
        {
            MemoryStream dd = new MemoryStream();
            ZipOutputStream s = new ZipOutputStream(dd);
            MemoryStream tempSo = new MemoryStream();
            byte[] preloadTheme = Aspose.Cells.Internal.Porting.PalResourceUtil.GetTheme2007();
            tempSo.Write(preloadTheme, 0, preloadTheme.Length);
            tempSo.Seek(0, SeekOrigin.Begin);

            ZipFile _zFile = ZipFile.Read(tempSo);

            DoCopy(_zFile, s);
            XmlTextWriter utw = CreateXmlWriter("theme/theme/theme1.xml", s);
            ExpTheme theme = new ExpTheme(workbook);
            theme.Write(utw);
            utw.Flush();
            s.Finish();

            // A zip longer than 8208 bytes would push the body past 8224, so the method returns
            // before touching Length or data; an 8200-byte zip still fits as an 8216-byte body.
            if (dd.Length + 16 > 8224)
            {
                return;
            }

            Length = (short)(dd.Length + 16);
            data = new byte[Length];
            data[0] = 0x96;
            data[1] = 0x08;
            // With -1, bytes 12 to 15 stay zero.
            if (themeVersion != -1)
            {
                Array.Copy(BitConverter.GetBytes(themeVersion), 0, data, 12, 4);
            }

            Array.Copy(dd.GetBuffer(), 0, data, 16, dd.Length);
        }

        internal void WriteRecord(DataOutStream outStream)
        {
            if (Length == 0) return;
            byte[] recordHeader = new byte[4];
            Array.Copy(BitConverter.GetBytes(Identifier), 0, recordHeader, 0, 2);
            Array.Copy(BitConverter.GetBytes(Length), 0, recordHeader, 2, 2);
            outStream.WriteData(recordHeader);
            outStream.WriteData(data);
        }
    }
}
