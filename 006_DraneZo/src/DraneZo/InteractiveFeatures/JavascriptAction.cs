using System.Text;
using System.IO;

namespace DraneZo.InteractiveFeatures
{
    /// <summary>
    /// Represents an action that uses JavaScript to perform an interactive task.
    /// </summary>
    public sealed class JavascriptAction : PdfAction
    {
        /// <summary>
        /// Gets or sets the script to execute when the action is performed...
        /// </summary>
        public string Script
        {
            get
            {
                // JS may be stored as a string or as a stream; the stream is read only when no
                // string is found.
                string script = PdfConversion.PdfDictionaryHelper.smethod_0(method_0(), "JS");
                if (script == null)
                {
                    Stream sr = PdfConversion.PdfDictionaryHelper.smethod_2(method_0(), "JS");
                    if (sr != null)
                    {
                        byte[] preamble = new byte[2];
                        sr.Read(preamble, 0, 2);
                        sr.Seek(0, SeekOrigin.Begin);
                        // A leading FE FF byte-order mark means UTF-16 big-endian, so the 2 mark
                        // bytes are skipped; any other content is decoded as ASCII.
                        if (preamble[0] == 0xFE && preamble[1] == 0xFF)
                        {
                            // The stream is cast to MemoryStream; any other stream type throws
                            // here.
                            byte[] data = ((System.IO.MemoryStream)sr).ToArray();
                            return System.Text.Encoding.BigEndianUnicode.GetString(data, 2, data.Length - 2);
                        }
                        else
                            return System.Text.Encoding.ASCII.GetString(((System.IO.MemoryStream)sr).ToArray());

                    }
                    else
                        return null;
                }
                return script;
            }
            set { method_0().imethod_46("JS", new DorroNix.PdfString(method_0(),value)); }
        }
        /// <summary>
        /// Initializes new <see cref="JavascriptAction"/> with desired javascript script.
        /// </summary>
        /// <param name="javaScript">Javascript action</param>
        public JavascriptAction(string javaScript)
        {
            // A new action gets its own context; it is not attached to any document until it is
            // added.
            method_1(new PdfModel.PdfDictionary(new DorroNix.PdfContext()));
            method_0().imethod_50("S", new DorroNix.PdfName("JavaScript"));
            method_0().imethod_50("JS", new DorroNix.PdfString(method_0(), javaScript));
        }
        /// <summary>
        /// Internal API.
        /// </summary>
        internal JavascriptAction(PdfModel.IPdfDictionary obj)
        {
            method_1(obj);
        }
    }

}
