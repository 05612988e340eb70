using System;
using System.Linq;

namespace DraneZo.Annotations
{
    /// <summary> 
    /// Represents the Submit Forms Action. Send data to a uniform
    /// resource locator (URL). The data format for submission can be FDF or HTML
    /// (or PO).
    /// Is a subtype of <see cref="DraneZo.PdfAction"/> class. 
    /// </summary>
    public sealed class SubmitFormAction : PdfAction
    {
        /// <summary> If set, exclude all the properties selected in <see cref="ExportFormatAction.Fields"/>
        /// and submit all those that are not included.
        /// </summary>
        /// <seealso cref="ExportFormatAction.Fields"/>
        public const int Exclude = 1;

        /// <summary>
        /// If set, include no property that has a null value being submitted.
        /// </summary>
        public const int IncludeNoValueFields = 2;

        /// <summary> If unset, submit field values in HTML format  
        /// (URL encoded version of the PDF's
        /// name-value pair format). If set, submit value in FDF format. 
        /// </summary>
        public const int ExportFormat = 4;

        /// <summary> If unset, submit using method HTTP POST.
        /// If set, submit using method HTTP GET.
        /// </summary>
        public const int GetMethod = 8;

        /// <summary>
        /// Indicates that field name selection is on the basis of form property,
        /// not field name.
        /// </summary>
        public const int SubmitCoordinates = 16;

        /// <summary> If set, submit form fields to 
        /// FormPropertyUtility.FIELDS_XFDF_FORMAT format.
        /// This flag is ignored unless <see cref="ExportFormat"/> flag is set.
        /// </summary>
        public const int Xfdf = 32;

        /// <summary>
        /// Include document updates since the
        /// last time the document was saved.
        /// </summary>
        public const int IncludeAppendSaves = 64;

        public const int IncludeAnnotations = 128;

        /// <summary> If set, submit the complete document as PDF. This value
        /// excludes all other fields from being submitted in FDF.
        /// </summary>
        public const int SubmitPdf = 256;

        /// <summary> If set, submit field values in XML data packet and use
        /// XFA DTD conventions.
        /// </summary>
        public const int CanonicalFormat = 512;

        /// <summary> If set, exclude non-user annotations. </summary>
        public const int ExclNonUserAnnots = 1024;

        /// <summary> If set, exclude field dictionaries whose keys is F key. </summary>
        public const int ExclFKey = 2048;
        public const int EmbedForm = 8192;

        /// <summary>
        /// This field is used only when there is no action dictionary or it has no "Flags" entry.
        /// </summary>
        private int flags = 0; // none

        private FileSpecification url;

        internal SubmitFormAction(INamedValueMap dict)
        {
            SetXObject(dict);
        }

        /// <summary>
        /// Creates new action object.
        /// </summary>
        public SubmitFormAction()
        {
            DocumentContext obj = ServiceContainer4.GetInstance();
            SetXObject(new DictionaryNode(obj));
            GetXAction().SetChild("H", new PathReference("P"));
        }

        /// <summary>
        /// Gets or sets behavior of the action.
        /// This property is a set of values defined by the constants in the <see cref="DraneZo.Annotations.SubmitFormAction"/> class.
        /// </summary>
        public int Flags
        {
            get
            {
                // A stored "Flags" entry always wins over the field.
                if (GetXAction() != null && GetXAction().GetDictionary()["Flags"] != null)
                {
                    return GetXAction().GetDictionary()["Flags"].GetSm().IntValue();
                }

                return flags;
            }

            set
            {
                // Without an action dictionary the value lives only in the field; otherwise both
                // are updated so the getter agrees.
                GetXAction()?.GetDictionary().AddChild("Flags", new NumericValue4((double)value));
                flags = value;
            }
        }

        /// <summary>
        /// Gets or sets the url to the file, used to submit the form. Should be set before the action is added the shapes catalog to the field annotation.
        /// After the action was added, playing with stream will effect on submit action behavior in the field.
        /// </summary>
        public FileSpecification Url
        {
            get
            {
                // The FileSpecification is built once and cached; later edits to the "F" entry are
                // not seen unless Url is set again.
                if (url == null && GetXAction() != null && GetXAction().GetDictionary()["F"] != null)
                {
                    IStreamObject dict = GetXAction().GetDictionary()["F"];
                    if (dict.HasWav())
                    {
                        dict = dict.GetWav().GetKey();
                    }
                    // If HasOsu fails, url stays null and the lookup repeats on each get.
                    if (dict.HasOsu())
                    {
                        url = new FileSpecification(dict);
                    }
                }
                return url;
            }
            set
            {
                // The cache is assigned before the "F" entry is written, so the getter returns
                // this same object.
                url = value;
                if (value != null)
                {
                    GetXAction()?.GetDictionary().AddChild("F", value.MakeFileSpecification(GetXAction()));
                }
                else
                {
                    GetXAction()?.GetDictionary().RemoveChild("F");
                }
            }
        }
    }
}
