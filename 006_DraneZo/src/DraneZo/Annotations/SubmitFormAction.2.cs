using System;
using System.Linq;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Defines a form that need to be submit.
    /// </summary>
    public sealed class SubmitFormAction: PdfAction
    {
        /// <summary>
        /// Flag2: This bit determines whether the fields are exported or imported.
        /// </summary>
        public const int Exclude = 1;

        /// <summary>
        /// Flag3: If this bit is set, importing propagates into all of the form's fields.
        /// </summary>
        public const int IncludeNoValueFields = 2;

        /// <summary>
        /// Flag4, Export format If this bit is set, field data is submitted.
        /// </summary>
        public const int ExportFormat = 4;

        /// <summary>
        /// Flag5. Get method. This bit specifies how the submission data is encoded.
        /// </summary>
        public const int GetMethod = 8;

        /// <summary>
        /// Flag6, (ISO 32000) Submit coordinates. If this bit is set, cursor coordinates of the mouse are sent.
        /// </summary>
        public const int SubmitCoordinates = 16;

        /// <summary>
        /// Flag7. Xfdf. If this bit is set, field is submitted as XFDF.
        /// </summary>
        public const int Xfdf = 32;

        /// <summary>
        /// Flag8, (ISO 32000) Include append saves. If this bit is set, the XFDF shall include
        /// changes made since the last save of the PDF file. 
        /// </summary>
        public const int IncludeAppendSaves = 64;

        /// <summary>
        /// Flag9, (ISO 32000) Include annotations. If this bit is set, the XFDF shall include annotations.
        /// </summary>
        public const int IncludeAnnotations = 128;

        /// <summary>
        /// Flag10, (ISO 32000) Submit PDF. If this bit is set, the full PDF file is submitted.
        /// </summary>
        public const int SubmitPdf = 256;

        /// <summary>
        /// Flag11, (ISO 32000) If this bit is set, in an Xfdf file the field values are output using the
        /// u- form syntax and dates follow the PDF date format. 
        /// </summary>
        public const int CanonicalFormat = 512;

        /// <summary>
        /// Flag12, (ISO 32000) If this bit is set, in an Xfdf file annotations in the exported FDF that
        /// are not included in Annots shall be marked with a Delete Xfdf tag.
        /// </summary>
        public const int ExclNonUserAnnots = 1024;

        /// <summary>
        /// Flag13, (ISO 32000) If this bit is set, keys belonging to form fields shall not be included in an
        /// XFDF file.
        ///  </summary>
        public const int ExclFKey = 2048;

        /// <summary>
        /// Flag14, (ISO 32000) If this bit is set, in an Xfdf file annotations belonging to pages named in
        /// the exported FDF shall be marked with an embedded Xfdf tag. 
        /// </summary>
        public const int EmbedForm = 8192;                    

        /// <summary>
        /// This is the fallback returned when the dictionary holds no flags entry; the setter keeps
        /// it in step.
        /// </summary>
        private int flags = 0;

        // Underlying values.
        private FileSpecification url = null;

        /// <summary>
        /// This wraps an existing action dictionary as given; unlike the public constructor, it
        /// adds no name entry.
        /// </summary>
        internal SubmitFormAction(INamedNodeCollection actionDictionary)
        {
            Initialize(actionDictionary);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubmitFormAction"/> class.
        /// </summary>
        public SubmitFormAction()
        {
            // A new action gets its dictionary from the shared container instance.
            INodeContainer container = ServiceHost2.GetInstance();
            Initialize(new PdfDictionary(container));
            // Only newly created actions receive this name entry.
            GetActionDictionary().Add(StringTable5.Lookup(-844883875), new PdfName(StringTable5.Lookup(-844182597)));
        }

        /// <summary>
        /// Gets or sets the flags, that configure the operation of specific actions.
        /// </summary>
        /// <value>Flags, that configure the operation of specific actions.</value>
        public int Flags
        {
            get
            {
                // The dictionary entry takes precedence over the field and is converted with
                // ToInt.
                if (GetActionDictionary().GetItems()[StringTable5.Lookup(-845038964)] != null)
                    return GetActionDictionary().GetItems()[StringTable5.Lookup(-845038964)].ToNumber().ToInt();
                else
                    return flags;
            }

            // The value is a bit mask of the constants above, e.g. Xfdf | IncludeAnnotations = 32
            // + 128 = 160.
            set
            {
                if (GetActionDictionary() != null)
                    GetActionDictionary().GetItems().Set(StringTable5.Lookup(-845038964), new PdfNumber((double)value));

                flags = value;
            }
        }

        /// <summary>
        /// Gets or sets the URL , that will be used for sending form data settings near. It is possible to submit form to the ASP- page,
        /// located in the particular web-site.
        /// </summary>
        /// <value>Remote URL.</value>
        public FileSpecification Url
        {
            get
            {
                // The URL is read from the dictionary only while the field is null, so later
                // dictionary changes are not seen.
                if (url == null && GetActionDictionary() != null && GetActionDictionary().GetItems()[StringTable5.Lookup(-844882035)] != null)
                {
                    PdfObject o = GetActionDictionary().GetItems()[StringTable5.Lookup(-844882035)];
                    // An indirect reference is resolved first; only a dictionary yields a
                    // FileSpecification, and any other kind leaves the result null.
                    if (o.IsReference())
                    {
                        o = o.AsReference().GetValue();
                    }
                    if (o.IsDictionary())
                    {
                        url = new FileSpecification(o);
                    }
                }
                return url;
            }

            set
            {
                // Both the field and the dictionary entry are set; the entry holds what ToAction
                // builds for this action dictionary.
                url = value;
                if (GetActionDictionary() != null)
                    GetActionDictionary().GetItems().Set(StringTable5.Lookup(-844882035), value != null ? value.ToAction(GetActionDictionary()) : null);
            }
        }
    }
}
