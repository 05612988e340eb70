using System;
using PdfConversion;
using DorroNix;
using PdfModel;

namespace DraneZo.InteractiveFeatures
{
    /// <summary>
    /// Represents launch action that allows to open a document of a type other than PDF,
    /// or to start an application for which or on which to perform default operation(s).
    /// </summary>
	public sealed class LaunchAction : PdfAction
	{
        /// <summary>
        /// Gets or sets file name that refers to document, application or command, that should be
        /// launched.
        /// </summary>
        public String File
        {
            // Reads the Windows-specific parameters when they are present, and otherwise the
            // action dictionary itself.
            get
            {
                IPdfDictionary dict = GetDictionary();
                if (GetDictionary().ContainsKey("Win"))
                    dict = GetDictionary().GetIndirect("Win").ToDictionary();
                IPdfValue file = dict.GetIndirect("F");
                // F may be a plain string or a file specification dictionary. In a dictionary, UF
                // (the Unicode name) is preferred over F.
                if (file.IsString())
                    return file.ToPdfString().GetString();
                else if (file.ToDictionary() != null)
                {
                    if (file.ToDictionary().ContainsKey("UF"))
                        return PdfDictionaryHelper.GetString(file.ToDictionary(), "UF");
                    else
                        return PdfDictionaryHelper.GetString(file.ToDictionary(), "F");
                }
                else
                    return null;
            }
            // Always writes a plain string, which replaces any file specification dictionary
            // stored under F.
            set
            {
                IPdfDictionary dict = GetDictionary();
                if (GetDictionary().ContainsKey("Win"))
                    dict = GetDictionary().GetIndirect("Win").ToDictionary();
                dict.Update("F", new PdfString((IPdfContext)GetDictionary(), value));
            }
        }


        /// <summary>
        /// Determines whether document should be opened in a new window.
        /// </summary>
        /// <remarks>This setting may be gnored by certain viewer applications.
        /// </remarks>
        public ExtendedBoolean NewWindow
        {
            get
            {
                if (GetDictionary().ContainsKey("NewWindow"))
                {
                    if (GetDictionary().GetIndirect("NewWindow").ToBoolean().GetValue() == false)
                        return ExtendedBoolean.False;
                    else
                        return ExtendedBoolean.True;
                }
                else
                {
                    return ExtendedBoolean.Undefined;
                }
            }
            set
            {
                if (value == ExtendedBoolean.Undefined)
                {
                    GetDictionary().Remove("NewWindow");
                }
                else
                {
                    bool val = value == ExtendedBoolean.True;
                    GetDictionary().Update("NewWindow", new PdfBoolean(val));
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LaunchAction"/> class.
        /// </summary>
        /// <param name="file">A file to be launched.</param>
        public LaunchAction(string file)
        {
            // Uses a new standalone context, which differs from the Document overload that uses
            // the document's own context.
            IPdfContext docImpl = new PdfContext();
            init(docImpl, file);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LaunchAction"/> class.
        /// </summary>
        /// <param name="document">Document interactive feature is to be applied to.</param>
        /// <param name="file">A file to be launched.</param>
        public LaunchAction(Document document, string file)
        {
            IPdfContext docImpl = document.docImpl.GetContext();
            init(docImpl, file);
        }

        void init(IPdfContext docImpl, String file)
        {
            FileSpecification spec = new FileSpecification(file);
            // The specification only names the file to launch, so the file's contents are not
            // embedded.
            spec.IncludeContents = false;
            IPdfDictionary fs = spec.CreateDictionary(docImpl);
            SetDictionary(new PdfDictionary(docImpl));
            GetDictionary().Add("S", new PdfName("Launch"));
            GetDictionary().Add("F", fs);
        }

        internal LaunchAction(IPdfDictionary d) { SetDictionary(d); }
	}
}
