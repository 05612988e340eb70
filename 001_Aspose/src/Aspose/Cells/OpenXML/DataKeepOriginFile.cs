/*
 * Keeps the original package as a ZipFile. On Close it rebuilds the archive in memory from only
 * the entries not marked as processed.
 */
using Aspose.Cells.Zip;
using System;
using System.Collections;
using System.IO;

namespace Aspose.Cells.OpenXML
{
    internal class DataKeepOriginFile
    {
        internal ZipFile zFile = null;
        internal void LoadData(System.IO.Stream s)
        {
            this.zFile = ZipFile.Read(s);
        }
        /// <summary>
        /// Returns null when the source has no ReadStream. Otherwise it rewinds that stream and
        /// copies all of it into memory, so the result no longer reads from the source stream.
        /// </summary>
        public static ZipFile ToMemoryZipFile(ZipFile src)
        {
            Stream s = src.ReadStream;
            if (s == null)
            {
                return null;
            }
            s.Seek(0, SeekOrigin.Begin);
            MemoryStream memoryStream = CustomImplementationFactory.Instance.CreateMemoryStream((int)s.Length);
            Aspose.Cells.Internal.Porting.PalStreamUtil.CopyStream(s, memoryStream);
            memoryStream.Position = 0;
            ZipFile zf = ZipFile.Read(memoryStream);
            return zf;
        }
        internal bool Close(System.Collections.Hashtable processedEntries)
        {
            // A null map leaves the archive unchanged. An empty map copies it whole into memory,
            // and only if that copy yields null does the code fall through to rebuilding.
            if (processedEntries == null)
            {
                return true;
            }
            if (processedEntries.Count < 1)
            {
                ZipFile zf = ToMemoryZipFile(zFile);
                if (zf != null)
                {
                    this.zFile = zf;
                    return true;
                }
            }

            MemoryStream tmp = CustomImplementationFactory.Instance.CreateMemoryStream();
            ZipOutputStream zos = new ZipOutputStream(tmp);

            zos.CompressionLevel = CompressionLevel.BestSpeed;

            System.Collections.IEnumerator en = this.zFile.GetEnumerator();
            bool compressed = false;
            while (en.MoveNext())
            {
                ZipEntry ze = (ZipEntry)en.Current;
                // Keys are entry names; each remaining entry is recompressed at BestSpeed into the
                // new archive.
                if (processedEntries.ContainsKey(ze.Name))
                {
                    continue;
                }
                compressed = true;
                zos.PutNextEntry(ze.Name);
                ZipHelper.ReadEntryToStream(this.zFile, ze, zos);
            }
            // The original is closed before the result is checked, so after a false return zFile
            // refers to a closed archive.
            this.zFile.Close();

            // False means every entry was processed and nothing was kept.
            if (!compressed)
            {
                return false;
            }
            zos.Flush();
            zos.Finish();
            tmp.Position = 0;

            this.zFile = ZipFile.Read(tmp);
            return true;
        }
    }
}
