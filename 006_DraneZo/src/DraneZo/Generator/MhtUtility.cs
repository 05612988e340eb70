/*
 * Splits a MIME HTML (MHT) archive into separate files and rewrites the main HTML to point at
 * them, or decodes an MHT stream into one string. The file-based UnpackMHT reads the whole archive
 * as text and cuts it at the multipart boundary. It hands the first body part to MhtHtmlPart for
 * its HTML, asks MhtPart to write each later part to disk, and patches each part's location in
 * that HTML through TryReplaceFilePathToNewLocation before saving the result as UTF-8. The
 * stream-based UnpackMHT buffers the stream with GetContent, picks an encoding through the
 * ExtractEncoding pair, and returns the decoded text without writing any files.
 */
namespace DraneZo.Generator
{
    using System;
    using System.IO;
    using System.Text;


    /// <summary>
    /// Proceesses MHT file and returns HTML file(s).
    /// </summary>
    [System.Obsolete("To convert MHT  to PDF please use code : 'DraneZo.Document doc= new DraneZo.Document(string filename, LoadOptions options);' with  instance of MhtLoadOptions class as second parameter. MhtUtility class will be removed in version DraneZo 9.3")]
    public class MhtUtility
    {
        /// <summary>
        /// Converts MHT
        /// </summary>
        /// <param name="sourceMhtFile">The source MHT file.</param>
        /// <param name="targetFolder">The target folder.</param>
        /// <param name="htmlPartFilesPrefix">The HTML part files prefix.</param>
        /// <param name="sourceEncoding">The source encoding.</param>
        /// <returns>Name of the main HTML file.</returns>
        [System.Obsolete("To convert MHT  to PDF please use code : 'DraneZo.Document doc= new DraneZo.Document(string filename, LoadOptions options);' with  instance of MhtLoadOptions class as second parameter. MhtUtility class will be removed in version DraneZo 9.3")]
        public static string UnpackMHT(string sourceMhtFile, string targetFolder, string htmlPartFilesPrefix, Encoding sourceEncoding)
        {
            string xBoundary, boundaryD;
            int xPartStart;
            MhtPart xPart;
            string xPartLocation, extractedFileLocation;

            // Read all text of source file.
            string xFileText = File.ReadAllText(sourceMhtFile, sourceEncoding);

            // Get boundary.
            xBoundary = "--" + xFileText.Substring(xFileText.IndexOf("boundary") + 10);
            // The boundary is cut at the closing quote, a parameter separator or the end of the
            // header line, whichever comes first.
            xBoundary = xBoundary.Substring(0, xBoundary.IndexOfAny(new char[] { '"', ';', '\r', '\n' }));

            //===== Divide text to parts.
            string[] endMhtBoundaryOfParts = new string[1];
            // The delimiter is "--" plus the boundary value read after the ten characters of
            // `boundary="`. Splitting the whole text on it gives the top-level headers in entry 0,
            // the main HTML part in entry 1, the resource parts after that, and the text following
            // the closing delimiter last.
            endMhtBoundaryOfParts[0] = xBoundary;
            string[] xTextParts = xFileText.Split(endMhtBoundaryOfParts, StringSplitOptions.RemoveEmptyEntries);

            //===== Divide parts to files and create "index file".
            MhtHtmlPart xMainHtmlFile = new MhtHtmlPart(xTextParts[1]);     // First part - HTML file text.
            string xReplacedMainContent = xMainHtmlFile.GetHtmlText(); // HTML text of the main part.
            MhtPartMap xPartMap = new MhtPartMap();

            // Extract other parts
            for (xPartStart = 2; xPartStart < xTextParts.Length - 1; xPartStart++)
            {
                // Only entries 2 through Length-2 are treated as resources, so the trailing text
                // after the closing delimiter is never extracted. The loop index doubles as the
                // part number passed to ExtractPart, so part 2 is extracted with "2".
                xPart = new MhtPart(xTextParts[xPartStart]);
                xPartLocation = xPart.LocationHeader;
                // ExtractPart writes the part under targetFolder using the prefix and part number,
                // and the location it returns replaces the part's original location in the main
                // HTML text.
                extractedFileLocation = xPart.ExtractPart(targetFolder, htmlPartFilesPrefix, xPartStart.ToString());

                // Replace occurences.
                TryReplaceFilePathToNewLocation(ref xReplacedMainContent, xPartLocation, extractedFileLocation);

                xPartMap.Add(xPart.LocationHeader, xPart.PartData);
            }

            // A trailing backslash is appended so that the plain string concatenation below yields
            // a path inside targetFolder.
            if (!targetFolder.EndsWith(@"\")) { targetFolder += @"\"; }

            // The output name is the source file name after its last '/' or '\' plus ".htm". For
            // example, "C:\in\page.mht" with target "D:\out" gives "D:\out\page.mht.htm". Without
            // any separator, LastIndexOfAny returns -1 and the whole source path is used.
            string xCreatedFile = targetFolder + sourceMhtFile.Substring(sourceMhtFile.LastIndexOfAny(new char[] { '/', '\\' }) + 1) + ".htm";
            // Any existing output file is deleted first, and Encoding.UTF8.GetBytes writes the
            // text without a byte-order mark.
            if (File.Exists(xCreatedFile)) { File.Delete(xCreatedFile); }
            File.WriteAllBytes(xCreatedFile, Encoding.UTF8.GetBytes(xReplacedMainContent));
            return xCreatedFile;
        }

        /// <summary>
        /// Replaces every occurrence of one form of the part's location in contentText with
        /// extractedFileLocation. It tries progressively looser forms and stops at the first form
        /// found; if none is found, contentText is left unchanged.
        /// </summary>
        private static void TryReplaceFilePathToNewLocation(ref string contentText, string xPartLocation, string extractedFileLocation)
        {
            if (contentText.IndexOf(xPartLocation) > -1) contentText = contentText.Replace(xPartLocation, extractedFileLocation);
            else
            {
                // Second try: the whole location with backslashes turned into forward slashes.
                string xPathToSearch = xPartLocation.Replace(@"\", "/");
                if (contentText.IndexOf(xPathToSearch) > -1)
                {
                    contentText = contentText.Replace(xPathToSearch, extractedFileLocation);
                    return;
                }

                // Walks each separator in the location and tries the suffix from it, with and
                // without the separator, each also with forward slashes. For "C:\img\a.png" the
                // order is "\img\a.png", "/img/a.png", "img\a.png", "img/a.png", then "\a.png",
                // "/a.png", "a.png". The bare file name is only reached in the final round.
                int xIndex = -1;
                char[] seps = new char[] { '\\', '/' };
                xIndex = xPartLocation.IndexOfAny(seps, 0);
                while (xIndex > -1)
                {
                    xPathToSearch = xPartLocation.Substring(xIndex);
                    if (contentText.IndexOf(xPathToSearch) > -1)
                    {
                        contentText = contentText.Replace(xPathToSearch, extractedFileLocation);
                        return;
                    }
                    xPathToSearch = xPathToSearch.Replace(@"\", "/");
                    if (contentText.IndexOf(xPathToSearch) > -1)
                    {
                        contentText = contentText.Replace(xPathToSearch, extractedFileLocation);
                        return;
                    }
                    xPathToSearch = xPartLocation.Substring(xIndex + 1); if (contentText.IndexOf(xPathToSearch) > -1)
                    {
                        contentText = contentText.Replace(xPathToSearch, extractedFileLocation);
                        return;
                    }
                    xPathToSearch = xPathToSearch.Replace(@"\", "/");
                    if (contentText.IndexOf(xPathToSearch) > -1)
                    {
                        contentText = contentText.Replace(xPathToSearch, extractedFileLocation);
                        return;
                    }
                    // A separator in the last position ends the walk; otherwise the search resumes
                    // just after the current separator.
                    if (xIndex < xPartLocation.Length - 1)
                    {
                        xIndex = xPartLocation.IndexOfAny(seps, xIndex + 1);
                    }
                    else xIndex = -1;
                }
            }
        }

        /// <summary>
        /// Decodes the whole MHT stream into one string without splitting it into parts. The
        /// encoding is chosen in this order: encodingInHttp, then a charset found in the first
        /// block read, then defaultEncoding, then UTF-8.
        /// </summary>
        internal static string UnpackMHT(Stream source, Encoding defaultEncoding, Encoding encodingInHttp)
        {
            // A null or unreadable stream is rejected with ApplicationException before any bytes
            // are read.
            if (source == null)
            {
                throw new ApplicationException("MHT source stream is not set.");
            }
            if (!source.CanRead)
            {
                throw new ApplicationException("Source MHT must be readable.");
            }

            byte[] xFirstChunkOfText;
            byte[] xContent = GetContent(source, out xFirstChunkOfText);
            Encoding xEncoding = ExtractEncoding(xFirstChunkOfText, defaultEncoding, encodingInHttp);
            string xContentText = xEncoding.GetString(xContent);
            return xContentText;
        }

        /// <summary>
        /// Reads the stream to its end in 4096-byte blocks and returns all the bytes.
        /// xFirstChunkOfText receives a copy of the first block for charset detection, or stays
        /// null for an empty stream.
        /// </summary>
        private static byte[] GetContent(Stream source, out byte[] xFirstChunkOfText)
        {
            MemoryStream ms = new MemoryStream();
            try
            {
                xFirstChunkOfText = null;
                byte[] xBuffer = new byte[4096];
                int xReadCount;
                while ((xReadCount = source.Read(xBuffer, 0, xBuffer.Length)) != 0)
                {
                    if (xFirstChunkOfText == null)
                    {
                        // The whole buffer is cloned, so when the first Read returns fewer than
                        // 4096 bytes, the tail of the copy holds the zero bytes of the freshly
                        // created array.
                        xFirstChunkOfText = (byte[])xBuffer.Clone();
                    }
                    ms.Write(xBuffer, 0, xReadCount);
                }
                return ms.ToArray();
            }
            finally
            {
                ((IDisposable)ms).Dispose();
            }
        }

        private static Encoding ExtractEncoding(byte[] first4096Bytes, Encoding defaultEncoding, Encoding encoding)
        {
            Encoding xCurrentEncoding;
            // An explicitly given encoding skips detection entirely. UTF-8 is the final fallback
            // when detection and defaultEncoding both give null.
            if (encoding != null)
            {
                xCurrentEncoding = encoding;
            }
            else
            {
                xCurrentEncoding = ExtractEncoding(first4096Bytes);
                if (xCurrentEncoding == null)
                {
                    xCurrentEncoding = defaultEncoding;
                }
            }
            if (xCurrentEncoding == null)
            {
                xCurrentEncoding = Encoding.UTF8;
            }
            return xCurrentEncoding;
        }

        /// <summary>
        /// Extracts the encoding.
        /// </summary>
        /// <param name="first4096Bytes">The first 4096 bytes.</param>
        /// <returns>Detected encoding if it is possible to detect or <c>null</c> if it is impossible.</returns>
        private static Encoding ExtractEncoding(byte[] first4096Bytes)
        {
            // Any failure below is swallowed and yields null. This covers a null buffer, no line
            // feed after the charset value, and a name that GetEncoding does not know.
            Encoding xEncoding = null;
            try
            {
                string headBlock = Encoding.ASCII.GetString(first4096Bytes);
                if (headBlock.Contains("charset="))
                {
                    // For the input charset="utf-8"\r\n, the offset of 7 stops just before the
                    // '='. The trims then strip spaces, that '=' and the opening quote, giving
                    // utf-8"\r\n. Cutting at the first '\n' and trimming the trailing quote, space
                    // and '\r' leaves "utf-8".
                    string xEncodingStr = headBlock.Substring(headBlock.IndexOf("charset=") + 7);
                    xEncodingStr = xEncodingStr.TrimStart();
                    xEncodingStr = xEncodingStr.TrimStart(new char[] { '=' });
                    xEncodingStr = xEncodingStr.TrimStart();
                    xEncodingStr = xEncodingStr.TrimStart(new char[] { ' ', char.ConvertFromUtf32(34)[0], '\'' });
                    xEncodingStr = xEncodingStr.Substring(0, xEncodingStr.IndexOf("\n"));
                    xEncodingStr = xEncodingStr.TrimEnd(new char[] { ' ', char.ConvertFromUtf32(34)[0], '\'', '\r' });
                    xEncoding = Encoding.GetEncoding(xEncodingStr);
                }
            }
            catch { }
            return xEncoding;
        }
    }
}
