/*
 * Turns a PDF file into numbered PNG page images by building a Ghostscript command line and
 * running the executable hidden, waiting for it to finish. The properties hold the render settings
 * and tidy each value as it is set. Setting PDFFile also resets the output folder to the PDF's own
 * folder, or to a temp folder, so RenderTo must be set after PDFFile to take effect. RenderImages
 * reads the backing fields directly and returns the expected path of the first page image, or the
 * PDF path itself when rendering cannot be started.
 */
using System;
using System.Diagnostics;
using System.Text;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace KHPreviewControl
{
    class PDFRendering
    {
        /// <summary>
        /// Source PDF path, passed as the last Ghostscript argument and returned unchanged whenever
        /// RenderImages cannot start rendering.
        /// </summary>
        string msFileDoc;
        string msRenderTo;
        string msPaperSize;
        int mnResolution;
        /// <summary>
        /// The constructor leaves this at 0, which RenderImages treats as "no page range", so the
        /// whole document is rendered.
        /// </summary>
        int mnFirstPage;
        int mnLastPage;
        /// <summary>
        /// Index 0 to 3 that RenderImages maps to a PNG device, from monochrome up to 24-bit
        /// colour.
        /// </summary>
        int mnColourDepth;
        string msPassword;

        public string Password
        {
            get
            {
                return msPassword;
            }

            set
            {
                // Null is stored as "" because RenderImages compares against the empty string to
                // decide whether to send -sPDFPassword.
                if (string.IsNullOrEmpty(value))
                    msPassword = "";
                else
                    msPassword = value;
            }
        }

        public string RenderTo
        {
            get
            {
                return msRenderTo;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                    msRenderTo = "";
                else
                    msRenderTo = value;
            }
        }

        public int FirstPage
        {
            get
            {
                return mnFirstPage;
            }

            set
            {
                if (value < 1)
                    value = 1;
                mnFirstPage = value;
                // Raising the first page drags the last page along, e.g. LastPage 3 then FirstPage
                // = 5 gives the range 5 to 5.
                if (mnFirstPage > mnLastPage)
                {
                    mnLastPage = mnFirstPage;
                }
            }
        }

        public int LastPage
        {
            get
            {
                return mnLastPage;
            }

            set
            {
                if (value < 1)
                {
                    mnLastPage = value;
                }

                // Unlike FirstPage, values below 1 are stored as given.
                mnLastPage = value;
                // Lowering the last page below the first pulls the first page down, e.g. FirstPage
                // 5 then LastPage = 2 gives 2 to 2.
                if (mnFirstPage > mnLastPage)
                {
                    mnFirstPage = mnLastPage;
                }
            }
        }

        public int Resolution
        {
            get
            {
                // The getter also repairs a non-positive field, so reads never return less than 1.
                if (mnResolution < 1)
                    mnResolution = 300;
                return mnResolution;
            }

            set
            {
                if (value < 1)
                    value = 300;
                mnResolution = value;
            }
        }

        public int ColourDepth
        {
            get
            {
                return mnColourDepth;
            }

            set
            {
                // Out-of-range values fall back to 2, e.g. 7 becomes 2 and renders with png256.
                switch (value)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        {
                            mnColourDepth = value;
                            break;
                        }

                    default:
                        {
                            mnColourDepth = 2;
                            break;
                        }
                }
            }
        }

        public string PaperSize
        {
            get
            {
                if (string.IsNullOrEmpty(msPaperSize))
                    msPaperSize = "a4";
                return msPaperSize;
            }

            set
            {
                try
                {
                    if (string.IsNullOrEmpty(value))
                        msPaperSize = "a4";
                    else
                        msPaperSize = value;
                }
                catch (Exception e)
                {
                    // The exception is recorded in the Visual Basic Err state and cleared again,
                    // so it is swallowed and the paper size falls back to a4.
                    ProjectData.SetProjectError(e);
                    Exception ex = e;
                    msPaperSize = "a4";
                    ProjectData.ClearProjectError();
                }
            }
        }

        public string PDFFile
        {
            get
            {
                return msFileDoc;
            }

            set
            {
                msFileDoc = value;
                msRenderTo = "";
                try
                {
                    // Keeps everything before the last backslash, e.g. C:\docs\a.pdf gives
                    // C:\docs. With no backslash, LastIndexOf returns -1 and Substring throws. A
                    // null path throws too. Either way the catch leaves msRenderTo empty.
                    msRenderTo = msFileDoc.Substring(0, msFileDoc.LastIndexOf(@"\"));
                }
                catch (Exception e)
                {
                    ProjectData.SetProjectError(e);
                    Exception ex = e;
                    ProjectData.ClearProjectError();
                }

                // An empty folder, including one from a path like \a.pdf where the last backslash
                // is at index 0, is replaced by a new temp folder.
                if (Operators.CompareString(msRenderTo, "", false) == 0)
                    msRenderTo = Globals.CreateATempFolder(false);
            }
        }

        /// <summary>
        /// Wraps a value in double quotes for a Windows command line. Backslashes are counted and
        /// emitted only when the next character shows whether they need escaping.
        /// </summary>
        static string QuoteArgument(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? "")
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                // Backslashes in front of a quote are doubled and one more escapes the quote, e.g.
                // a\"b becomes "a\\\"b".
                if (c == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                sb.Append(c);
                backslashes = 0;
            }

            // Trailing backslashes are doubled so they do not escape the closing quote, e.g.
            // C:\dir\ becomes "C:\dir\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        public string RenderImages(string sGuid)
        {
            string sGhostscriptPath = "";

            string sOutputPattern;
            string sRenderFolder;
            string sPageRangeArg;
            if (string.IsNullOrEmpty(sGuid))
                sGuid = "Page";
            string sOutputFileArg, sArguments, sPasswordArg;
            string sDevice;
            // This repeats the ColourDepth mapping. The default case only matters if the field
            // held some other value.
            switch (mnColourDepth)
            {
                case 0:
                    {
                        sDevice = "pngmono";
                        break;
                    }

                case 1:
                    {
                        sDevice = "png16";
                        break;
                    }

                case 2:
                    {
                        sDevice = "png256";
                        break;
                    }

                case 3:
                    {
                        sDevice = "png16m";
                        break;
                    }

                default:
                    {
                        sDevice = "png256";
                        break;
                    }
            }

            sArguments = " -dNOPAUSE -dBATCH -sDEVICE=" + sDevice + " -dGraphicsAlphaBits=4";
            // Each early return hands back the PDF path, so the caller can tell no images were
            // produced.
            if (!RegCode.IsGhostscriptActive())
                return msFileDoc;
            sGhostscriptPath = RegCode.GhostScriptPath();
            if (string.IsNullOrEmpty(sGhostscriptPath))
                return msFileDoc;
            if (string.IsNullOrEmpty(msRenderTo))
                return msFileDoc;
            // Guarantees a separator, e.g. C:\docs becomes C:\docs\ before the file pattern is
            // appended.
            if (Operators.CompareString(Strings.Right(msRenderTo, 1), @"\", false) != 0)
                sRenderFolder = msRenderTo + @"\";
            else
                sRenderFolder = msRenderTo;
            if (string.IsNullOrEmpty(msPaperSize))
                msPaperSize = "a4";
            else
                msPaperSize = msPaperSize;
            string sPaperSizeArg = " -sPAPERSIZE=" + QuoteArgument(msPaperSize);
            // Ghostscript replaces %04d with the page number, e.g. C:\docs\abc_%04d.png yields
            // abc_0001.png, abc_0002.png and so on.
            sOutputPattern = sRenderFolder + sGuid + "_%04d.png";
            sOutputFileArg = " -sOutputFile=\"" + sOutputPattern + "\"";
            // A non-zero first page sends both bounds, e.g. 2 and 4 give -dFirstPage=2
            // -dLastPage=4.
            if (mnFirstPage == 0)
                sPageRangeArg = "";
            else
                sPageRangeArg = " -dFirstPage=" + mnFirstPage.ToString() + " -dLastPage=" + mnLastPage.ToString();
            if (mnResolution < 1)
                mnResolution = 300;
            if (Operators.CompareString(msPassword, string.Empty, false) == 0)
                sPasswordArg = string.Empty;
            else
                sPasswordArg = " -sPDFPassword=" + QuoteArgument(msPassword);
            // Options come before the quoted input file, because Ghostscript applies switches only
            // to files named after them.
            sArguments = sArguments + sOutputFileArg + sPageRangeArg + sPaperSizeArg + sPasswordArg + " -r" + mnResolution.ToString() + " -dQUIET " + "\"" + msFileDoc + "\"";
            try
            {
                System.Diagnostics.ProcessStartInfo ssi = new System.Diagnostics.ProcessStartInfo();
                ssi.FileName = sGhostscriptPath;
                ssi.Arguments = sArguments;
                ssi.CreateNoWindow = true;
                ssi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                System.Diagnostics.Process spi = new System.Diagnostics.Process();
                spi.StartInfo = ssi;
                try
                {
                    // WaitForExit blocks the caller until every page has been written.
                    if (spi.Start())
                        spi.WaitForExit();
                }
                catch (Exception e)
                {
                    // If the process cannot be started, the PDF path is returned, the same as the
                    // early exits.
                    ProjectData.SetProjectError(e);
                    ProjectData.ClearProjectError();
                    spi.Dispose();
                    return msFileDoc;
                }

                try
                {
                    spi.Close();
                }
                catch (Exception e)
                {
                    ProjectData.SetProjectError(e);
                    ProjectData.ClearProjectError();
                }

                try
                {
                    spi.Dispose();
                }
                catch (Exception e)
                {
                    ProjectData.SetProjectError(e);
                    ProjectData.ClearProjectError();
                }

                spi = null;
                ssi = null;
            }
            catch (Exception e)
            {
                // Failures after the process has started are swallowed, and the first-image path
                // is still returned.
                ProjectData.SetProjectError(e);
                Exception ex2 = e;
                ProjectData.ClearProjectError();
            }

            // The returned path is built from the pattern, e.g. C:\docs\abc_0001.png, and is not
            // checked for existence.
            return sRenderFolder + sGuid + "_0001.png";
        }

        public PDFRendering()
        {
            msFileDoc = "";
            msPassword = string.Empty;
            msPaperSize = "a4";
            mnResolution = 300;
            mnColourDepth = 2;
        }
    }
}
