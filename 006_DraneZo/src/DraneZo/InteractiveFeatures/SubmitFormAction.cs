/*
 * Represents a submit-form action whose dictionary has "S" set to "SubmitForm", with its flag bits
 * under "Flags" and its target under "F". Both properties keep a field next to the entry: Flags
 * prefers the dictionary entry and falls back to the field, while Url reads "F" once into a
 * FileSpecification and then keeps it. Setters update the field and, when a dictionary is
 * attached, the entry.
 */
using DorroNix;
using PdfConversion;
using PdfModel;

namespace DraneZo.InteractiveFeatures
{
    public sealed class SubmitFormAction : PdfAction
    {
        /// <summary>
        /// Each value is a single bit and they are combined with |, so Exclude | GetMethod gives 9
        /// for Flags.
        /// </summary>
        public const int Exclude = 1;

        public const int IncludeNoValueFields = 2;

        public const int ExportFormat = 4;

        public const int GetMethod = 8;

        public const int SubmitCoordinates = 16;

        public const int Xfdf = 32;

        public const int IncludeAppendSaves = 64;

        public const int IncludeAnnotations = 128;

        public const int SubmitPdf = 256;

        public const int CanonicalFormat = 512;

        public const int ExclNonUserAnnots = 1024;

        public const int ExclFKey = 2048;

        public const int EmbedForm = 8192;

        private int flags;

        private FileSpecification url;

        /// <summary>
        /// A "Flags" entry in the dictionary wins over the field; the field is returned only when
        /// the entry is absent.
        /// </summary>
        public int Flags
        {
            get
            {
                if (this.method_0().imethod_18()["Flags"] != null)
                {
                    return this.method_0().imethod_18()["Flags"].imethod_24().imethod_39();
                }
                return this.flags;
            }
            set
            {
                if (this.method_0() != null)
                {
                    this.method_0().imethod_18().imethod_46("Flags", new PdfNumber((double)value));
                }
                this.flags = value;
            }
        }

        /// <summary>
        /// Wraps an existing dictionary without checking its "S" entry.
        /// </summary>
        internal SubmitFormAction(IPdfDictionary dictionary)
        {
            this.method_1(dictionary);
        }

        public FileSpecification Url
        {
            get
            {
                // "F" is dereferenced through imethod_22().imethod_0() when imethod_11 holds and
                // becomes a FileSpecification only when imethod_7 holds; otherwise null is
                // returned and "F" is read again on the next call.
                if (this.url == null && this.method_0() != null && this.method_0().imethod_18()["F"] != null)
                {
                    IPdfValue file = this.method_0().imethod_18()["F"];
                    if (file.imethod_11())
                    {
                        file = (IPdfValue)file.imethod_22().imethod_0();
                    }
                    if (file.imethod_7())
                    {
                        this.url = new FileSpecification(file);
                    }
                }
                return this.url;
            }
            set
            {
                this.url = value;
                if (this.method_0() != null)
                {
                    // A null value removes the "F" entry.
                    if (value != null)
                        this.method_0().imethod_18().imethod_46("F", value.method_4(this.method_0()));
                    else
                        this.method_0().imethod_18().imethod_51("F");
                }
            }
        }

        /// <summary>
        /// Builds its dictionary in its own new PdfContext and sets "S" so the dictionary is
        /// identified as a SubmitForm action.
        /// </summary>
        public SubmitFormAction()
        {
            IPdfContext context = new PdfContext();
            this.method_1(new PdfDictionary(context));
            this.method_0().imethod_50("S", new PdfName("SubmitForm"));
        }
    }
}
