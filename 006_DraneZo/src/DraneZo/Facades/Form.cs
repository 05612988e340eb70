/*
 * Wraps a bound PDF document in a facade that reads, fills, flattens, imports and exports its form
 * fields. It handles both AcroForm widgets and XFA templates and data. Most operations first look
 * a field up with Document.Form.FindWidget and fall back to the XFA template, the datasets or the
 * XFA indexer when the document carries XFA. The XML, FDF, XFDF and JSON imports each clear and
 * refill one shared list of per-field results, which ImportResult hands out as a copy. Source and
 * destination streams live in fields set by the constructors and BindPdf. The parameterless Save
 * writes to the destination (in place when both fields hold the same object) and then Close
 * releases the streams.
 */
using DraneZo.Annotations;
using DraneZo.Operators;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo.Forms;
using DraneZo.Text;
using Convert = System.Convert;
using SubmitFormFlag = DraneZo.Annotations.SubmitFormFlag;
using Color = System.Drawing.Color;
using DraneZo.Facades;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents class for manipulation over PDF form. <seealso cref="Form"/>
    /// </summary>
    public sealed class Form : SaveableFacade
    {
        #region private fields

        /// <summary>
        /// Stream the document was bound from. The Save methods compare a target against it by
        /// reference to decide whether to save in place. CloseSourceStream disposes it only when
        /// sourceFileName is also set.
        /// </summary>
        private Stream sourceStream;
        /// <summary>
        /// Target of the parameterless Save. The same-file constructor makes it the very same
        /// object as sourceStream, and that identity switches Save to an in-place write.
        /// </summary>
        private Stream destinationStream;
        /// <summary>
        /// True only after DestFileName opened the destination itself. CloseDestinationStream then
        /// disposes the stream; otherwise it only rewinds a seekable caller stream.
        /// </summary>
        private bool ownsDestinationStream;
        /// <summary>
        /// Set to true by the methods that change field values, selections, names, images or field
        /// structure.
        /// </summary>
        private bool isModified;

        /// <summary>
        /// Non-null only while the source was opened from a path. CloseSourceStream treats it as
        /// the sign that the facade owns sourceStream and must dispose it.
        /// </summary>
        private string sourceFileName;
        private string destinationFileName;

        /// <summary>
        /// Conversion target checked by every Save overload, but only after ConvertTo has set
        /// convertRequested.
        /// </summary>
        private PdfFormat targetFormat = PdfFormat.v_1_7;
        private bool convertRequested;

        private ContentDisposition contentDisposition;
        private SaveOptions saveOptions = new PdfSaveOptions();

        private string formName = "form";

        /// <summary>
        /// Shared by ImportXml, ImportFdf, ImportXfdf and ImportJson. Each of them clears the list
        /// first, so it only ever describes the latest import. ImportXfaNodes and ImportFdfValue
        /// append to it during those imports.
        /// </summary>
        private System.Collections.Generic.List<FormImportResult> importResults = new List<FormImportResult>();

        #endregion

        #region public methods

        /// <summary>
        /// Represents result of importing form field from data file into a document. <seealso cref="FormImportResult"/>
        /// </summary>
        public class FormImportResult
        {
            /// <summary>
            /// A fixed pair of a field name and its outcome. Only the facade's import routines
            /// create instances, which is why the constructor is internal.
            /// </summary>
            private ImportStatus importStatus;
            private string importedFieldName;

            internal FormImportResult(string fieldName, ImportStatus status)
            {
                importedFieldName = fieldName;
                importStatus = status;
            }

            /// <summary>
            /// Indicates operation status.
            /// </summary>
            public ImportStatus Status
            {
                get
                {
                    return importStatus;
                }
            }

            /// <summary>
            /// Gets field name.
            /// </summary>
            public string FieldName
            {
                get
                {
                    return importedFieldName;
                }
            }
        }

        /// <summary>
        /// Enumerates possible statuses of import operation according to a form field.
        /// </summary>
        public enum ImportStatus
        {
            /// <summary>
            /// Field has been imported
            /// </summary>
            Success,
            /// <summary>
            /// Field not found in document
            /// </summary>
            FieldNotFound,
        }

        /// <summary>
        /// Provides to array of result of import operation with each single form field.
        /// </summary>
        public Form.FormImportResult[] ImportResult
        {
            // Returns a fresh array on each call, so callers cannot alter the internal list, and a
            // later import does not change an array already taken.
            get
            {
                return importResults.ToArray();
            }
        }

        /// <summary>
        /// Creates class instance
        /// </summary>
        /// <param name="srcStream">Source PDF file to process.</param>
        /// <param name="destStream">Destination stream to save document.</param>
        [System.Obsolete("Use constructor without destination.")]
        public Form(Stream srcStream, Stream destStream)
        {
            // Assigning SrcStream binds the document at once. DestStream only stores the reference
            // and leaves ownsDestinationStream false, so Close rewinds this stream rather than
            // disposing it.
            this.SrcStream = srcStream;
            this.DestStream = destStream;
        }


        /// <summary>
        /// Creates class instance
        /// </summary>
        public Form()
        {
        }

        /// <summary>
        /// Creates class instance
        /// </summary>
        /// <param name="srcFileName">Source PDF file to process.</param>
        public Form(string srcFileName)
        {
            // The SrcFileName setter opens a read-only, read-shared FileStream and binds it. The
            // facade owns that stream, and Close disposes it.
            SrcFileName = srcFileName;
        }

        /// <summary>
        /// Creates class instance
        /// </summary>
        /// <param name="srcStream">Source PDF file to process.</param>
        public Form(Stream srcStream)
        {
            // Through the setter the stream is bound immediately and sourceFileName is cleared, so
            // Close later leaves the caller's stream open.
            this.SrcStream = srcStream;
        }

        /// <summary>
        /// Creates class instance
        /// </summary>
        /// <param name="srcFileName">Source PDF file to process.</param>
        /// <param name="destFileName">Destination file to save document</param>
        [System.Obsolete("Use constructor without destination.")]
        public Form(string srcFileName, string destFileName)
        {
            // Both paths are expanded and compared without regard to case. When they name the same
            // file, or no destination is given, one read/write stream serves as both source and
            // destination, and Save later writes in place because the two stream fields hold the
            // same object. Opening the destination separately with FileMode.Create would truncate
            // the file that is being read.
            if (destFileName == null || Path.GetFullPath(srcFileName).ToLower() == Path.GetFullPath(destFileName).ToLower())
            {
                Stream stream = new FileStream(srcFileName, FileMode.Open, FileAccess.ReadWrite);
                sourceFileName = srcFileName;
                destinationFileName = destFileName;
                sourceStream = stream;
                destinationStream = stream;
                BindPdf(stream);
            }
            else
            {
                // The paths differ on this branch, so the DestFileName setter truncating its file
                // with FileMode.Create cannot touch the source, which SrcFileName then opens
                // read-only.
                this.DestFileName = destFileName;
                this.SrcFileName = srcFileName;
            }
        }

        /// <summary>
        /// Creates class instance
        /// </summary>
        /// <param name="srcFileName">Source PDF file to process.</param>
        /// <param name="destStream">Destination stream to save document.</param>
        [System.Obsolete("Use constructor without destination.")]
        public Form(string srcFileName, Stream destStream)
        {
            // The source is opened from the path and owned by the facade. The destination stays
            // the caller's, so Close rewinds it instead of disposing it.
            SrcFileName = srcFileName;
            DestStream = destStream;
        }

        /// <summary>
        /// Creates class instance
        /// </summary>
        /// <param name="srcStream">Source PDF file to process.</param>
        /// <param name="destFileName">Destination file to save document.</param>
        [System.Obsolete("Use constructor without destination.")]
        public Form(Stream srcStream, string destFileName)
        {
            // The caller keeps ownership of the source stream. The destination file is created, or
            // truncated if it exists, and the facade owns that stream.
            this.SrcStream = srcStream;
            this.DestFileName = destFileName;
        }

        /// <summary>
        /// Creates class instance
        /// </summary>
        /// <param name="document">Document object to process.</param>
        public Form(Document document)
            : base(document)
        {
        }

        /// <summary>
        /// Creates class instance
        /// </summary>
        /// <param name="document">Document object to process.</param>
        /// <param name="destFileName">Destination file to save document.</param>
        [System.Obsolete("Use constructor without destination.")]
        public Form(Document document, string destFileName)
            : base(document)
        {
            // Creates or truncates the destination file right away. The facade owns the resulting
            // stream, so Close disposes it.
            DestFileName = destFileName;
        }


        /// <summary>
        /// Creates class instance
        /// </summary>
        /// <param name="document">Document object to process.</param>
        /// <param name="destStream">Destination stream to save document.</param>
        [System.Obsolete("Use constructor without destination.")]
        public Form(Document document, Stream destStream)
            : base(document)
        {
            // Stores the caller's stream without taking ownership. The document itself is bound by
            // the base constructor.
            DestStream = destStream;
        }

        /// <summary>
        /// Provides access to the source file name.
        /// </summary>
        [System.Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string SrcFileName
        {
            get
            {
                return sourceFileName;
            }
            set
            {
                // The stream is opened through the SrcStream setter, which binds the document and
                // clears sourceFileName. The name must therefore be assigned afterwards; in the
                // reverse order the cleared value would win and Close would leave the file open.
                SrcStream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
                sourceFileName = value;
            }
        }

        /// <summary>
        /// Allows you to specify flag - will with conversion be performed and target conversion format.
        /// </summary>
        public PdfFormat ConvertTo
        {
            set
            {
                // Write-only switch that nothing resets. Once it is set, every Save overload first
                // asks Document.Convert for targetFormat and throws ArgumentException when Convert
                // reports failure.
                convertRequested = true;
                targetFormat = value;
            }
        }

        /// <summary>
        /// Provides access to the destination file name.
        /// </summary>
        [System.Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string DestFileName
        {
            get
            {
                return destinationFileName;
            }
            set
            {
                // The name is stored before the stream is opened. FileMode.Create truncates an
                // existing file immediately, even if Save is never called.
                destinationFileName = value;
                DestStream = new FileStream(destinationFileName, FileMode.Create, FileAccess.ReadWrite);
                // Must come after the DestStream assignment, because that setter clears ownership.
                // In the reverse order Close would leave the newly created file stream open.
                ownsDestinationStream = true;
            }
        }

        /// <summary>
        /// Provides access to the source stream.
        /// </summary>
        [System.Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream SrcStream
        {
            get
            {
                return sourceStream;
            }
            set
            {
                // Clearing sourceFileName marks the stream as caller-owned for CloseSourceStream.
                // The document is rebound on every assignment.
                this.sourceStream = value;
                sourceFileName = null;
                BindPdf(sourceStream);
                // For XFA forms the template is refreshed right after binding, before any field
                // lookup runs.
                if (this.Document.Form.XFA != null)
                {
                    this.Document.Form.XFA.RefreshTemplate();
                }
            }
        }

        /// <summary>
        /// Provides access to the destination stream.
        /// </summary>
        [System.Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream DestStream
        {
            get
            {
                return destinationStream;
            }
            set
            {
                // Any stream assigned here is treated as caller-owned. Only the DestFileName
                // setter re-marks it as owned afterwards.
                ownsDestinationStream = false;
                destinationStream = value;
            }
        }

        /// <summary>
        /// Used by Facade class what bind PDF to Document instance.
        /// </summary>
        /// <param name="srcStream">Source stream with document.</param>
        /// <param name="password">Sorce stream password.</param>
        /// <seealso cref="SaveableFacade"/>
        protected override void BindPdf(Stream srcStream, string password)
        {
            // Records the stream after the base class binds it. The reference comparisons in the
            // Save methods and the disposal in CloseSourceStream then refer to the stream actually
            // bound.
            base.BindPdf(srcStream, password);
            this.sourceStream = srcStream;
        }

        /// <summary>
        /// Used by Facade class what bind PDF to Document instance.
        /// </summary>
        /// <param name="srcFile">Source file with document.</param>
        /// <param name="password">Sorce file password.</param>
        /// <seealso cref="SaveableFacade"/>
        protected override void BindPdf(string srcFile, string password)
        {
            // Records the path, which CloseSourceStream treats as the sign that the source stream
            // belongs to the facade.
            base.BindPdf(srcFile, password);
            sourceFileName = srcFile;
        }

        /// <summary>
        /// Provides access to the array of form field names.
        /// </summary>
        public string[] FieldNames
        {
            get
            {
                // Builds dotted full names of the terminal AcroForm fields through CollectFields.
                // For example, a group "a" with kids "b" and "c" yields "a.b" and "a.c".
                int i;
                string[] strArray;
                DefaultValueDictionary<string, DraneZo.Forms.Field> dictionary = new DefaultValueDictionary<string, DraneZo.Forms.Field>();
                CollectFields(this.Document.Form, string.Empty, dictionary);
                strArray = new string[dictionary.Keys.Count];
                i = 0;
                foreach (string str in dictionary.Keys)
                {
                    strArray[i++] = str;
                }

                // For dynamic XFA forms the AcroForm list is discarded and replaced by
                // XFA.FieldNames. The names returned then match the XFA names that FillField and
                // GetField accept for such forms.
                if (this.Document.Form.Type == FormType.Dynamic)
                {
                    strArray = new string[this.Document.Form.XFA.FieldNames.Length];
                    i = 0;
                    foreach (string str in this.Document.Form.XFA.FieldNames) strArray[i++] = str;
                }

                return strArray;
            }
        }

        /// <summary>
        /// Provides access to the array of buttons (fields).
        /// </summary>
        public string[] FormSubmitButtonNames
        {
            get
            {
                // Collects the terminal fields, then keeps the buttons whose activation action is
                // a SubmitFormAction.
                DefaultValueDictionary<string, DraneZo.Forms.Field> dictionary = new DefaultValueDictionary<string, DraneZo.Forms.Field>();
                CollectFields(this.Document.Form, string.Empty, dictionary);
                List<string> list = new List<string>();
                foreach (string key in dictionary.Keys)
                {
                    if (dictionary[key] as ButtonField != null && ((ButtonField)(object)dictionary[key]).OnActivated != null &&
                        ((ButtonField)(object)dictionary[key]).OnActivated is DraneZo.Annotations.SubmitFormAction)
                    {
                        list.Add(key);
                    }
                }

                // Returns null rather than an empty array when no submit button exists, so callers
                // must check for null.
                if (list.Count > 0)
                {
                    string[] submitButtons = new string[list.Count];
                    for (int i = 0; i < list.Count; i++)
                    {
                        submitButtons[i] = list[i];
                    }

                    return submitButtons;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets field representation. <seealso cref="FormFieldFacade"/>
        /// </summary>
        public FormFieldFacade GetFieldFacade(string fieldName)
        {
            // Throws ArgumentException when FindWidget finds nothing. Every later step reads
            // properties from this one widget.
            DraneZo.Annotations.WidgetAnnotation widget = this.Document.Form.FindWidget(fieldName);
            if (widget == null)
            {
                throw new System.ArgumentException("Field doesn't exists.");
            }

            FormFieldFacade result = new FormFieldFacade();

            result.PageNumber = ((DraneZo.Forms.Field)(object)widget).PageIndex;


            // Holds five slots: a fixed 1 in slot 0, then the rectangle's LLX, LLY, URX and URY
            // taken directly from the widget.
            result.Position = new float[5];
            result.Position[0] = 1;
            result.Position[1] = (float)widget.Rect.LLX;
            result.Position[2] = (float)widget.Rect.LLY;
            result.Position[3] = (float)widget.Rect.URX;
            result.Position[4] = (float)widget.Rect.URY;


            // The rectangle truncates each value toward zero, with the lower-left corner as its
            // origin. For example, LLX 10.7 and width 50.9 give X 10 and Width 50.
            result.Box = new System.Drawing.Rectangle((int)result.Position[1], (int)result.Position[2],
                (int)widget.Rect.Width, (int)widget.Rect.Height);

            // The caption is resolved in order: widget Name, then AlternateName, then the XFA
            // template caption, then marked-content text. The later sources run only when Name is
            // null, and each overwrites the caption only when it actually yields text.
            result.Caption = widget.Name;

            if (result.Caption == null)
            {
                result.Caption = ((DraneZo.Forms.Field)(object)widget).AlternateName;

                if (this.Document.Form.HasXfa && this.Document.Form.XFA.Template != null)
                {
                    // Finds the field's template node and reads its caption at
                    // pdf:para/pdf:value/pdf:text, using a namespace manager that maps the pdf
                    // prefix.
                    XmlNode node = FindTemplateNode(fieldName, true);
                    if (node != null)
                    {
                        System.Xml.XmlNamespaceManager nsmanager = CreateTemplateNamespaceManager();
                        XmlNode captionNode = node.SelectSingleNode("pdf:para/pdf:value/pdf:text", nsmanager);
                        if (captionNode != null)
                        {
                            result.Caption = captionNode.InnerText;
                        }
                    }
                }

                // Runs only when the field dictionary has a Tx entry. The integer of that entry is
                // passed to GetCaptionMarkedContentId; when an id comes back, the text of each
                // text-show operator in the matching PDFFormFieldCaption sequence on the field's
                // page is appended in content order.
                if (widget.GetFieldDictionary().ContainsKey("Tx"))
                {
                    string tmp = "";
                    INumericValue captionId = GetCaptionMarkedContentId(widget.GetFieldDictionary()["Tx"].GetSm().IntValue());
                    if (captionId != null)
                    {
                        // The page is chosen through GetPageIndex called with the widget itself.
                        Page page = this.Document.Pages[
                            ((DraneZo.Forms.Field)(object)widget).
                                GetPageIndex(widget)];
                        Operator lop = default(Operator);
                        foreach (Operator op in
                            this.GetMarkedContentOperators(page.Contents, captionId.IntValue(), "PDFFormFieldCaption"))
                        {
                            if (op is DraneZo.Operators.TextShowOperator)
                            {
                                {
                                    lop = op;
                                    tmp += ((DraneZo.Operators.TextShowOperator)(object)lop).Text;
                                }
                            }
                        }
                    }

                    if (tmp.Length > 0)
                    {
                        result.Caption = tmp;
                    }
                }
            }

            // Sets TextColor from the widget colour, but a present default appearance overwrites
            // it further down, so the appearance colour wins.
            if (widget.Color != null)
                result.TextColor = widget.Color.ToRgb();

            // Rotation defaults to 0 and is mapped to 90, 180 or 270 degrees. Any other Rotate
            // value leaves it at 0.
            result.Rotation = 0;
            if (widget.Characteristics != null)
            {
                switch (widget.Characteristics.Rotate)
                {
                    case Rotation.on90:
                        result.Rotation = 90;
                        break;
                    case Rotation.on180:
                        result.Rotation = 180;
                        break;
                    case Rotation.on270:
                        result.Rotation = 270;
                        break;
                }

                // Background and border colours are copied only when their alpha is non-zero. A
                // fully transparent colour leaves the facade property at its default.
                System.Drawing.Color bk = widget.Characteristics.Background;
                if (bk.A != 0)
                {
                    result.BackgroundColor = widget.Characteristics.Background;
                }

                bk = widget.Characteristics.Border;
                if (bk.A != 0)
                {
                    result.BorderColor = widget.Characteristics.Border;
                }
            }

            if (widget.Border != null)
            {
                result.BorderWidth = widget.Border.Width;
            }

            // Border styles map to numeric codes: Solid 0, Dashed 1, Beveled 2, Inset 3, Underline
            // 4. Other styles, or no border, leave BorderStyle unchanged.
            if (widget.Border != null)
            switch (widget.Border.Style)
            {
                case DraneZo.Annotations.BorderStyle.Beveled:
                    result.BorderStyle = 2;
                    break;
                case DraneZo.Annotations.BorderStyle.Dashed:
                    result.BorderStyle = 1;
                    break;
                case DraneZo.Annotations.BorderStyle.Inset:
                    result.BorderStyle = 3;
                    break;
                case DraneZo.Annotations.BorderStyle.Solid:
                    result.BorderStyle = 0;
                    break;
                case DraneZo.Annotations.BorderStyle.Underline:
                    result.BorderStyle = 4;
                    break;
            }

            // Alignment codes are Left 0, Center 1 and Right 2. Any other alignment leaves the
            // property unchanged.
            switch (widget.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    result.Alignment = 0;
                    break;
                case HorizontalAlignment.Center:
                    result.Alignment = 1;
                    break;
                case HorizontalAlignment.Right:
                    result.Alignment = 2;
                    break;
            }

            DefaultAppearance appearance = widget.DefaultAppearance;
            if (appearance != null)
                result.FontSize = (float)appearance.FontSize;

            // The font lookup tries the form's default resources first, then the resources of the
            // widget's normal (N) appearance. Lookup errors are swallowed, so a missing font only
            // leaves FontData unset and UseDefaultFont as it was.
            DraneZo.Text.Font font = null;
            try
            {
                if (appearance != null)
                {
                    string fontName = appearance.FontName;
                    if (this.Document.Form.DefaultResources != null)
                    {
                        try
                        {
                            font = this.Document.Form.DefaultResources.Fonts[fontName];
                        }
                        catch (Exception ex)
                        {
                            CommonHelpers.IgnoreException(ex);
                        }
                    }

                    // The N appearance is consulted only when the default resources produced no
                    // font.
                    if (font == null && widget.Appearance["N"] != null && widget.Appearance["N"].GetResources() != null)
                    {
                        font = widget.Appearance["N"].GetResources().Fonts[fontName];
                    }
                }

                if (font != null)
                {
                    result.FontData = font.GetFontResource().GetFontData();
                    result.UseDefaultFont = false;
                }
            }
            catch (Exception ex)
            {
                CommonHelpers.IgnoreException(ex);
            }

            // The font name is passed on even when no font object was found above.
            if (appearance != null)
                result.SetFontName(appearance.FontName);
            if (appearance != null)
                result.TextColor = appearance.TextColor;

            // For buttons and checkboxes, ButtonStyle is the first character of the caption. A
            // null or empty caption leaves it unchanged.
            if (widget is ButtonField)
            {
                string caption = ((ButtonField)(object)widget).NormalCaption;
                if (caption != null && caption.Length > 0)
                {
                    result.ButtonStyle = caption[0];
                }
            }

            if (widget is CheckboxField)
            {
                string caption = ((CheckboxField)(object)widget).ReadCaption();
                if (caption != null && caption.Length > 0)
                {
                    result.ButtonStyle = caption[0];
                }
            }

            // Options become ExportItems pairs of [value, name] when the option at index 1 has an
            // export value; otherwise they become a plain value list. The other property is set to
            // null, so only one of the two is populated.
            if (widget is DraneZo.Forms.ChoiceField)
            {
                DraneZo.Forms.OptionCollection items = ((DraneZo.Forms.ChoiceField)(object)widget).Options;
                if (items != null && items.Count > 0)
                {
                    if (items[1].HasExportValue())
                    {
                        result.ExportItems = this.GetOptionPairs(items);
                        result.Items = null;
                    }
                    else
                    {
                        result.Items = this.GetOptionValues(items);
                        result.ExportItems = null;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fills the form field with the value specified.
        /// </summary>
        /// <param name="fieldName">Field name to be filled.</param>
        /// <param name="fieldValue">String containing the value to be entered into the specified field.</param>
        /// <returns>Returns true, if value is accepted.</returns>
        public bool FillField(string fieldName, string fieldValue)
        {
            // Tries the AcroForm widget first. Only when none is found is a dynamic or static XFA
            // form checked, by template node or by an existing data value. Returns false when
            // neither side knows the name.
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            if (field != null)
            {
                field.Value = fieldValue;
                isModified = true;
                return true;
            }
            else if (this.Document.Form.Type == FormType.Dynamic || this.Document.Form.Type == FormType.Static)
            {
                if (FindTemplateNode(fieldName, true) != null || this.Document.Form.XFA[fieldName] != null)
                {
                    this.Document.Form.XFA[fieldName] = fieldValue;
                    isModified = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fills the form field with the value specified.
        /// </summary>
        /// <param name="fieldName">Field name to be filled.</param>
        /// <param name="index">Zero based index of item need to be selected.</param>
        /// <returns>Returns true, if value is accepted.</returns>
        public bool FillField(string fieldName, int index)
        {
            // The index is zero-based for callers but Selected is one-based, so index 2 sets
            // Selected to 3. Non-choice or missing fields return false and leave isModified alone.
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            bool result = false;
            if (field is DraneZo.Forms.ChoiceField)
            {
                ((DraneZo.Forms.ChoiceField)(object)field).Selected = index + 1;
                result = true;
            }

            if (result)
            {
                isModified = true;
            }

            return result;
        }

        /// <summary>
        /// Fill's check box forma fiels with specified name.
        /// </summary>
        /// <param name="fieldName">Field name to be filled.</param>
        /// <param name="beChecked">Indicates wether check box need to be checked or not.</param>
        /// <returns>Returns true, if value is accepted.</returns>
        public bool FillField(string fieldName, bool beChecked)
        {
            // Only CheckboxField instances accept a boolean. Any other type, or a missing field,
            // returns false.
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            bool result = false;
            if (field is DraneZo.Forms.CheckboxField)
            {
                ((DraneZo.Forms.CheckboxField)field).Checked = beChecked;
                result = true;
            }

            if (result)
            {
                isModified = true;
            }

            return result;
        }

        /// <summary>
        /// Fill's form fields with specified names.
        /// </summary>
        /// <param name="fieldNames">Field names to be filled.</param>
        /// <param name="fieldValues">String containing the values to be entered into the specified fields.</param>
        /// <param name="output">Provides to result of filling fields from supplied document.</param>
        /// <returns>Returns true, if value is accepted.</returns>
        public bool FillFields(string[] fieldNames, string[] fieldValues, out Stream output)
        {
            // Both arrays are validated before any copy is made; lengths that differ throw
            // ArgumentException.
            if (fieldNames == null)
                throw new ArgumentNullException("fieldNames");
            if (fieldValues == null)
                throw new ArgumentNullException("fieldValues");
            if (fieldNames.Length != fieldValues.Length)
            {
                throw new System.ArgumentException(string.Format("Number of elements in {0} array must be equals to the {1} array.", "fieldNames", "fieldValues"));
            }

            // Works on a copy. The bound document's input stream is copied into a new MemoryStream
            // and opened as a separate Document, so the facade's own document and isModified stay
            // unchanged.
            output = new MemoryStream();
            CommonHelpers.CopyStream(this.Document.rawDocument.GetInputStream(), output);
            Document doc = new Document(output);
            try
            {
                for (int i = 0; i < fieldNames.Length; i++)
                {
                    if (fieldNames[i] == null) throw new ArgumentNullException("fieldNames[i]");
                    // Only text box fields qualify. The first name that is not a TextBoxField
                    // returns false before doc.Save runs, so the fields filled before it are not
                    // saved either. A null name throws.
                    DraneZo.Forms.Field field = doc.Form.FindWidget(fieldNames[i]) as DraneZo.Forms.TextBoxField;
                    if (field != null)
                    {
                        field.Value = fieldValues[i];
                    }
                    else
                    {
                        return false;
                    }
                }

                // Saves the copy opened over output. The finally block disposes that copy on
                // success, on an early return and on an exception alike.
                doc.Save();
            }
            finally
            {
                doc.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Gets current value of specified button field.
        /// </summary>
        /// <param name="fieldName">Field name to process.</param>
        /// <returns>Returns field value as string, or empty string if field is empty.</returns>
        public string GetButtonOptionCurrentValue(string fieldName)
        {
            // Throws ArgumentException unless the field is a checkbox or a choice field; a missing
            // field throws as well. The field's Value is returned as it stands.
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            if (!(field is DraneZo.Forms.CheckboxField) && !(field is DraneZo.Forms.ChoiceField))
            {
                throw new ArgumentException("Field is not checkbox or radio button.");
            }

            return field.Value;
        }

        /// <summary>
        /// Gets all possible checkbox field's values.
        /// </summary>
        /// <param name="fieldName">Field name to process.</param>
        /// <returns>Returns array of field values, or null if field doesn't exists.</returns>
        public Dictionary<string, string> GetButtonOptionValues(string fieldName)
        {
            // Choice fields with options are read by pairing their widgets with their options. If
            // that yields no entries, the appearance states of the field's widgets are used
            // instead.
            DefaultValueDictionary<string, string> collection = new DefaultValueDictionary<string, string>();
            DraneZo.Annotations.WidgetAnnotation wa = this.Document.Form.FindWidget(fieldName);
            if (wa is ChoiceField)
            {
                if (((ChoiceField)(object)wa).Options.Count > 0)
                {
                    collection = this.GetChoiceWidgetValues((ChoiceField)(object)wa);
                }
            }

            if (collection.Keys.Count == 0)
            {
                collection = this.GetStateValues(wa as DraneZo.Forms.Field);
            }

            return collection;
        }

        /// <summary>
        /// Gets the value of specified field. <seealso cref="GetRichText"/>
        /// </summary>
        /// <param name="fieldName">Filed name.</param>
        /// <returns>The value as string from specified field.</returns>
        public string GetField(string fieldName)
        {
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            string result = null;
            if (field != null)
            {
                result = field.Value;
            }

            // Reads the AcroForm value first. When it is null and the form type is anything but
            // Undefined, the XFA indexer is tried. Null from both sources becomes an empty string.
            if (result == null && this.Document.Form.Type != FormType.Undefined)
            {
                result = this.Document.Form.XFA[fieldName];
            }

            if (result != null)
            {
                return result;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets form field full name.
        /// </summary>
        public string GetFullFieldName(string fieldName)
        {
            // Returns the first collected full name whose field PartialName equals the argument,
            // so "b" becomes "a.b". With no match the argument comes back unchanged.
            string result = fieldName;
            DefaultValueDictionary<string, DraneZo.Forms.Field> dictionary = new DefaultValueDictionary<string, DraneZo.Forms.Field>();
            CollectFields(this.Document.Form, string.Empty, dictionary);
            foreach (string key in dictionary.Keys)
            {
                if (((DraneZo.Forms.Field)(object)dictionary[key]).PartialName == fieldName)
                {
                    result = key;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets char limit of text field.
        /// </summary>
        /// <param name="fieldName">Textfield name</param>
        /// <returns>Integer value type </returns>
        public int GetFieldLimit(string fieldName)
        {
            // Returns 0 for missing fields and non-text fields, and the text box's MaxLen
            // otherwise.
            int fieldLimit = 0;

            DraneZo.Annotations.WidgetAnnotation widget = this.Document.Form.FindWidget(fieldName);
            if (widget is TextBoxField)
            {
                fieldLimit = ((TextBoxField)(object)widget).MaxLen;
            }

            return fieldLimit;
        }

        private bool IsDestinationSameAsSource()
        {
            // Compares by reference only. True means the same-file constructor shared one stream,
            // and in that case ImportXfaNodes leaves data-node attributes untouched.
            if (this.destinationStream != null)
            {
                return this.destinationStream == this.sourceStream;
            }

            return false;
        }

        /// <summary>
        /// Saves XFA forms to the stream or disk.
        /// </summary>
        /// <seealso cref="SaveableFacade.Save(string)"/>
        [System.Obsolete("Use Save(destination) method for saving facade results.")]
        public void Save()
        {
            // Pushes XFA changes into the form before anything is written.
            if (this.Document.Form.XFA != null)
            {
                this.Document.Form.XFA.RefreshForm();
            }

            // A requested conversion is checked before any bytes reach the destination. A failure
            // throws ArgumentException, and Close is not reached.
            if (convertRequested)
            {
                Stream stream = new MemoryStream();
                if (!this.Document.Convert(stream, this.targetFormat, ConvertErrorAction.None))
                {
                    throw new System.ArgumentException("Target file format is not supported.");
                }
            }

            if (destinationStream != null)
            {
                // When both fields hold the same object, the document saves back into the stream
                // it was bound from. The destination reference is then dropped so that
                // CloseDestinationStream neither rewinds nor disposes the shared stream;
                // CloseSourceStream handles it.
                if (destinationStream == sourceStream)
                {
                    this.Document.Save();
                    destinationStream = null;
                    destinationFileName = null;
                }
                else
                {
                    this.Document.Save(destinationStream);
                }
            }

            // Runs after every successful path, so the streams are released right after the write.
            Close();
        }

        /// <summary>
        /// Save current content to file.
        /// </summary>
        /// <param name="destFile">File to save to.</param>
        public override void Save(string destFile)
        {
            // Unlike the parameterless Save, the facade stays open here, and any stored
            // destination is ignored.
            AssertDocument();
            if (this.Document.Form.XFA != null)
            {
                this.Document.Form.XFA.RefreshForm();
            }

            if (convertRequested)
            {
                Stream stream = new MemoryStream();
                if (!this.Document.Convert(stream, this.targetFormat, ConvertErrorAction.None))
                {
                    throw new System.ArgumentException("Target file format is not supported.");
                }
            }

            this.Document.Save(destFile);
        }

        /// <summary>
        /// Saves current content to stream.
        /// </summary>
        /// <param name="destStream">Stram to save to.</param>
        public override void Save(Stream destStream)
        {
            AssertDocument();
            if (this.Document.Form.XFA != null)
            {
                this.Document.Form.XFA.RefreshForm();
            }

            if (convertRequested)
            {
                Stream stream = new MemoryStream();
                if (!this.Document.Convert(stream, this.targetFormat, ConvertErrorAction.None))
                {
                    throw new System.ArgumentException("Target file format is not supported.");
                }
            }

            // A stream identical to the bound source gets an in-place Document.Save(); any other
            // stream receives a full save. The facade is not closed here.
            if (destStream == sourceStream)
            {
                this.Document.Save();
                destStream = null;
                destinationFileName = null;
            }
            else
            {
                this.Document.Save(destStream);
            }
        }

        /// <summary>
        /// Closes the stream's and release all resources.
        /// </summary>
        public override void Close()
        {
            // Releases the source, then the destination, and only then runs the base Close.
            CloseSourceStream();
            CloseDestinationStream();
            base.Close();
        }

        #endregion
        #region private methods

        private void CloseSourceStream()
        {
            // Disposes only a stream the facade opened from a path; a caller's stream is just
            // forgotten. Both fields are cleared either way.
            Stream stream = SrcStream;
            if (stream != null)
            {
                if (SrcFileName != null)
                {
                    stream.Dispose();
                }

                sourceStream = null;
                sourceFileName = null;
            }
        }

        private void CloseDestinationStream()
        {
            // An owned stream is disposed and cleared. A caller's seekable stream is rewound to
            // position 0 so it can be read at once, and the reference is kept.
            if (destinationStream != null)
            {
                if (ownsDestinationStream)
                {
                    destinationStream.Dispose();
                    destinationStream = null;
                }
                else if (destinationStream.CanSeek)
                {
                    destinationStream.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// Adds appearance for all form fields in document and optionally completes XFA forms by data. You may also set callbacks for some events.
        /// This method is applicable only for AcroForms and XFA with "XDC" template. Using this methods with XFA forms with "template/subform",
        /// "template/area/subform" or "template/subformSet/subform" will cause empty form fields.
        /// </summary>
        public void FlattenAllFields()
        {
            // BeginOperation and EndOperation bracket the whole flatten. The outer finally ends
            // the operation even when AssertDocument or Flatten throws.
            DraneZo.Document.BeginOperation();
            try
            {
                AssertDocument();
                DraneZo.Forms.Form.FlattenSettings settings = new DraneZo.Forms.Form.FlattenSettings();
                // CallEvents is switched on in the settings passed to Document.Flatten.
                settings.CallEvents = true;
                this.Document.Flatten(settings);

                if (this.Document.Form.XFA != null)
                {
                    // For XFA with a template, every field template node is marked hidden.
                    // RefreshTemplate runs first, and the inner finally runs RefreshForm even if
                    // marking stops partway.
                    if (this.Document.Form.XFA.Template != null)
                    {
                        this.Document.Form.XFA.RefreshTemplate();
                        try
                        {
                            foreach (XmlNode node in this.Document.Form.XFA.GetFieldTemplates())
                            {
                                DraneZo.Forms.XFA.MarkFieldHidden(node);
                            }
                        }
                        finally
                        {
                            this.Document.Form.XFA.RefreshForm();
                        }
                    }
                }

                isModified = true;
            }
            finally
            {
                DraneZo.Document.EndOperation();
            }
        }

        /// <summary>
        /// Stamps all the fields with supplied name in supplied document and then removes/deletes them.
        /// This method cannot be used for dynamic XFA forms with "template/subform", "template/area/subform" or "template/subformSet/subform".
        /// </summary>
        /// <param name="fieldName">Field name to process.</param>
        /// <exception cref="ConfigurationException">If field fieldName is not found.</exception>
        public void FlattenField(string fieldName)
        {
            AssertDocument();
            // Looks the name up both as an AcroForm widget and as an XFA template node. Either
            // match is enough, and both are handled when both exist. When neither is found,
            // ConfigurationException is thrown.
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            XmlNode xfaField = FindTemplateNode(fieldName, true);
            if (field == null && xfaField == null)
            {
                throw new ConfigurationException(string.Format("Field \"{0}\" has not been found.", fieldName));
            }

            if (field != null)
            {
                // Flatten runs before RemoveFromForm, so the widget's appearance is stamped while
                // the field still exists.
                field.Flatten();
                field.RemoveFromForm();
            }

            if (xfaField != null)
            {
                DraneZo.Forms.XFA.MarkFieldHidden(xfaField);
            }

            isModified = true;
        }

        /// <summary>
        /// Fills the barcode form field with barcode image.
        /// </summary>
        /// <param name="fieldName">Field name to be filled.</param>
        /// <param name="data">Barcode data to be inserted into specified field.</param>
        /// <returns>Returns true if barcode is inserted successfully, otherwise - false.</returns>
        public bool FillBarcodeField(string fieldName, string data)
        {
            // Only TextBoxField accepts a barcode. Other types and missing names return false
            // without touching isModified.
            AssertDocument();
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            if (!(field is DraneZo.Forms.TextBoxField))
            {
                return false;
            }

            ((DraneZo.Forms.TextBoxField)(object)field).AddBarcode(data);
            isModified = true;
            return true;
        }

        /// <summary>
        /// Imports data of a form from an FDF (Forms Data Format) file. The format described in PDF 32,000-1 2008, Adobe Systems Incorporated
        /// </summary>
        /// <param name="inputFdfStream">Stream containing FDF data.</param>
        /// <seealso cref="DraneZo.Facades.Form.ImportFdf"/>
        public void ImportFdf(Stream inputFdfStream)
        {
            // Recalculation is off while values arrive. The finally block sets it to true, even
            // when parsing fails and regardless of the value it had before.
            this.Document.Form.AutoRecalculate = false;
            try
            {
                importResults.Clear();
                PdfDocument3 fdfDocument = new PdfDocument3(inputFdfStream);
                // Field values are imported first, recursively through ImportFdfFields. After
                // that, FdfReader links the FDF field entries and annotation entries to the
                // document's pages.
                ImportFdfFields(fdfDocument.Open().GetCatalog().GetFdfEntry().GetFields(), this.Document.Form, null);
                DraneZo.Annotations.FdfReader.LinkPageAnnotations(fdfDocument.Open().GetCatalog().GetFdfEntry().GetFields(), this.Document, this.Document.Form);
                DraneZo.Annotations.FdfReader.LinkPageAnnotations(fdfDocument.Open().GetCatalog().GetFdfEntry().GetAnnotations(), this.Document, this.Document.Form);
                isModified = true;
            }
            finally
            {
                this.Document.Form.AutoRecalculate = true;
            }
        }

        /// <summary>
        /// Exports data of a form from an FDF (Forms Data Format) stream. The format described in PDF 32,000-1 2008, Adobe Systems Incorporated
        /// </summary>
        /// <param name="outputFdfStream">Stream containing FDF data.</param>
        /// <seealso cref="DraneZo.Facades.Form.ExportFdf"/>
        public void ExportFdf(Stream outputFdfStream)
        {
            //Create fdf document
            IInputSource fdfDocument = PdfObjectFactory.CreateFdfDocument(PdfVersion.v_1_2);
            // Root dictionary of a new FDF 1.2 document. XFA forms are exported by walking the
            // template's child nodes; other forms are exported by walking the AcroForm tree.
            INamedValueMap rootDictionary = ((IStreamObject)fdfDocument.Open().GetCatalog()).GetDictionary();

            if (this.Document.Form.HasXfa)
            {
                this.ExportXfaFdfFields(rootDictionary, this.Document.Form.RawXfa.Template.ChildNodes,
                    fdfDocument.Open().GetCatalog().GetFdfEntry().GetFields(), string.Empty);
            }
            else
            {
                this.ExportFdfFields(rootDictionary, this.Document.Form, fdfDocument.Open().GetCatalog().GetFdfEntry().GetFields());
            }

            // The FDF is written into the output and then rewound, so the stream must be seekable.
            fdfDocument.Load(outputFdfStream);
            outputFdfStream.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Removes line breaks from string.
        /// </summary>
        private string RemoveLineBreaks(string src)
        {
            // Drops every CR and LF without inserting a space, so "a\r\nb" becomes "ab".
            StringBuilder sb = new StringBuilder(src.Length);

            string val = src;
            int i;
            for (i = 0; i < val.Length; i++)
            {
                char c = val[i];
                if (c == '\n') continue;
                if (c == '\r') continue;
                sb.Append(c);
            }

            return sb.ToString();
        }

        private System.Xml.XmlNode FindXfaDataNode(System.Xml.XmlDocument xmlDoc)
        {
            System.Xml.XmlNode xmlFields;
            // First tries the namespaced x:xdp/x:datasets/x:data/xfa path. If that is absent, a
            // form_fields node at the top level means the AcroForm export layout, and null is
            // returned.
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmanager.AddNamespace("x", "adobe:data:xfa:2006-05-18");
            xmlFields = xmlDoc.SelectSingleNode("x:xdp/x:datasets/x:data/xfa", nsmanager);
            if (xmlFields == null)
            {
                foreach (var dn in xmlDoc.ChildNodes)
                {
                    if (((XmlNode)dn).Name == "form_fields")
                    {
                        return null;
                    }
                }

                // Without the namespaced path, only a root element named exactly xfa is accepted.
                // Any other root gives null, which ImportXml treats as the field/value layout.
                xmlFields = xmlDoc.SelectSingleNode("xfa");
            }

            return xmlFields;
        }

        private void CollectFieldValues(string parent, System.Xml.XmlNodeList nodes, DefaultValueDictionary<string, string> colection)
        {
            foreach (XmlNode node in nodes)
            {
                // Walks the Acrobat field/value layout. Names are chained with dots, subfield
                // wrappers and nested fields recurse, and a value child ends the path. For
                // example, field a containing field b with value x gives "a.b" = "x". Fields
                // without a name attribute are skipped together with their subtree.
                if (node.Name != "field")
                {
                    continue;
                }

                XmlNode value = node.SelectSingleNode("value");
                XmlNode subFieldNode = node.SelectSingleNode("subfield");
                var attributeName = node.SelectSingleNode("@name") as XmlAttribute;
                if (attributeName == null)
                {
                    continue;
                }

                string fieldName = attributeName.Value;
                if (parent != null)
                {
                    fieldName = parent + "." + fieldName;
                }

                if (subFieldNode != null)
                {
                    CollectFieldValues(fieldName, subFieldNode.ChildNodes, colection);
                }
                else if (value != null)
                {
                    colection[fieldName] = value.InnerText;
                }
                else
                {
                    CollectFieldValues(fieldName, node.ChildNodes, colection);
                }
            }
        }

        private DefaultValueDictionary<string, string> ReadFieldValues(System.Xml.XmlDocument xmlDoc)
        {
            DefaultValueDictionary<string, string> result = new DefaultValueDictionary<string, string>();
            // Selects only the outermost field elements. Nested ones are reached through
            // recursion, so each field is visited once, with its full dotted name.
            XmlNodeList nodes = xmlDoc.SelectNodes("//field[not(ancestor::field)]");
            CollectFieldValues(null, nodes, result);
            return result;
        }

        private void CollectDataValues(string parent, System.Xml.XmlNodeList nodes, DefaultValueDictionary<string, string> colection)
        {
            foreach (XmlNode node in nodes)
            {
                // Element names become path segments. A text child stores its value under the
                // parent path, and an element with no children stores an empty string. For
                // example, <person><name>Bob</name></person> gives "person.name" = "Bob".
                string fieldName = node.Name;
                if (node.NodeType == XmlNodeType.Text)
                {
                    string val = node.Value;
                    colection[parent] = val;
                    continue;
                }

                if (node.NodeType == XmlNodeType.Element)
                {
                    if (parent != null)
                    {
                        fieldName = parent + "." + fieldName;
                    }

                    if (node.ChildNodes.Count == 0)
                    {
                        colection[fieldName] = string.Empty;
                    }
                    else
                    {
                        CollectDataValues(fieldName, node.ChildNodes, colection);
                    }
                }
            }
        }

        private DefaultValueDictionary<string, string> ReadDataValues(System.Xml.XmlNode xmlDoc)
        {
            DefaultValueDictionary<string, string> result = new DefaultValueDictionary<string, string>();
            CollectDataValues(null, xmlDoc.ChildNodes, result);
            return result;
        }

        /// <summary>
        /// Fills form from an XML data stream. The format of the XML should be exactly as the Acrobat's XML. See what Acrobat produces on export XML on top-level field.
        /// </summary>
        public void ImportXml(Stream inputXmlStream)
        {
            AssertDocument();
            // Seekable input is rewound, so a stream that was just written can be imported
            // directly.
            if (inputXmlStream.CanSeek)
            {
                inputXmlStream.Seek(0, SeekOrigin.Begin);
            }

            importResults.Clear();
            DraneZo.Forms.Field field;
            SafeXmlDocument doc = new SafeXmlDocument();
            doc.Load(inputXmlStream);
            System.Xml.XmlNode xmlFields = FindXfaDataNode(doc);

            // XFA documents with an XFA data node go through ImportXfaNodes. If that node has no
            // children, every field element in the whole file is used instead.
            if (this.Document.Form.HasXfa && xmlFields != null)
            {
                System.Xml.XmlNodeList nodes = xmlFields.ChildNodes;
                if (nodes.Count == 0)
                {
                    nodes = doc.SelectNodes("//field");
                }

                this.ImportXfaNodes(nodes, this.Document.Form, null);
            }
            else
            {
                // Otherwise the values are flattened into a name-to-value map. The map comes from
                // the data node when there is one, and from the field/value layout when there is
                // not.
                DefaultValueDictionary<string, string> valColection;
                if (xmlFields != null)
                {
                    valColection = ReadDataValues(xmlFields);
                }
                else
                {
                    valColection = ReadFieldValues(doc);
                }

                foreach (string fieldName in valColection.Keys)
                {
                    string val = valColection[fieldName];
                    // Each name is recorded as Success or FieldNotFound before any value is
                    // applied, so unknown names are reported and then skipped.
                    field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
                    if (field == null)
                    {
                        importResults.Add(new FormImportResult(fieldName, ImportStatus.FieldNotFound));
                    }
                    else
                    {
                        importResults.Add(new FormImportResult(fieldName, ImportStatus.Success));
                    }

                    if (field == null)
                        continue;


                    // Checkboxes are checked by any trimmed value other than "Off". Multiline text
                    // boxes keep line breaks, while every other field has CR and LF removed first.
                    if (FormFieldTransfer.IsCheckbox(field))
                    {
                        ((DraneZo.Forms.CheckboxField)(object)field).Checked = val.Trim() != "Off";
                    }
                    else if (field is DraneZo.Forms.TextBoxField && ((DraneZo.Forms.TextBoxField)(object)field).Multiline)
                    {
                        field.Value = val;
                    }
                    else
                    {
                        field.Value = this.RemoveLineBreaks(val);
                    }
                }
            }

            isModified = true;
        }

        private void WriteXfaData(XmlNode node, XmlTextWriter writer, string parent)
        {
            // Walks the XFA template. Field, value and text nodes with a name attribute become
            // elements named after it; other nodes pass their children on with the same parent
            // path. Names are built as dotted indexed paths such as "form1[0].name[0]".
            if (node.Name == "field" || node.Name == "value" || node.Name == "text")
            {
                int index = 0;

                string fullName = null;
                if (node.Attributes != null)
                {
                    if (node.Attributes["name"] != null)
                    {
                        fullName = node.Attributes["name"].Value;
                    }
                }

                do
                {
                    string fieldName = parent;
                    if (fullName != null)
                    {
                        if (parent != string.Empty && parent != null)
                        {
                            fieldName = parent + "." + fullName + "[" + index.ToString() + "]";
                        }
                        else
                        {
                            fieldName = fullName + "[" + index.ToString() + "]";
                        }
                    }

                    // Instance 0 is always written. Instances 1, 2 and so on continue only while
                    // XFA.IsFieldHidden returns true for the indexed name, and a nameless node is
                    // written once. The loop stops at 1000 instances in any case.
                    if (index <= 0 || (fullName != null && this.Document.Form.XFA.IsFieldHidden(fieldName)))
                    {
                        if (fullName != null)
                        {
                            writer.WriteStartElement(fullName);
                        }

                        if (node.Name == "field")
                        {
                            foreach (XmlNode child in node.ChildNodes)
                            {
                                WriteXfaData(child, writer, fieldName);
                            }
                        }
                        else if (node.Name == "value" || node.Name == "text")
                        {
                            if (fieldName != null)
                            {
                                // The value comes from the XFA indexer by full indexed name, not
                                // from the template node's own text.
                                string val = this.Document.Form.XFA[fieldName];
                                writer.WriteString(val);
                            }
                        }

                        if (fullName != null)
                        {
                            writer.WriteEndElement();
                        }

                        index++;
                    }
                    else
                    {
                        break;
                    }
                } while (index < 1000);
            }
            else
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    WriteXfaData(child, writer, parent);
                }
            }
        }

        private void WriteXfaData(System.Xml.XmlTextWriter writer)
        {
            // Starts at the raw template with an empty parent path, so top-level names carry no
            // prefix.
            WriteXfaData(this.Document.Form.RawXfa.Template, writer, string.Empty);
        }

        /// <summary>
        /// Tests if document is flattened. Document is flattened if <data> tag is presented in XFA but it is empty.
        /// </summary>
        /// <param name="document">Document to process.</param>
        /// <returns>Returns true, if document has been already flattened.</returns>
        private bool IsFlattened(Document document)
        {
            System.Xml.XmlNode datanode = null;
            if (this.Document.Form.RawXfa.Datasets != null)
            {
                datanode = this.Document.Form.RawXfa.Datasets.SelectSingleNode("data", this.Document.Form.RawXfa.NamespaceManager);
            }

            return datanode == null || datanode.ChildNodes.Count == 0;
        }

        /// <summary>
        /// Export form data to Xml.
        /// </summary>
        public void ExportXml(Stream outputXmlStream)
        {
            // XFA forms are written under an xdp root in the adobe data namespace, driven by the
            // template. Other forms are written as form_fields with nested field and value
            // elements, and buttons are skipped. The output is flushed and rewound, so it must be
            // seekable.
            AssertDocument();
            XmlTextWriter xmlDoc = new XmlTextWriter(outputXmlStream, Encoding.UTF8);
            xmlDoc.Formatting = Formatting.Indented;
            xmlDoc.WriteStartDocument();
            if (this.Document.Form.HasXfa)
            {
                xmlDoc.WriteStartElement("xdp", "xdp", "adobe:data:xfa:2006-05-18");
                WriteXfaData(xmlDoc);
                xmlDoc.WriteEndElement();
            }
            else
            {
                xmlDoc.WriteStartElement("form_fields");
                WriteFieldNodes(this.Document.Form, xmlDoc);
                xmlDoc.WriteEndElement();
            }

            xmlDoc.Flush();
            outputXmlStream.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Export datasets (data node) from form data to Xml
        /// </summary>
        public void ExtractXfaData(Stream outputXmlStream)
        {
            // Only the content of the datasets' data node is written, under an xdp root. For
            // non-XFA documents the output holds only the XML declaration. The stream is flushed
            // but, unlike in ExportXml, not rewound.
            AssertDocument();
            XmlTextWriter xmlDoc = new XmlTextWriter(outputXmlStream, Encoding.UTF8);
            xmlDoc.Formatting = Formatting.Indented;
            xmlDoc.WriteStartDocument();
            if (this.Document.Form.HasXfa)
            {
                xmlDoc.WriteStartElement("xdp", "xdp", "adobe:data:xfa:2006-05-18");
                string str = this.Document.Form.RawXfa.Datasets.InnerXml;
                Encoding.UTF8.GetBytes(str.ToCharArray());
                if (this.Document.Form.XFA.Datasets["data"] != null)
                {
                    this.Document.Form.XFA.Datasets["data"].WriteContentTo(xmlDoc);
                }

                xmlDoc.WriteEndElement();
            }

            xmlDoc.Flush();
        }
        private void SyncStaticXfaValues()
        {
            // Applies to static XFA only. Each non-null value is read and assigned back through
            // the XFA indexer, so the setter also processes the data that SetXfaData has just
            // replaced.
            if (this.Document.Form.Type == FormType.Static)
            {
                //Set values back to XFA
                string[] fldNames = this.Document.Form.XFA.FieldNames;
                foreach (string fldName in fldNames)
                {
                    string fldValue = this.Document.Form.XFA[fldName];
                    if (fldValue != null)
                    {
                        this.Document.Form.XFA[fldName] = fldValue;
                    }
                }
            }
        }

        /// <summary>
        /// Set's form data from Xml 
        /// </summary> 
        public void SetXfaData(Stream inputXmlStream)
        {
            AssertDocument();
            System.Xml.XmlNamespaceManager nsmanager;
            SafeXmlDocument xmlDoc = new SafeXmlDocument();
            // DTD processing is prohibited on the incoming reader.
            var reader1 = new System.Xml.XmlTextReader(inputXmlStream);
            reader1.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
            xmlDoc.Load(reader1);
            // The destination is the xfa:data node under xdp:xdp/xdp:datasets in the bound XFA.
            // Its whole inner XML is replaced by that of the first xfa:data element found anywhere
            // in the input.
            System.Xml.XmlNode destNode = this.Document.Form.RawXfa.XDP.SelectSingleNode("xdp:xdp/xdp:datasets", this.Document.Form.XFA.NamespaceManager)
                .SelectSingleNode("xfa:data", this.Document.Form.XFA.NamespaceManager);
            nsmanager = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmanager.AddNamespace("xfa", "adobe:data:xfa:2006-05-18");
            System.Xml.XmlNode dataNode = xmlDoc.SelectSingleNode("//xfa:data", nsmanager);
            destNode.InnerXml = dataNode.InnerXml;
            SyncStaticXfaValues();
        }
        /// <summary>
        /// Imports data of a form from XFDF (XML Forms Data Format) data file.  The format described in http://www.adobe.com/devnet/xfdf/pdfs/xfdf_spec_20.pdf
        /// For complete list of supported field types and example code see all 'Fill[field-type]Field' methods (e.g. FillTextField, FillRadioButtonField, FillPushButtonField etc.).
        /// </summary>
        /// <param name="inputXfdfStream">Stream with XFDF data.</param>
        /// <seealso cref="DraneZo.Facades.Form.ImportXfdf"/>
        public void ImportXfdf(Stream inputXfdfStream)
        {
            AssertDocument();
            importResults.Clear();
            System.Collections.Generic.List<string> importedFields = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> notFoundFields = new System.Collections.Generic.List<string>();
            // Parsing and filling happen inside XfdfReader. The result list holds all imported
            // names first and then all not-found names, not the order of the file.
            DraneZo.Annotations.XfdfReader.ParseFormFields(inputXfdfStream, this.Document, importedFields, notFoundFields);
            foreach (string field in importedFields)
            {
                importResults.Add(new FormImportResult(field, ImportStatus.Success));
            }

            foreach (string field in notFoundFields)
            {
                importResults.Add(new FormImportResult(field, ImportStatus.FieldNotFound));
            }

            isModified = true;
        }

        /// <summary>
        /// Exports data of a form into an XFDF format (XML forms data format). The format described in http://www.adobe.com/devnet/xfdf/pdfs/xfdf_spec_20.pdf
        /// </summary>
        /// <param name="outputXfdfStream">Stream containing XFDF data.</param>
        /// <seealso cref="DraneZo.Facades.Form.ExportXfdf"/>
        public void ExportXfdf(Stream outputXfdfStream)
        {
            AssertDocument();
            // The data is written by FormXmlExporter and then rewound, so the stream must be
            // seekable.
            FormXmlExporter.SaveFormData(outputXfdfStream, this.Document);
            outputXfdfStream.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Exports  form fields to a JSON file format.
        /// </summary>
        /// <param name="outputJsonStream">JSON output stream.</param>
        /// <param name="indented">Output format flag.</param>
        public void ExportJson(Stream outputJsonStream, bool indented = true)
        {
            AssertDocument();
            // Unlike the XFDF export, this export does not rewind the output stream afterwards.
            FieldJsonExporter.ExportDocumentFieldsToJson(outputJsonStream, this.Document, indented);
        }

        /// <summary>
        /// Fills form from an JSON data stream. The format of the JSON should be exactly as exported from DraneZo JSON.
        /// </summary>
        public void ImportJson(Stream inputJsonStream)
        {
            AssertDocument();
            importResults.Clear();

            System.Collections.Generic.List<string> importedFields = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> notFoundFields = new System.Collections.Generic.List<string>();
            // JsonFormHelper fills the fields. As with XFDF, the results list all imported names
            // before all not-found names.
            JsonFormHelper.ImportFields(inputJsonStream, this.Document, importedFields, notFoundFields);
            foreach (string field in importedFields)
            {
                importResults.Add(new FormImportResult(field, ImportStatus.Success));
            }

            foreach (string field in notFoundFields)
            {
                importResults.Add(new FormImportResult(field, ImportStatus.FieldNotFound));
            }

            isModified = true;
        }


        /// <summary>
        /// Fills list user selected field.
        /// </summary>
        /// <param name="fieldName">Field name to be filled.</param>
        /// <param name="fieldValues">Names of fields list to be filled.</param>
        /// <seealso cref="DraneZo.Forms.ListBoxField.Selected"/>
        /// <exception cref="System.ArgumentException">Was thrown if the field has no option with one of the supplied values.</exception>
        public void FillField(string fieldName, string[] fieldValues)
        {
            // Each value is looked up through the Options indexer. An unknown value throws
            // ArgumentException before SelectedItems is touched, so a failing call changes
            // nothing. A null array selects nothing but still sets isModified, and a non-choice
            // field is silently ignored.
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            if (field is DraneZo.Forms.ChoiceField)
            {
                DraneZo.Forms.ChoiceField cf = field as DraneZo.Forms.ChoiceField;
                int[] selected = null;
                if (fieldValues != null)
                {
                    selected = new int[fieldValues.Length];
                    for (int i = 0; i < fieldValues.Length; i++)
                    {
                        Option option = cf.Options[fieldValues[i]];
                        if (option == null)
                        {
                            throw new System.ArgumentException("There is no element with value: " + fieldValues[i]);
                        }

                        selected[i] = option.Index;
                    }

                    //Indicates input list field for multiselection
                    if (selected != null && selected.Length > 1)
                    {
                        // More than one selected value also switches MultiSelect on; a single
                        // value leaves that setting as it was.
                        cf.MultiSelect = true;
                    }

                    cf.SelectedItems = selected;
                }

                isModified = true;
            }
        }

        /// <summary>
        /// Alter PartialName of main field. PartialName property is unique for some kind of widget field.
        /// </summary>
        /// <param name="fieldName">Partial name of original field.</param>
        /// <param name="newFieldName">PartialName of field after renaming.</param>
        public void RenameField(string fieldName, string newFieldName)
        {
            // Changes only the partial (last) name segment. A missing field is silently ignored.
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            if (field != null)
            {
                field.PartialName = newFieldName;
                isModified = true;
            }
        }

        /// <summary>
        /// Gets the value of RichTextField.
        /// </summary>
        /// <param name="fieldName">Field name.</param>
        /// <returns>The value of the field or empty string if field has no value.</returns>
        public string GetRichText(string fieldName)
        {
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            if (field == null)
            {
                throw new ArgumentException("Field is not found.");
            }

            // Throws when the field is missing. Fields that are not rich text return an empty
            // string rather than their plain value.
            string result = string.Empty;
            if (field is RichTextBoxField)
            {
                result = ((RichTextBoxField)(object)field).RichTextValue;
            }

            return result;
        }

        /// <summary>
        /// Returns submit flags for supplied filed.
        /// </summary>
        /// <param name="fieldName">Button field name.</param>
        /// <returns>Submit flags.</returns>
        public SubmitFormFlag GetSubmitFlags(string fieldName)
        {
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            // Defaults to Fdf. The action's Flags integer must equal one of the listed values
            // exactly, so a combination such as 36 (4 plus 32) matches none and stays Fdf. Buttons
            // without a submit action also yield Fdf, while non-buttons and missing fields throw.
            SubmitFormFlag result = SubmitFormFlag.Fdf;
            if (field is ButtonField)
            {
                if (((DraneZo.Forms.ButtonField)field).OnActivated != null &&
                    ((DraneZo.Forms.ButtonField)field).OnActivated is
                        DraneZo.Annotations.SubmitFormAction)
                {
                    int resId = ((DraneZo.Annotations.SubmitFormAction)((DraneZo.Forms.ButtonField)field).OnActivated).Flags;
                    switch (resId)
                    {
                        case 0:
                            result = SubmitFormFlag.Fdf;
                            break;
                        case 4:
                            result = SubmitFormFlag.Html;
                            break;
                        case 32:
                            result = SubmitFormFlag.Xfdf;
                            break;
                        case 128:
                            result = SubmitFormFlag.FdfWithComments;
                            break;
                        case 160:
                            result = SubmitFormFlag.XfdfWithComments;
                            break;
                        case 256:
                            result = SubmitFormFlag.Pdf;
                            break;
                    }
                }
            }
            else
            {
                throw new ArgumentException("Field is not found or it has incorrect type");
            }

            return result;
        }

        /// <summary>
        /// Gets the type of form field.
        /// </summary>
        /// <param name="fieldName">Form field name. 
        /// Notice: if document is XFA based the given name should be one of XFA.FieldNames</param>
        /// <seealso cref="FieldType"/>
        public FieldType GetFieldType(string fieldName)
        {
            if (this.Document.Form.HasXfa)
            {
                // For any XFA document, the name is resolved through XFA.LookupField and its type
                // name is mapped. Unlisted type names give InvalidNameOrType.
                string type = this.Document.Form.XFA.LookupField(fieldName).GetTypeName();
                FieldType result = FieldType.InvalidNameOrType;
                switch (type)
                {
                    case "text":
                        result = FieldType.Text;
                        break;
                    case "numeric":
                        result = FieldType.Numeric;
                        break;
                    case "datetime":
                        result = FieldType.DateTime;
                        break;
                    case "exData":
                        result = FieldType.Signature;
                        break;
                    case "choice":
                        result = FieldType.ComboBox;
                        break;
                    case "multiChoiceList":
                        result = FieldType.ListBox;
                        break;
                    case "checkButton":
                        result = FieldType.CheckBox;
                        break;
                    case "image":
                        result = FieldType.PushButton;
                        break;
                    case "button":
                        result = FieldType.Radio;
                        break;
                }

                return result;
            }

            // AcroForm documents throw ArgumentException for unknown names, instead of returning
            // InvalidNameOrType.
            DraneZo.Annotations.WidgetAnnotation widget = this.Document.Form.FindWidget(fieldName);
            if (widget == null)
            {
                throw new ArgumentException("Field not found");
            }

            return ResolveFieldType(widget);
        }

        /// <summary>
        /// Gets the "Required" value of form field.
        /// </summary>
        /// <param name="fieldName">Form field name.</param>
        public bool IsRequiredField(string fieldName)
        {
            DraneZo.Annotations.WidgetAnnotation widget = this.Document.Form.FindWidget(fieldName);
            if (widget == null)
            {
                throw new ArgumentException("Field not found");
            }

            // Unknown names throw rather than returning false.
            return widget.Required;
        }

        /// <summary>
        /// Gets the form field property.
        /// </summary>
        /// <param name="fieldName">Field name to process.</param>
        /// <returns>Returns field property as PropertyFlag structure.</returns>
        public PropertyFlag GetFieldFlag(string fieldName)
        {
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            if (field == null)
            {
                throw new ArgumentException("Field not found");
            }

            // Only one flag is reported, checked in the order ReadOnly, Required, NoExport. A
            // field that is both read-only and required yields ReadOnly, and one with none of
            // these yields InvalidFlag.
            PropertyFlag result = PropertyFlag.InvalidFlag;
            if (field.ReadOnly)
            {
                result = PropertyFlag.ReadOnly;
            }
            else if (field.Required)
            {
                result = PropertyFlag.Required;
            }
            else if (!field.Exportable)
            {
                result = PropertyFlag.NoExport;
            }

            return result;
        }


        /// <summary>
        /// Fill widget with image stream of specified file.
        /// </summary>
        /// <param name="fieldName">Field name to process.</param>
        /// <param name="imageFileName">Image stream to insert.</param>
        public void FillImageField(string fieldName, string imageFileName)
        {
            // The using block closes the file stream once the image has been applied.
            using (System.IO.FileStream fs = System.IO.File.OpenRead(imageFileName))
            {
                this.FillImageField(fieldName, fs);
            }

            isModified = true;
        }

        /// <summary>
        /// Fill widget with image stream of specified file.
        /// </summary>
        /// <param name="fieldName">Field name to process.</param>
        /// <param name="imageStream">Streeam containing image.</param>
        /// <exception cref="System.ArgumentException">Thrown if the field is not found in a form without XFA.</exception>
        public void FillImageField(string fieldName, Stream imageStream)
        {
            AssertDocument();
            // Text boxes and buttons receive a decoded System.Drawing image, and signature fields
            // receive the raw stream. An unmatched name throws only in documents without XFA.
            DraneZo.Forms.Field field = this.Document.Form.FindWidget(fieldName) as DraneZo.Forms.Field;
            if (field is DraneZo.Forms.TextBoxField)
            {
                ((DraneZo.Forms.TextBoxField)(object)field).AddImage(System.Drawing.Image.FromStream(imageStream));
            }
            else if (field is ButtonField)
            {
                ((DraneZo.Forms.ButtonField)(object)field).AddImage(System.Drawing.Image.FromStream(imageStream));
            }
            else if (field is DraneZo.Forms.SignatureField)
            {
                ((DraneZo.Forms.SignatureField)field).SetImage(imageStream);
            }
            else if (!this.Document.Form.HasXfa)
            {
                throw new ArgumentException(string.Format("Field \"{0}\" has not been found.", fieldName));
            }

            // For XFA documents, the image is also handed to XFA.SetFieldImage, even when an
            // AcroForm field matched above.
            if (this.Document.Form.HasXfa)
            {
                this.Document.Form.XFA.SetFieldImage(fieldName, imageStream);
            }

            isModified = true;
        }

        #endregion

        private void CollectFields(System.Collections.Generic.ICollection<DraneZo.Annotations.WidgetAnnotation> nodeCollection, string parent, DefaultValueDictionary<string, DraneZo.Forms.Field> destination)
        {
            // A null or empty parent means the top level; otherwise a dot is appended, so names
            // come out as "parent.child". Groups recurse with their own full name as the parent,
            // and only non-group fields are stored. Widgets that are not Field instances are
            // ignored.
            if (parent == null)
            {
                parent = string.Empty;
            }

            if (parent != string.Empty)
            {
                parent += ".";
            }

            foreach (DraneZo.Annotations.WidgetAnnotation wa in nodeCollection)
            {
                DraneZo.Forms.Field field = null;
                if (wa is DraneZo.Forms.Field)
                {
                    field = wa as DraneZo.Forms.Field;
                }

                if (field != null)
                {
                    string fieldFullName = parent + field.PartialName;
                    if (field.IsGroup)
                    {
                        CollectFields(field, fieldFullName, destination);
                    }
                    else
                    {
                        destination[fieldFullName] = field;
                    }
                }
            }
        }

        private int FindPageNumber(DraneZo.Forms.Field field)
        {
            for (int i = 1; i <= this.Document.Pages.Count; i++)
            {
                Page page = this.Document.Pages[i];
                for (int j = 1; j <= page.Annotations.Count; j++)
                {
                    if (page.Annotations[j].FullName == field.FullName)
                    {
                        return i;
                    }
                }
            }

            return 0;
        }

        private string[] GetOptionValues(DraneZo.Forms.OptionCollection options)
        {
            // Holds one value per option, in enumeration order.
            string[] result = new string[options.Count];
            int i = 0;
            foreach (DraneZo.Forms.Option op in options)
            {
                result[i++] = op.Value;
            }

            return result;
        }

        private string[][] GetOptionPairs(DraneZo.Forms.OptionCollection options)
        {
            // Each pair is [Value, Name], in enumeration order.
            string[][] result = new string[options.Count][];
            int i = 0;
            foreach (DraneZo.Forms.Option op in options)
            {
                result[i] = new string[2];
                result[i][0] = op.Value;
                result[i][1] = op.Name;
                i++;
            }

            return result;
        }

        private DefaultValueDictionary<string, string> GetChoiceWidgetValues(DraneZo.Forms.ChoiceField choiceField)
        {
            DefaultValueDictionary<string, string> result = new DefaultValueDictionary<string, string>();
            // Pairs widget i with option i, from 1 up to the smaller of the two counts. For
            // example, 3 widgets and 2 options give at most 2 entries, keyed by widget name.
            // Widgets without a name are skipped.
            for (int i = 1; i <= System.Math.Min(choiceField.Count, choiceField.Options.Count); i++)
            {
                DraneZo.Annotations.WidgetAnnotation wa = choiceField[i];
                DraneZo.Forms.Option op = choiceField.Options[i];
                if (wa.Name != null && wa.Name != string.Empty)
                {
                    result[wa.Name] = op.Value;
                }
            }

            return result;
        }

        private DefaultValueDictionary<string, string> GetStateValues(DraneZo.Forms.Field field)
        {
            DefaultValueDictionary<string, string> result = new DefaultValueDictionary<string, string>();
            // For each widget, the Off entry of its appearance states is preferred, and the N
            // entry is used otherwise. When that entry passes HasOsu, the first key of its
            // dictionary other than Off is recorded as both key and value.
            for (int i = 1; i <= field.Count; i++)
            {
                DraneZo.Annotations.WidgetAnnotation wa = field[i];
                if (wa.States != null)
                {
                    IStreamObject state = wa.States.Entries["Off"];
                    if (state == null)
                    {
                        state = wa.States.Entries["N"];
                    }

                    if (state != null && state.HasOsu())
                    {
                        foreach (string key in state.GetDictionary().Keys())
                        {
                            if (key != "Off")
                            {
                                result[key] = key;
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        internal static bool HasImageAppearance(DraneZo.Annotations.WidgetAnnotation wa)
        {
            // Kid widgets are checked first, and any hit returns true.
            if (wa is DraneZo.Forms.Field)
            {
                foreach (DraneZo.Annotations.WidgetAnnotation wa2 in (DraneZo.Forms.Field)wa)
                {
                    if (HasImageAppearance(wa2))
                    {
                        return true;
                    }
                }
            }

            // Without a normal appearance or without image resources, the result is false before
            // any operator is scanned. Otherwise a Do operator must name an image that resolves,
            // and a lookup that throws counts as no image.
            XForm xform = wa.Appearance["N"];
            if (xform == null || xform.GetResources().Images.Count == 0)
            {
                return false;
            }

            bool foundImage = false;
            foreach (Operator op in xform.Contents)
            {
                if (op is DraneZo.Operators.Do)
                {
                    string imageName = ((DraneZo.Operators.Do)(object)op).Name;
                    XImage image = null;
                    try
                    {
                        image = xform.GetResources().Images[imageName];
                    }
                    catch (System.Exception)
                    {
                        image = null;
                    }

                    if (image != null)
                    {
                        foundImage = true;
                        break;
                    }
                }
            }

            return foundImage;
        }

        internal static FieldType ResolveFieldType(WidgetAnnotation widget)
        {
            // The checks run in sequence, and a later match overwrites an earlier one, so a widget
            // that is an instance of several classes gets the type from the last matching check.
            // Text boxes are split further: a USPS_DataMatrix key means Barcode, then Multiline
            // means MultiLineText, then an image appearance means Image, and anything else is
            // Text.
            FieldType result = FieldType.InvalidNameOrType;
            if (widget is DraneZo.Forms.TextBoxField)
            {
                if (widget.GetFieldDictionary().ContainsKey("USPS_DataMatrix"))
                {
                    result = FieldType.Barcode;
                }
                else if (((DraneZo.Forms.TextBoxField)(object)widget).Multiline)
                {
                    result = FieldType.MultiLineText;
                }
                else if (HasImageAppearance(widget))
                {
                    result = FieldType.Image;
                }
                else
                {
                    result = FieldType.Text;
                }
            }

            if (widget is DraneZo.Forms.CheckboxField)
            {
                result = FieldType.CheckBox;
            }

            if (widget is DraneZo.Forms.RadioButtonField)
            {
                result = FieldType.Radio;
            }

            if (widget is DraneZo.Forms.ComboBoxField)
            {
                result = FieldType.ComboBox;
            }

            if (widget is ButtonField)
            {
                if (HasImageAppearance(widget))
                {
                    result = FieldType.Image;
                }
                else
                {
                    result = FieldType.PushButton;
                }
            }

            if (widget is DraneZo.Forms.ListBoxField)
            {
                result = FieldType.ListBox;
            }

            if (widget is DraneZo.Forms.SignatureField)
            {
                result = FieldType.Signature;
            }

            return result;
        }

        private string GetExportValue(DraneZo.Forms.Field field)
        {
            // Checkboxes export "On" or "Off" from Checked rather than from their stored value.
            // Null becomes an empty string, so every leaf gets a V entry.
            string val = field.Value;
            if (FormFieldTransfer.IsCheckbox(field))
            {
                val = ((DraneZo.Forms.CheckboxField)(object)field).Checked ? "On" : "Off";
            }

            if (val == null)
            {
                val = string.Empty;
            }

            return val;
        }

        private void ExportFdfFields(DocumentContext fdfDocument, System.Collections.Generic.ICollection<DraneZo.Annotations.WidgetAnnotation> nodeCollection, IMutableNodeList fields)
        {
            // Every entry gets T from the partial name. Groups get a Kids array filled
            // recursively, and leaves get a V entry from GetExportValue.
            foreach (DraneZo.Forms.Field field in nodeCollection)
            {
                DictionaryNode fieldDic = new DictionaryNode(fdfDocument);
                fieldDic.SetChild("T", new EncodedText2(fdfDocument, field.PartialName));
                if (field.IsGroup)
                {
                    JsonArrayNode childFields = new JsonArrayNode(fdfDocument);
                    ExportFdfFields(fdfDocument, field, childFields);
                    fieldDic.SetChild("Kids", childFields);
                }
                else
                {
                    fieldDic.SetChild("V", new EncodedText2(fdfDocument, this.GetExportValue(field)));
                }

                fields.Add(fieldDic);
            }
        }

        private bool HasChildElements(XmlNode root)
        {
            // Only element children make a node a container; text, CDATA and comment children do
            // not count.
            if (root.HasChildNodes)
            {
                foreach (XmlNode node in root.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void ExportXfaFdfFields(DocumentContext fdfDocument, XmlNodeList nodeCollection, IMutableNodeList fields, string parent)
        {
            // Named field and value nodes become FDF dictionaries titled "name[index]". Value
            // nodes take their value from the XFA indexer and add V only when it is non-empty.
            // Other elements are flattened into the current list with the parent path kept.
            foreach (XmlNode node in nodeCollection)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                int index = 0;

                if (node.Name == "field" || node.Name == "value")
                {
                    string fullName = null;
                    string partialName = null;
                    string fieldName = parent;
                    if (node.Attributes != null)
                    {
                        if (node.Attributes["name"] != null)
                        {
                            fullName = node.Attributes["name"].Value;
                        }
                    }

                    do
                    {
                        DictionaryNode fieldItem = null;

                        if (fullName != null)
                        {
                            partialName = string.Format("{0}[{1}]", fullName, index);
                            if (parent == string.Empty || parent == null)
                                fieldName = partialName;
                            else
                                fieldName = parent + "." + partialName;
                        }

                        // Instance 0 always proceeds. Later instances continue only while
                        // XFA.IsFieldHidden returns true for the indexed full name, and the loop
                        // stops at 1000.
                        if (index > 0 && (fullName == null || !this.Document.Form.XFA.IsFieldHidden(fieldName)))
                            break;

                        if (fullName != null)
                        {
                            fieldItem = new DictionaryNode(fdfDocument);
                            fieldItem.SetChild("T", new EncodedText2(fdfDocument, partialName));
                            fields.Add(fieldItem);
                        }

                        if (node.Name == "field")
                        {
                            if (fieldItem != null)
                            {
                                JsonArrayNode childNodes = new JsonArrayNode(fdfDocument);
                                fieldItem.SetChild("Kids", childNodes);
                                ExportXfaFdfFields(fdfDocument, node.ChildNodes,
                                    childNodes, fieldName);
                            }
                            else
                            {
                                // A nameless field node adds its children to the current list
                                // instead of to a Kids array of its own.
                                ExportXfaFdfFields(fdfDocument, node.ChildNodes,
                                    fields, fieldName);
                            }
                        }
                        else if (node.Name == "value" && fieldItem != null)
                        {
                            string val = this.Document.Form.XFA[fieldName];
                            if (!string.IsNullOrEmpty(val))
                            {
                                fieldItem.SetChild("V", new EncodedText2(fdfDocument, val));
                            }
                        }
                        index++;

                    } while (index < 1000);
                }
                else
                {
                    ExportXfaFdfFields(fdfDocument, node.ChildNodes,
                        fields, parent);
                }
            }
        }

        private void ExportDataFdfFields(DocumentContext fdfDocument, XmlNodeList nodeCollection, IMutableNodeList fields)
        {
            Dictionary<string, int> groups = new Dictionary<string, int>();
            foreach (XmlNode node in nodeCollection)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                int index = 0;
                if (groups.ContainsKey(node.Name))
                {
                    index = groups[node.Name];
                }

                DictionaryNode fieldItem = new DictionaryNode(fdfDocument);
                fieldItem.SetChild("T", new EncodedText2(fdfDocument, string.Format("{0}[{1}]", node.Name, index)));
                groups[node.Name] = index + 1;

                if (HasChildElements(node))
                {
                    JsonArrayNode childFields = new JsonArrayNode(fdfDocument);
                    ExportDataFdfFields(fdfDocument, node.ChildNodes,
                        childFields);
                    fieldItem.SetChild("Kids", childFields);
                }
                else
                {
                    string val = string.Empty;
                    if (node.FirstChild != null)
                    {
                        if (node.ChildNodes.Count != 0)
                        {
                            val = node.FirstChild.InnerText;
                            fieldItem.SetChild("V", new EncodedText2(fdfDocument, val));
                        }
                    }
                }

                fields.Add(fieldItem);
            }
        }

        private void WriteFieldElements(System.Collections.Generic.ICollection<DraneZo.Annotations.WidgetAnnotation> nodeCollection, XmlTextWriter writer)
        {
            foreach (DraneZo.Forms.Field field in nodeCollection)
            {
                if (field is DraneZo.Forms.ButtonField)
                {
                    continue;
                }

                writer.WriteStartElement(field.PartialName);
                if (field.IsGroup)
                {
                    this.WriteFieldElements(field, writer);
                }
                else
                    writer.WriteString(field.Value);
                writer.WriteEndElement();
            }
        }

        private void WriteFieldNodes(System.Collections.Generic.ICollection<DraneZo.Annotations.WidgetAnnotation> nodeCollection, XmlTextWriter writer)
        {
            foreach (DraneZo.Forms.Field field in nodeCollection)
            {
                if (field is DraneZo.Forms.ButtonField)
                {
                    continue;
                }

                writer.WriteStartElement("field");
                writer.WriteAttributeString("name", field.PartialName);
                if (field.IsGroup)
                {
                    this.WriteFieldNodes(field, writer);
                }
                else
                {
                    writer.WriteStartElement("value");
                    writer.WriteString(this.GetExportValue(field));
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }

        private bool IsPlainTextField(string pathToTemplateNode)
        {
            // True only when the field template has a ui child whose presence attribute is
            // "hidden". ImportXfaNodes then keeps line breaks in the imported value.
            bool isPlainText = false;
            System.Xml.XmlNode templateFieldNode = this.Document.Form.XFA.GetFieldTemplate(pathToTemplateNode);
            if (templateFieldNode != null)
            {
                System.Xml.XmlNode UI = templateFieldNode.SelectSingleNode("ui", this.Document.Form.XFA.NamespaceManager);
                if (UI != null)
                {
                    XmlAttribute format = UI.Attributes["presence"];
                    if (format != null && format.Value == "hidden")
                    {
                        isPlainText = true;
                    }
                }
            }

            return isPlainText;
        }

        private void ImportXfaNodes(System.Xml.XmlNodeList nodes, System.Collections.Generic.ICollection<DraneZo.Annotations.WidgetAnnotation> nodeCollection, string parent)
        {
            // Counts sibling elements by name to give each repeat its index. For example, two
            // <item> siblings become "item[0]" and "item[1]", each prefixed by the parent path.
            Dictionary<string, int> groups = new Dictionary<string, int>();
            foreach (XmlNode node in nodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                int index = 0;
                if (groups.ContainsKey(node.Name))
                {
                    int tmp = groups[node.Name];
                    index = tmp;
                }

                // The counter is keyed by the qualified Name, while the path segment uses
                // LocalName.
                string customFieldName = string.Format("{0}[{1}]", node.LocalName, index);
                string fieldName;
                if (parent == null)
                    fieldName = customFieldName;
                else
                    fieldName = parent + "." + customFieldName;

                DraneZo.Forms.Field field = this.FindField(nodeCollection, customFieldName);
                // The matching AcroForm field is searched only within the parent's field
                // collection. The counter is bumped before recursion, and the recursive call
                // starts its own counters.
                groups[node.Name] = index + 1;

                // Elements with element children recurse with the found field, possibly null, as
                // the new collection. FindField returns null when that collection is null.
                if (HasChildElements(node))
                {
                    this.ImportXfaNodes(node.ChildNodes, field, fieldName);
                }
                else
                {
                    // A leaf's value is the text or CDATA of its first child. Line breaks are
                    // removed unless IsPlainTextField is true for the full name, and any other
                    // first child leaves the value empty.
                    string val = string.Empty;
                    if (node.FirstChild != null)
                    {
                        if (node.FirstChild.NodeType == XmlNodeType.Text || node.FirstChild.NodeType == XmlNodeType.CDATA)
                        {
                            val = node.FirstChild.InnerText;
                            if (!this.IsPlainTextField(fieldName))
                            {
                                val = this.RemoveLineBreaks(val);
                            }
                        }
                    }

                    // Dynamic forms count as success when an XFA template exists for the full
                    // name. Other forms count as success when an AcroForm field was found.
                    bool isOk = false;
                    if (this.Document.Form.Type == FormType.Dynamic)
                    {
                        isOk = this.Document.Form.XFA.GetFieldTemplate(fieldName) != null;
                    }
                    else
                    {
                        isOk = field != null;
                    }

                    if (isOk)
                    {
                        importResults.Add(new FormImportResult(fieldName, ImportStatus.Success));
                    }
                    else
                    {
                        importResults.Add(new FormImportResult(fieldName, ImportStatus.FieldNotFound));
                    }

                    if (field != null)
                    {
                        // Checkboxes are unchecked by "Off" or "0" and checked by any other value,
                        // including an empty one.
                        if (field is DraneZo.Forms.CheckboxField)
                        {
                            ((DraneZo.Forms.CheckboxField)(object)field).Checked = (val != "Off" && val != "0");
                        }
                        else
                        {
                            field.Value = val;
                            // When the element declares an xmlns:xfa namespace that starts with
                            // the XFA data schema URI and the field is a button or a text box, the
                            // value is also decoded from Base64 and added as an image.
                            if (node.Attributes["xmlns:xfa"] != null && node.Attributes["xmlns:xfa"].Value.StartsWith(
                                "http://www.xfa.org/schema/xfa-data/1.0/") && (field is ButtonField || field is TextBoxField))
                            {
                                var imgStream = new MemoryStream(Convert.FromBase64String(val));
                                var img = System.Drawing.Image.FromStream(imgStream);
                                if (field is TextBoxField)
                                    ((TextBoxField)field).AddImage(img);
                                else if (field is ButtonField)
                                    ((ButtonField)field).AddImage(img);
                            }
                        }
                    }
                    else
                    {
                        // Without an AcroForm field, the value goes to the XFA indexer under the
                        // full indexed name.
                        this.Document.Form.XFA[fieldName] = val;
                    }
                }

                //load attributes
                if ((node.Attributes.Count != 0) && (this.Document.Form.XFA.Datasets != null))
                {
                    // Attributes other than xmlns: declarations are copied onto the matching data
                    // node, and missing ones are created. A value is only changed when it differs
                    // and the destination stream is not the source stream itself.
                    XmlNode destCopy = this.FindDataNode(fieldName);
                    if (destCopy != null)
                    {
                        foreach (XmlAttribute attr in node.Attributes)
                        {
                            if (attr.Name.Length < 5 || !attr.Name.StartsWith("xmlns:"))
                            {
                                XmlAttribute destPropAttr = destCopy.Attributes[attr.Name];
                                if (destPropAttr == null)
                                {
                                    destPropAttr = destCopy.OwnerDocument.CreateAttribute(attr.Name);
                                    destCopy.Attributes.Append(destPropAttr);
                                }

                                if (destPropAttr != null && destPropAttr.Value != attr.Value
                                    && !this.IsDestinationSameAsSource())
                                {
                                    destPropAttr.Value = attr.Value;
                                }
                            }
                        }
                    }
                }
            }
        }

        private DraneZo.Forms.Field FindField(System.Collections.Generic.ICollection<DraneZo.Annotations.WidgetAnnotation> nodeCollection, string customFieldName)
        {
            string index = customFieldName;
            string subField = string.Empty;
            // Splits at the first "[0].": "form1[0].page[0]" gives the head "form1" and the rest
            // "page[0]". Without that marker the whole name is the head.
            int n = customFieldName.IndexOf("[0].");
            if (n != -1)
            {
                index = customFieldName.Substring(0, n);
                subField = customFieldName.Substring(n + 4, customFieldName.Length - n - 4);
            }

            DraneZo.Forms.Field result = null;
            if (nodeCollection != null)
            {
                foreach (DraneZo.Forms.Field field in nodeCollection)
                {
                    // A field matches when its PartialName equals the whole name, or when its name
                    // with one trailing "[0]" removed equals the head. In the second case the rest
                    // of the name is resolved recursively among its kids.
                    string fieldName = field.PartialName;
                    if (fieldName.EndsWith("[0]"))
                    {
                        fieldName = fieldName.Remove(fieldName.Length - 3, 3);
                    }

                    if (field.PartialName == customFieldName)
                    {
                        result = field;
                        break;
                    }

                    if (fieldName == index)
                    {
                        result = field;
                        if (subField != string.Empty)
                        {
                            result = this.FindField(field, subField);
                        }

                        break;
                    }

                    // Fields whose name starts with "form1[" are also searched recursively for the
                    // whole name, and the search stops at the first hit.
                    if (field.PartialName.StartsWith("form1["))
                    {
                        result = this.FindField(field, customFieldName);
                        if (result != null)
                        {
                            break;
                        }
                    }
                }
            }

            return result;
        }

        private void ImportFdfValue(INamedValueMap dic, DraneZo.Forms.Field field, string currentField)
        {
            // Runs only when a V entry exists. The value is read through GetYuv when HasYuv holds,
            // otherwise through GetEpg when HasEpg holds; anything else throws ArgumentException
            // and stops the import.
            if (dic.ContainsKey("V"))
            {
                string val = string.Empty;
                IStreamObject v = dic["V"];
                if (v.HasYuv())
                {
                    val = v.GetYuv().ToString();
                }
                else if (v.HasEpg())
                {
                    val = v.GetEpg().ReadToken();
                }
                else
                {
                    throw new ArgumentException("Unsupported type of value has been read from fdf.");
                }

                bool isOk = false;
                if (this.Document.Form.Type == FormType.Dynamic)
                {
                    isOk = this.Document.Form.XFA.GetFieldTemplate(currentField) != null;
                }
                else
                {
                    isOk = field != null;
                }

                importResults.Add(new FormImportResult(currentField, (isOk ? ImportStatus.Success : ImportStatus.FieldNotFound)));
                if (field != null)
                {
                    // A checkbox without kid widgets is checked only when the value equals its
                    // on-state name. Every other field takes the value as it is. Without a field,
                    // XFA documents receive the value through the indexer under the dotted path.
                    if (field is DraneZo.Forms.CheckboxField && field.Count == 0)
                    {
                        ((DraneZo.Forms.CheckboxField)(object)field).Checked = val ==
                            ((DraneZo.Forms.CheckboxField)(object)field).OnStateName();
                    }
                    else
                    {
                        field.Value = val;
                    }
                }
                else if (this.Document.Form.HasXfa)
                {
                    this.Document.Form.XFA[currentField] = val;
                }
            }
        }

        private void ImportFdfFields(IMutableNodeList fields, ICollection<WidgetAnnotation> nodeCollection, string parent)
        {
            foreach (IStreamObject a in fields)
            {
                INamedValueMap dic = a.GetDictionary();
                // The T entry names the segment. The dotted path is used for reporting and for XFA
                // lookups, while FindField searches only the current collection by that segment.
                // Entries with Kids recurse with the found field as the collection, leaves with V
                // import a value, and entries with neither are skipped.
                string fieldName = dic["T"].GetEpg().ReadLine();
                string currentField = null;
                if (parent != null)
                {
                    currentField = parent + "." + fieldName;
                }
                else
                {
                    currentField = fieldName;
                }

                DraneZo.Forms.Field field = this.FindField(nodeCollection, fieldName);

                if (dic.ContainsKey("Kids"))
                {
                    this.ImportFdfFields(dic["Kids"].GetSdl(), field, currentField);
                }
                else if (dic.ContainsKey("V"))
                {
                    this.ImportFdfValue(dic, field, currentField);
                }
            }
        }


        internal XmlNode FindTemplateNode(string name)
        {
            if (this.Document.Form.HasXfa)
            {
                // Selects the parent of the bind element whose ref is "$data.xfa:data." followed
                // by the name. For example, "x" matches ref "$data.xfa:data.x".
                return this.Document.Form.XFA.Template.SelectSingleNode(
                    string.Format("//xfa:subform/xfa:bind[@ref=\"$data.xfa:data.{0}\"]/..", name));
            }

            return null;
        }


        private System.Xml.XmlNamespaceManager CreateTemplateNamespaceManager()
        {
            // Built on the template document's name table. It registers only the pdf prefix used
            // by the caption query in GetFieldFacade.
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(this.Document.Form.XFA.Template.OwnerDocument.NameTable);
            nsmanager.AddNamespace("pdf", "http://ns.adobe.com/xdp/pdf/");
            return nsmanager;
        }

        private System.Xml.XmlNamespaceManager CreateDatasetsNamespaceManager()
        {
            // Registers the xfa prefix for queries against the datasets.
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(this.Document.Form.XFA.Datasets.OwnerDocument.NameTable);
            nsmanager.AddNamespace("xfa", "adobe:data:xfa:2006-05-18");
            return nsmanager;
        }


        private System.Collections.Generic.List<int> SkipFirst(System.Collections.Generic.List<int> list)
        {
            List<int> result = new List<int>();
            for (int i = 1; i < list.Count; i++)
            {
                result.Add(list[i]);
                continue;
            }

            return result;
        }

        private System.Xml.XmlNode FindTemplateNode(string name, bool IsXFA)
        {
            // The flag chooses between XFA.GetFieldTemplate and the bind-based subform lookup.
            return IsXFA ? this.Document.Form.XFA.GetFieldTemplate(name) : this.FindTemplateNode(name);
        }


        private System.Xml.XmlNode FindDataNode(string name)
        {
            int idx;
            string tmpPath = string.Empty;
            string[] path = name.Split(new char[] { '.' });
            foreach (string t in path)
            {
                idx = t.IndexOf('[');
                int index = 0;
                string elemName = t;
                if (idx != -1)
                {
                    elemName = t.Substring(0, idx);
                    idx++;
                    string strIndex = string.Empty;
                    for (; idx < t.Length; idx++)
                    {
                        char ch = t[idx];
                        if (ch >= '0' && ch <= '9')
                        {
                            strIndex += ch;
                        }

                        if (ch == ']')
                        {
                            break;
                        }
                    }

                    index = Convert.ToInt32(strIndex);
                }

                tmpPath += string.Format(@"/*[local-name()='{0}'][position()={1}]", elemName, index + 1);
            }

            tmpPath = "/xfa" + tmpPath;

            XmlNamespaceManager nsmanager = this.CreateDatasetsNamespaceManager();
            return this.Document.Form.XFA.Datasets.SelectSingleNode(tmpPath, nsmanager);
        }

        private IChannelState FindMarkedContentReference(ITreeNode2 node, int index)
        {
            // Intermediate nodes carry [start, end] limits in their data. The search descends into
            // the first child whose range contains the index.
            if (node.GetChildren() != null)
            {
                foreach (ITreeNode2 sn in node.GetChildren())
                {
                    int start = (int)sn.GetData()[0].GetSm().IntValue();
                    int end = (int)sn.GetData()[1].GetSm().IntValue();
                    if (index >= start)
                    {
                        if (index <= end)
                        {
                            return this.FindMarkedContentReference(sn, index);
                        }
                    }
                }
            }
            else
            {
                // At a leaf, the limits default to 0 and the entry count minus 1. The entry at
                // index minus start is returned, so limits [10, 19] with index 12 give entry 2.
                // Indices out of range yield null.
                int start = 0;
                int end = node.GetEntries().Length - 1;
                if (node.GetData() != null)
                {
                    start = (int)node.GetData()[0].GetSm().IntValue();
                    end = (int)node.GetData()[1].GetSm().IntValue();
                }

                if (index >= start && index <= end)
                {
                    if (index - start < node.GetEntries().Length)
                    {
                        return node.GetEntries()[index - start].GetValue().GetWav();
                    }
                }
            }

            return null;
        }

        private INamedValueMap GetMarkedContentProperties(int page)
        {
            INamedValueMap resultDic = null;

            // Starts from the Properties entry of the structure root. Returns null when the root,
            // its dictionary, that entry or the matching leaf is missing.
            if (this.Document.rawDocument.GetCatalog().GetStructureRoot() != null)
            {
                INamedValueMap resDic = this.Document.rawDocument.GetCatalog().GetStructureRoot().GetDictionary();
                if (resDic != null)
                {
                    if (resDic.ContainsKey("Properties"))
                    {
                        LinkedAssociation resDict = new LinkedAssociation(resDic["Properties"].GetWav());
                        IChannelState markRef = this.FindMarkedContentReference(resDict, page);
                        if (markRef != null)
                        {
                            resultDic = markRef.GetDictionary();
                        }
                    }
                }
            }

            return resultDic;
        }

        private INumericValue GetCaptionMarkedContentId(int page)
        {
            // Follows OC, then the first element of the Usage array, then that element's Usage
            // entry. Any missing link returns null.
            INamedValueMap dictionary = this.GetMarkedContentProperties(page);
            if (dictionary != null)
            {
                if (dictionary.ContainsKey("OC"))
                {
                    dictionary = dictionary["OC"].GetDictionary();
                    if (dictionary.ContainsKey("Usage"))
                    {
                        if (dictionary["Usage"].HasSdl())
                        {
                            INamedValueMap usage = dictionary["Usage"].GetSdl()[0].GetDictionary();
                            if (usage != null)
                            {
                                if (usage.ContainsKey("Usage"))
                                {
                                    return usage["Usage"].GetSm();
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        private System.Collections.Generic.List<Operator> GetMarkedContentOperators(DraneZo.OperatorCollection operators, int MCID, string tag)
        {
            // Skips operators until it reaches a BDC with the given tag and a numeric MCID equal
            // to the target. From there every operator is collected while the nesting depth is
            // counted over BDC/BMC and EMC, and collection stops when the depth returns to 0. For
            // example, BDC(match) Tj BMC Tj EMC EMC gives depths 1, 1, 2, 2, 1, 0 and all six
            // operators. Without a match the list is empty.
            int startOpen = 0;
            bool marked = false;
            List<Operator> result = new List<Operator>();
            foreach (Operator op in operators)
            {
                if (!marked)
                {
                    if (op is DraneZo.Operators.BDC)
                    {
                        string currentTag = ((DraneZo.Operators.BDC)(object)op).Tag;
                        System.Collections.Generic.Dictionary<string, PdfValue> currentProps =
                            ((DraneZo.Operators.BDC)(object)op).GetProperties();
                        if (currentProps.ContainsKey("MCID"))
                        {
                            if (currentProps["MCID"].IsNumber() && currentTag.Equals(tag))
                            {
                                if (currentProps["MCID"].GetInt() == MCID)
                                {
                                    marked = true;
                                }
                            }
                        }
                    }
                }

                if (marked)
                {
                    result.Add(op);
                    if (op is DraneZo.Operators.BDC || op is DraneZo.Operators.BMC)
                    {
                        startOpen++;
                    }
                    else if (op is DraneZo.Operators.EMC)
                    {
                        startOpen--;
                        if (startOpen == 0)
                        {
                            break;
                        }
                    }
                }
            }

            return result;
        }

        #region Legacy methods

        /// <summary>
        /// Fills form from an XML data stream. This is a legacy method. Use ImportXml.
        /// </summary>
        public void ImportXml(Stream inputXmlStream, bool IgnoreFormTemplateChanges)
        {
            // The flag has no effect; the call behaves exactly like ImportXml(Stream).
            ImportXml(inputXmlStream);
        }

        /// <summary>
        /// Fills the form field with the value specified.
        /// </summary>
        /// <param name="fieldName">Field name to be filled.</param>
        /// <param name="value">String containing the value to be entered into the specified field.</param>
        /// <param name="fitFontSize">Unused parameter.</param>
        /// <returns>Returns true, if value is accepted.</returns>
        public bool FillField(string fieldName, string value, bool fitFontSize)
        {
            // fitFontSize is ignored, and the result is exactly that of the two-argument overload.
            return FillField(fieldName, value);
        }
    
        #endregion


    }
}
