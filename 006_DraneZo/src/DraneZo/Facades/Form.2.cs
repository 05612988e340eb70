/*
 * Wraps a bound PDF Document so callers can read, fill, flatten and rename AcroForm and XFA form
 * fields, and move field data in and out as FDF, XFDF and XML. Constructors and obsolete
 * properties set the source and destination fields; setting a source binds the document at once
 * through BindPdf. The obsolete Save and Close later use those fields to choose between writing
 * back in place, writing to a separate destination, or sending to an HTTP response, and to decide
 * which streams to dispose. Most lookups go through Document.Form.GetWidgetAnnotation and fall
 * back to the XFA template or data when no AcroForm field matches. Import methods clear and refill
 * importResults, which ImportResult exposes as a snapshot array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using DraneZo.Forms;
using DraneZo.Facades;
using System.IO;
using System.Web;
using DraneZo.Operators;
using DraneZo.Annotations;
using DraneZo.Text;

namespace DraneZo.Facades
{
    /// <summary>
    /// Class for handling PDF document Forms
    /// </summary>
    public sealed class Form : SaveableFacade
    {
        /// <summary>
        /// Pairs a field name with the outcome of importing a value into it. ImportFdf, both
        /// ImportXml paths and ImportXfdf add one per field they see, and ImportResult returns them
        /// to the caller.
        /// </summary>
        public class FormImportResult
        {
            private ImportStatus _status;
            private string _name;

            /// <summary>
            /// Internal, so results are created only inside this assembly, by the import methods,
            /// and stay read-only for callers.
            /// </summary>
            internal FormImportResult(string name, ImportStatus status)
            {
                _name = name;
                _status = status;
            }
            /// <summary>
            /// Describes if import completed successfully.
            /// </summary>
            public ImportStatus Status
            {
                get { return _status; }
            }

            /// <summary>
            /// field name we are trying to import data to.
            /// </summary>
            public string FieldName
            {
                get { return _name;  }
            }
        }

        /// <summary>
        /// Result of importing a single field.
        /// </summary>
        public enum ImportStatus
        {
            Success = 0,
            /// <summary>
            /// Recorded when a name from the imported data does not resolve. For dynamic XFA forms
            /// that means no XFA field template; otherwise it means no AcroForm field.
            /// </summary>
            FieldNotFound = 1,
        }


        /// <summary>
        /// Stream the document was bound from. Save(Stream) and IsMemoryStreamUsed compare against
        /// it by reference to detect the in-place setup. CloseInternalSource disposes it only while
        /// srcFileName is non-null, that is, when a path was given.
        /// </summary>
        private Stream _srcStream;
        /// <summary>
        /// Target for the obsolete Save(). In the in-place setup it is the same object as
        /// _srcStream.
        /// </summary>
        private Stream _destStream;
        /// <summary>
        /// True only when DestFileName created the destination stream. CloseInternalDestination
        /// then disposes the stream; a caller-supplied stream is rewound instead.
        /// </summary>
        private bool _isOwnDestStream;
        private string srcFileName;
        private string destFileName;
        /// <summary>
        /// Set only by the ConvertTo setter and never reset here. While it is true, every Save
        /// overload runs a conversion to destFormat first.
        /// </summary>
        private bool isConversion;
        /// <summary>
        /// Target format for that conversion; defaults to PDF 1.7 when ConvertTo was never set.
        /// </summary>
        private PdfFormat destFormat = PdfFormat.v_1_7;
        /// <summary>
        /// Set to true by each method that changes field data: filling, flattening, importing,
        /// renaming, or adding barcodes and images.
        /// </summary>
        private bool isFieldsNeedToBeFilled;
        private ContentDisposition contentDisposition;
        /// <summary>
        /// When non-null, the obsolete Save() sends the document to this response instead of to
        /// _destStream.
        /// </summary>
        private HttpResponse _response;

        /// <summary>
        /// Passed with the document when saving to an HTTP response; defaults to a new
        /// PdfSaveOptions.
        /// </summary>
        private SaveOptions _saveOptions = new PdfSaveOptions();

        /// <summary>
        /// File name sent with the HTTP response; "form.pdf" unless AttachmentName changes it.
        /// </summary>
        private string _attachmentName = "form.pdf";

        /// <summary>
        /// Import outcomes from the most recent ImportFdf, ImportXml or ImportXfdf call. Each of
        /// those clears the list before adding entries, so results never build up across calls.
        /// </summary>
        private List<FormImportResult> importResults = new List<FormImportResult>();

        /// <summary>
        /// Create Form facade from source and destination streams.
        /// </summary>
        /// <param name="srcStream">Input stream containing PDF file.</param>
        /// <param name="destStream">Стрим, в который будет записан результат.</param>
        [Obsolete("Use constructor without destination.")]
        public Form(Stream srcStream, Stream destStream)
        {
            // The SrcStream setter binds the document immediately. DestStream only records the
            // target and marks it caller-owned, so the order of these two assignments does not
            // matter for binding.
            this.SrcStream = srcStream;
            this.DestStream = destStream;
        }

        /// <summary>
        /// Constructor for empty Form facade object.
        /// </summary>
        public Form()
        {
        }

        /// <summary>
        /// Create Form facade from Stream containing input PDF file.
        /// </summary>
        /// <param name="srcFileName">Input PDF file path.</param>
        public Form(string srcFileName)
        {
            // The SrcFileName setter opens the file for shared reading, binds it, and marks the
            // stream as owned, so Close disposes it.
            this.SrcFileName = srcFileName;
        }

        /// <summary>
        /// Create Form facade from Stream containing input PDF file
        /// </summary>
        /// <param name="srcStream">Input stream containing PDF file.</param>
        public Form(Stream srcStream)
        {
            // Binding happens inside the SrcStream setter. srcFileName stays null, so Close leaves
            // this caller-owned stream open.
            this.SrcStream = srcStream;
        }
        /// <summary>
        /// Create Form facade from Stream containing input PDF file.
        /// </summary>
        /// <param name="srcFileName">Input PDF file path.</param>
        /// <param name="destFileName">Путь к файлу на диске, в который будет записан результат. Если null, результат будет записан в srcFileName, т.е. в исходный файл.</param>
        [Obsolete("Use constructor without destination.")]
        public Form(string srcFileName, string destFileName)
        {
            // Paths are compared as full paths and case-insensitively. When both point to the same
            // file, or no destination is given, one read/write stream serves as source and
            // destination, and Save writes back into it.
            if (destFileName == null || Path.GetFullPath(srcFileName).ToLower() == Path.GetFullPath(destFileName).ToLower())
            {
                // inplace mode
                this.srcFileName = srcFileName;
                // destFileName can still be null here; only the path comparison, or a null
                // destination, selects this branch.
                this.destFileName = destFileName;
                // Opened for reading and writing, because in this mode Save writes back into the
                // same stream it read from.
                _srcStream = new System.IO.FileStream(srcFileName, FileMode.Open, FileAccess.ReadWrite);
                // Because both fields hold the same object, IsMemoryStreamUsed returns true, which
                // leads Save to call Document.Save() with no target.
                _destStream = _srcStream;
                // Binding directly, rather than through the SrcStream setter, keeps srcFileName
                // set, so CloseInternalSource later disposes the file stream. The XFA FlushPackage
                // step in that setter is skipped here.
                this.BindPdf(_srcStream);
            }
            else
            {
                // DestFileName creates or truncates the destination file right away
                // (FileMode.Create) and marks it owned. After that, SrcFileName opens and binds
                // the source.
                this.DestFileName = destFileName;
                this.SrcFileName = srcFileName;
            }
        }

        /// <summary>
        /// Create Form facade from Stream containing input PDF file.
        /// </summary>
        /// <param name="srcFileName">Input PDF file path.</param>
        /// <param name="destStream">Стрим, в который будет записан результат.</param>
        [Obsolete("Use constructor without destination.")]
        public Form(string srcFileName, Stream destStream)
        {
            // The source file is opened and bound first. The destination stream stays caller-owned
            // and is only rewound on Close.
            this.SrcFileName = srcFileName;
            this.DestStream = destStream;
        }
        /// <summary>
        /// Create Form facade from Stream containing input PDF file
        /// </summary>
        /// <param name="srcStream">Input stream containing PDF file.</param>
        /// <param name="destFileName">Путь к файлу на диске, в который будет записан результат.</param>
        [Obsolete("Use constructor without destination.")]
        public Form(Stream srcStream, string destFileName)
        {
            // DestFileName truncates or creates its file even if Save is never called.
            this.SrcStream = srcStream;
            this.DestFileName = destFileName;
        }

        /// <summary>
        /// Create Form facade from <see cref="DraneZo.Document"/>
        /// </summary>
        /// <param name="document">PDF document.</param>
        public Form(Document document) : base(document){}

        /// <summary>
        /// Create Form facade from <see cref="DraneZo.Document"/>
        /// </summary>
        /// <param name="document">PDF document.</param>
        /// <param name="destFileName">Путь к файлу на диске, в который будет записан результат.</param>
        [Obsolete("Use constructor without destination.")]
        public Form(Document document, string destFileName) : base(document)
        {
            // The destination file is created or truncated as soon as this constructor runs,
            // before any field is filled.
            this.DestFileName = destFileName;
        }
        /// <summary>
        /// Create Form facade from <see cref="DraneZo.Document"/>
        /// </summary>
        /// <param name="document">PDF document.</param>
        /// <param name="destStream">Стрим, в который будет записан результат.</param>
        [Obsolete("Use constructor without destination.")]
        public Form(Document document, Stream destStream) : base(document)
        {
            // A stream given here is not disposed by Close; if it can seek, Close rewinds it to
            // position 0 so the caller can read the result.
            this.DestStream = destStream;
        }

        /// <summary>
        /// Создает экземпляр класса Form для заполнения полей формы
        /// </summary>
        /// <param name="inputStream">Поток для чтения исходного PDF файла</param>
        /// <param name="response">Поток, в который будет записан результат после вызова метода FillForm</param>
        [Obsolete("Use constructor without destination.")]
        public Form(Stream inputStream, HttpResponse response)
        {
            // With _response set, the obsolete Save() sends the document to this response, closes
            // only the source and returns.
            this.SrcStream = inputStream;
            _response = response;
        }

        /// <summary>
        /// Создает экземпляр класса Form для заполнения полей формы
        /// </summary>
        /// <param name="inputFile">Поток для чтения исходного PDF файла</param>
        /// <param name="response">Поток, в который будет записан результат после вызова метода FillForm</param>
        [Obsolete("Use constructor without destination.")]
        public Form(String inputFile, HttpResponse response)
        {
            // SrcFileName opens and binds the file, so the source is owned and disposed when
            // Save() closes it.
            this.SrcFileName = inputFile;
            _response = response;
        }

        /// <summary>
        /// Contains results of input data validation.
        /// </summary>
        public Form.FormImportResult[] ImportResult
        {
            get
            {
                // ToArray returns a new array each time, so changes to the returned array do not
                // touch importResults.
                return this.importResults.ToArray();
            }
        }

        #region Public properties

        /// <summary>
        /// Путь к исходному файлу, над которым будут выполняться операции с формой.
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string SrcFileName
        {
            get { return srcFileName; }
            set
            {
                // Assigning SrcStream binds the document and clears srcFileName. The path is
                // stored only afterwards, so a file opened here counts as facade-owned and
                // CloseInternalSource disposes it.
                this.SrcStream = new System.IO.FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
                srcFileName = value;
            }
        }

        /// <summary>
        /// Конвертнуть в указанный формат
        /// </summary>
        public PdfFormat ConvertTo
        {
            set
            {
                // The setter has no getter. Once it is called, all Save overloads convert to this
                // format before writing.
                isConversion = true;
                destFormat = value;
            }
        }

        /// <summary>
        /// Путь к файлу, в который будет записан результат выполнения операций с формой.
        /// </summary>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string DestFileName
        {
            get { return destFileName; }
            set
            {
                destFileName = value;
                // FileMode.Create truncates an existing file at once, so choosing a destination
                // destroys its previous contents even if nothing is saved later.
                _destStream = new System.IO.FileStream(destFileName, FileMode.Create, FileAccess.ReadWrite);
                // Ownership marks this stream for disposal in CloseInternalDestination rather than
                // rewinding.
                _isOwnDestStream = true;
            }
        }

        /// <summary>
        /// Исходный поток, над которым будут выполняться операции с формой.
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream SrcStream
        {
            get { return _srcStream; }
            set
            {
                _srcStream = value;
                // Clearing the path marks a caller-supplied stream as not owned, so
                // CloseInternalSource drops the reference without disposing it.
                srcFileName = null;

                // Goes through the overridden BindPdf, which stores the stream in _srcStream again
                // after the base binding succeeds.
                BindPdf(_srcStream);
                // Only forms carrying an XFA package are flushed. Every Save overload calls
                // ResetPackage on the same object before writing.
                if (this.Document.Form.XFA != null)
                {
                    this.Document.Form.XFA.FlushPackage();
                }
            }
        }

        /// <summary>
        /// Результирующий поток, в который будут записаны результаты выполнения операций с формой.
        /// </summary>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream DestStream
        {
            get { return _destStream; }
            set 
            {
                // A stream supplied by the caller is never disposed by this facade;
                // CloseInternalDestination only rewinds it.
                this._isOwnDestStream = false;
                _destStream = value; 
            }
        }

        /// <summary>
        /// Content disposition used when the result is written to an HTTP response.
        /// </summary>
        public ContentDisposition ContentDisposition
        {
            get { return contentDisposition; }
            set { contentDisposition = value; }
        }

        /// <summary>
        /// HTTP response the result is written to.
        /// </summary>
        public HttpResponse Response
        {
            get { return _response; }
            set { _response = value; }
        }

        /// <summary>
        /// Options used when the result is written to an HTTP response.
        /// </summary>
        public SaveOptions SaveOptions
        {
            get { return _saveOptions; }
            set { _saveOptions = value; }
        }

        /// <summary>
        /// Attachment name used when the result is written to an HTTP response.
        /// </summary>
        public string AttachmentName
        {
            get { return _attachmentName; }
            set { _attachmentName = value; }
        }

        /// <summary>
        /// The base binding runs first; if it throws, _srcStream keeps its previous value.
        /// </summary>
        protected override void BindPdf(Stream srcStream, string password)
        {
            base.BindPdf(srcStream, password);
            _srcStream = srcStream;
        }

        /// <summary>
        /// Recording the path is what later lets CloseInternalSource dispose the source stream when
        /// the facade closes.
        /// </summary>
        protected override void BindPdf(string srcFile, string password)
        {
            base.BindPdf(srcFile, password);
            srcFileName = srcFile;
        }

        #endregion

        /// <summary>
        /// возвращает полные имена всех полей формы
        /// </summary>
        public string[] FieldNames
        {
            get
            {
                // XML имена - технически имена XFA полей
                string[] result;
                int i;

                // Collects leaf AcroForm fields keyed by dotted full name. For example, a group
                // "addr" holding a field "city" gives the key "addr.city".
                SchemaDictionary<string, Field> fields = new SchemaDictionary<string, Field>();
                this.FillFieldName(this.Document.Form, string.Empty, fields);

                result = new string[fields.Keys.Count];
                i = 0;
                foreach (string key in fields.Keys)
                    result[i++] = key;

                // For dynamic XFA forms the AcroForm names are replaced entirely by the XFA field
                // names.
                if (this.Document.Form.Type == FormType.Dynamic)
                {
                    result = new string[this.Document.Form.XFA.FieldNames.Length];
                    i = 0;
                    foreach (string key in this.Document.Form.XFA.FieldNames)
                        result[i++] = key;
                }

                return result;
            }
        }

        /// <summary>
        /// Lists the full names of button fields whose activation action is a SubmitFormAction. The
        /// result is null, not an empty array, when there are none.
        /// </summary>
        public string[] FormSubmitButtonNames 
        {
            get
            {
                SchemaDictionary<string, Field> fields = new SchemaDictionary<string, Field>();
                this.FillFieldName(this.Document.Form, string.Empty, fields);

                List<string> names = new List<string>();
                foreach (string fieldName in fields.Keys)
                {
                    ButtonField field = fields[fieldName] as ButtonField;
                    if (field != null 
                        && field.OnActivated != null
                        && field.OnActivated is SubmitFormAction)
                    {
                        names.Add(fieldName);
                    }
                }

                // The null return for no matches is part of the contract, so callers must test for
                // null before using the array.
                if (names.Count > 0)
                {
                    string[] result = new string[names.Count];
                    for (int i = 0; i < names.Count; i++)
                        result[i] = names[i];
                    return result;
                }
                else 
                { 
                    return null; 
                }
            }
        }

        /// <summary>
        /// Получить информацию об отдельном поле формы
        /// </summary>
        /// <param name="fieldName">полное имя поля</param>
        /// <returns></returns>
        public FormFieldFacade GetFieldFacade(string fieldName)
        {
            ButtonField buttonField;
            CheckboxField checkboxField;

            Operator op = null;

            // Lookup is by full field name; an unknown name raises ArgumentException before any
            // facade is built.
            WidgetAnnotation widgetAnnotation = this.Document.Form.GetWidgetAnnotation(fieldName);
            if (widgetAnnotation == null)
                throw new ArgumentException("Unknown field");

            FormFieldFacade field = new FormFieldFacade();
            field.PageNumber = ((Field)widgetAnnotation).PageIndex;
            // Position has five entries: index 0 is always 1, then LLX, LLY, URX, URY. For
            // example, a rect from (10.5, 20) to (110.5, 50) gives [1, 10.5, 20, 110.5, 50].
            field.Position = new float[5];
            field.Position[0] = 1;

            field.Position[1] = (float)widgetAnnotation.Rect.LLX;
            field.Position[2] = (float)widgetAnnotation.Rect.LLY;
            field.Position[3] = (float)widgetAnnotation.Rect.URX;
            field.Position[4] = (float)widgetAnnotation.Rect.URY;
            // Box uses the lower-left corner plus width and height, each cast to int by
            // truncation. The rect in the example above becomes a Box of (10, 20, 100, 30).
            field.Box = new System.Drawing.Rectangle((int)field.Position[1], (int)field.Position[2], (int)widgetAnnotation.Rect.Width, (int)widgetAnnotation.Rect.Height);

            field.Caption = widgetAnnotation.Name;

            // Caption sources are tried in turn and later ones win: the widget Name; then, if that
            // is null, AlternateName; an XFA template assist/speak text; and finally text found in
            // tagged page content.
            if (field.Caption == null)
            {
                field.Caption = ((Field)widgetAnnotation).AlternateName;

                if (this.Document.Form.HasXfa && this.Document.Form.XFA.Template != null)
                {
                    XmlNode template = this.GetTemplateField(fieldName, true);
                    if (template != null)
                    {
                        // The prefix t is bound to the XFA template 2.4 namespace, so the
                        // assist/speak lookup only matches elements in that namespace.
                        XmlNamespaceManager nsmanager = this.GetTemplateNamespaceManager();

                        XmlNode caption = template.SelectSingleNode("t:assist/t:speak", nsmanager);
                        if (caption != null)
                            field.Caption = caption.InnerText;
                    }
                }

                // The widget's "Tx" entry is read as an integer and resolved through the structure
                // ParentTree by FindMarkedContentId. GetFontContent then returns the page
                // operators inside the matching marked-content block, and the text of every
                // TextShowOperator in them is joined.
                if (widgetAnnotation.Data.Contains("Tx"))
                {
                    string captionText = string.Empty;
                    INumericValue markedContentId = this.FindMarkedContentId(widgetAnnotation.Data["Tx"].ToNumber().GetInt());
                    if (markedContentId != null)
                    {
                        Page page = this.Document.Pages[((Field)widgetAnnotation).PageIndex];
                        foreach (Operator tempOp in GetFontContent(page.Contents, markedContentId.GetInt(), "Tx"))
                        {
                            op = tempOp;
                            if (!(op is TextShowOperator))
                                continue;

                            captionText += ((TextShowOperator)op).Text;
                        }
                    }
                    // An empty result keeps the caption chosen by the earlier steps, so a block
                    // without text operators changes nothing.
                    if (captionText.Length > 0)
                        field.Caption = captionText;
                }
            }

            // This color is overwritten later whenever a DefaultAppearance exists, because the
            // appearance text color is assigned after it.
            if (widgetAnnotation.Color != null)
                field.TextColor = widgetAnnotation.Color.ToRgb();

            // Only the three rotations listed below change the value; any other Rotate value
            // leaves 0.
            field.Rotation = 0;
            if (widgetAnnotation.Characteristics != null)
            {
                switch (widgetAnnotation.Characteristics.Rotate)
                {
                    case Rotation.on90:
                        field.Rotation = 90;
                        break;

                    case Rotation.on180:
                        field.Rotation = 180;
                        break;

                    case Rotation.on270:
                        field.Rotation = 270;
                        break;
                }

                System.Drawing.Color color = widgetAnnotation.Characteristics.Background;
                // A color whose alpha is 0 is treated as absent, and the facade keeps its default
                // background.
                if (color.A != 0)
                    field.BackgroundColor = widgetAnnotation.Characteristics.Background;

                color = widgetAnnotation.Characteristics.Border;
                if (color.A != 0)
                    field.BorderColor = widgetAnnotation.Characteristics.Border;
            }

            if (widgetAnnotation.Border != null)
            {
                // Border styles map to numbers: Solid 0, Dashed 1, Beveled 2, Inset 3, Underline
                // 4. Any other style leaves BorderStyle at its default.
                field.BorderWidth = (float)widgetAnnotation.Border.Width;
            switch (widgetAnnotation.Border.Style)
            {   
                case DraneZo.Annotations.BorderStyle.Beveled :
                    field.BorderStyle = 2;
                     break;
                case DraneZo.Annotations.BorderStyle.Dashed  :
                    field.BorderStyle = 1;
                     break;
                case DraneZo.Annotations.BorderStyle.Inset   :
                    field.BorderStyle = 3;
                     break;
                case DraneZo.Annotations.BorderStyle.Solid   :
                    field.BorderStyle = 0;
                     break;
                case DraneZo.Annotations.BorderStyle.Underline :
                    field.BorderStyle = 4;
                     break;
            }
            }

            // Alignment is numbered Left 0, Center 1, Right 2; other values leave the default.
            switch (widgetAnnotation.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    field.Alignment = 0;
                    break;
                case HorizontalAlignment.Center:
                    field.Alignment = 1;
                    break;
                case HorizontalAlignment.Right:
                    field.Alignment = 2;
                    break;
            }

            DefaultAppearance defaultAppearance = widgetAnnotation.DefaultAppearance;
            if (defaultAppearance != null)
                field.FontSize = (float)defaultAppearance.FontSize;
            DraneZo.Text.Font font = null;
            // The font is looked up by its DA name, first in the form's default resources and then
            // in the normal appearance's resources. Every failure is passed to
            // PdfUtilities.IgnoreError, so a missing or damaged font never stops the facade from
            // being returned.
            try
            {
                if (defaultAppearance != null)
                {
                    string fontName = defaultAppearance.FontName;
                    if (this.Document.Form.DefaultResources != null)
                    {
                        try
                        {
                            font = this.Document.Form.DefaultResources.Fonts[fontName];
                        }
                        catch (Exception ex)
                        {
                            PdfUtilities.IgnoreError(ex);
                        }
                    }

                    if (font == null && (widgetAnnotation.Appearance["N"] != null) && widgetAnnotation.Appearance["N"].GetResources() != null)
                    {
                        font = widgetAnnotation.Appearance["N"].GetResources().Fonts[fontName];
                    }
                }

                if (font != null)
                {
                    // IsEmbeddedFont is set to false whenever a font was found, and FontSubtype
                    // comes from the font's active program.
                    field.FontSubtype = font.GetActiveProgram().GetSubtype();
                    field.IsEmbeddedFont = false;
                }
            }
            catch (Exception ex)
            {
                PdfUtilities.IgnoreError(ex);
            }

            if (defaultAppearance != null)
                field.SetFontName(defaultAppearance.FontName);

            // Assigned after the widget color, so the DefaultAppearance text color takes
            // precedence whenever both exist.
            if (defaultAppearance != null)
                field.TextColor = defaultAppearance.TextColor;

            if (widgetAnnotation is DraneZo.Forms.ButtonField)
            {
                buttonField = (widgetAnnotation as DraneZo.Forms.ButtonField);
                // ButtonStyle holds the first character of the normal caption; empty or missing
                // captions leave it unset.
                if (buttonField.NormalCaption != null && buttonField.NormalCaption.Length > 0)
                    field.ButtonStyle = buttonField.NormalCaption[0];
            }

            if (widgetAnnotation is DraneZo.Forms.CheckboxField)
            {
                checkboxField = (widgetAnnotation as DraneZo.Forms.CheckboxField);
                // For checkboxes, ButtonStyle takes the first character of the state value read
                // from the field.
                string state = checkboxField.ReadStateValue();
                if (state != null && state.Length > 0)
                    field.ButtonStyle = state[0];
            }

            if (widgetAnnotation is DraneZo.Forms.ChoiceField)
            {
                OptionCollection options = (widgetAnnotation as DraneZo.Forms.ChoiceField).Options;
                if (options != null && options.Count > 0)
                {
                    // The export-value test looks only at the option at index 1; the collection is
                    // indexed from 1 elsewhere in this class. The field then gets either
                    // Value/Name pairs in ExportItems or plain values in Items, and the other
                    // property is set to null.
                    if (options[1].HasExportValue())
                    {
                        field.ExportItems = GetExportItems(options);
                        field.Items = null;
                    }
                    else
                    {
                        field.Items = GetItems(options);
                        field.ExportItems = null;
                    }
                }
            }

            return field;
        }


        /// <summary>
        /// заполнить поле
        /// </summary>
        /// <param name="fieldName">полное имя поля</param>
        /// <param name="fieldValue">значение</param>
        /// <returns>true, если поле заполнено</returns>
        public bool FillField(string fieldName, string fieldValue)
        {
            // AcroForm fields are tried first; any field type accepts the string through its Value
            // property.
            DraneZo.Forms.Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;
            bool result = false;

            if (field != null)
            {
                field.Value = fieldValue;
                result = true;
            }

            if (!result)
            {
                // The XFA fallback applies only to Dynamic and Static forms. A Standard form with
                // an unknown name returns false and changes nothing.
                if (this.Document.Form.Type == FormType.Dynamic
                    || this.Document.Form.Type == FormType.Static)
                {
                    // The XFA value is written when a field template exists for the name or the
                    // XFA data already holds a value for it.
                    if (GetTemplateField(fieldName, true) != null
                        || this.Document.Form.XFA[fieldName] != null)
                    {
                        this.Document.Form.XFA[fieldName] = fieldValue;
                        result = true;
                    }
                }
            }

            if (result)
                this.isFieldsNeedToBeFilled = true;
            
            return result;
        }

        /// <summary>
        /// заполнить поле
        /// </summary>
        /// <param name="fieldName">полное имя поля</param>
        /// <param name="value">значение</param>
        /// <param name="fitFontSize">подбирать размер шрифта</param>
        /// <returns>true, если поле заполнено</returns>
        public bool FillField(string fieldName, string value, bool fitFontSize)
        {
            return FillField(fieldName, value);
        }

        /// <summary>
        ///  заполнить поле
        /// </summary>
        /// <param name="fieldName">полное имя поля</param>
        /// <param name="index">выделяемый пункт списка, если возможно</param>
        /// <returns>true, если поле заполнено</returns>
        public bool FillField(string fieldName, int index)
        {
            // The caller's index counts from 0 and Selected counts from 1: passing 0 sets Selected
            // to 1, the first item. Field types other than choice fields return false.
            DraneZo.Forms.Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;
            bool result = false;

            if (field is DraneZo.Forms.ChoiceField)
            {
                (field as DraneZo.Forms.ChoiceField).Selected = index + 1;
                result = true;
            }


            if (result)
                this.isFieldsNeedToBeFilled = true;
            
            return result;
        }

        /// <summary>
        /// Выбирает или убирает выделение с кнопки
        /// </summary>
        /// <param name="fieldName">полное имя поля</param>
        /// <param name="beChecked">выбранность:true - выбрать, false - убрать</param>
        /// <returns></returns>
        public bool FillField(string fieldName, bool beChecked)
        {
            // Only checkbox fields are changed; any other type, or an unknown name, returns false.
            DraneZo.Forms.Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;
            bool result = false;

            if (field is DraneZo.Forms.CheckboxField)
            {
                (field as DraneZo.Forms.CheckboxField).Checked = beChecked;
                result = true;
            }


            if (result)
                this.isFieldsNeedToBeFilled = true;
            
            return result;
        }

        /// <summary>
        /// Заполнить несколько полей формы
        /// </summary>
        /// <remarks>
        /// Размерность массивов fieldNames и fieldValues должна совпадать.
        /// </remarks>
        /// <param name="fieldNames">массив полных имен полей</param>
        /// <param name="fieldValues">массив значений полей</param>
        /// <param name="output">выбходной поток</param>
        /// <returns>true, если все поля заполнены успешно; иначе false</returns>
        public bool FillFields(string[] fieldNames, string[] fieldValues, out Stream output)
        {
            // All argument checks run before any copy is made. Mismatched lengths raise
            // ArgumentException naming both arrays.
            if (fieldNames == null) throw new ArgumentNullException("fieldNames");
            if (fieldValues == null) throw new ArgumentNullException("fieldValues");
            if (fieldNames.Length != fieldValues.Length) throw new ArgumentException(string.Format("Illegal value (illegal array's length) for {0} or {1}", 
                "fieldNames", "fieldValues"));

            output = new MemoryStream();
            // The bound document's source stream is copied into a new MemoryStream, and a second
            // Document is opened on that copy. Changes are made only to the copy; the bound
            // document stays as it was.
            PdfUtilities.CopyStream(this.Document.coreDocument.GetSourceStream(), output);

            using (Document doc = new Document(output))
            {
                for (int i = 0; i < fieldNames.Length; i++)
                {
                    // A null name raises ArgumentNullException partway through the loop, after
                    // earlier fields of the copy have already been set.
                    if (fieldNames[i] == null) throw new ArgumentNullException("fieldName");
                    
                    // Only text box fields are accepted. The first name that does not resolve to
                    // one returns false at once, so doc.Save() is never reached for that call.
                    Field field = doc.Form.GetWidgetAnnotation(fieldNames[i]) as TextBoxField;
                    if (field != null)
                        field.Value = fieldValues[i];
                    else
                        return false;
                }

                doc.Save();
            }

            return true;
        }

        /// <summary>
        /// Возвращает текущее значение выбранной кнопки
        /// </summary>
        /// <param name="fieldName">полное имя поля</param>
        /// <returns>текущее значение выбранной кнопки</returns>
        public string GetButtonOptionCurrentValue(string fieldName)
        {
            // Only checkbox and choice fields are accepted; an unknown name yields null and also
            // fails this test.
            Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;
            if (!(field is DraneZo.Forms.CheckboxField) && !(field is DraneZo.Forms.ChoiceField))
                throw new ArgumentException("Wrong field type");

            // The current value is returned with a leading slash: a value "Yes" comes back as
            // "/Yes".
            return "/" + field.Value;
        }

        /// <summary>
        /// Возвращает имена (значения) доступных для выбора значений поля
        /// </summary>
        /// <param name="fieldName">полное имя поля</param>
        /// <returns>имена (значения), отсортированнные по ключу</returns>
        public Dictionary<string, string> GetButtonOptionValues(string fieldName)
        {
            // Choice fields with options map each kid widget's name to the option value at the
            // same position. When that gives nothing, the appearance-state scan of the field is
            // used instead, in which every state key maps to itself.
            SchemaDictionary<string, string> options = new SchemaDictionary<string, string>();

            WidgetAnnotation widgetAnnotation = this.Document.Form.GetWidgetAnnotation(fieldName);
            if (widgetAnnotation is DraneZo.Forms.ChoiceField)
            {
                if ((widgetAnnotation as DraneZo.Forms.ChoiceField).Options.Count > 0)
                    options = GetOptionsValue(widgetAnnotation as DraneZo.Forms.ChoiceField);
            }

            if (options.Keys.Count == 0)
                options = GetOptionsValue(widgetAnnotation as DraneZo.Forms.Field);

            return options;
        }

        /// <summary>
        /// получить текущее значение поля
        /// </summary>
        /// <param name="fieldName">полное имя поля</param>
        /// <returns>значение поля</returns>
        public string GetField(string fieldName)
        {
            // The AcroForm value comes first. If it is null and the form is not Standard, the XFA
            // value for the same name is used.
            Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;
            string result = null;
            if (field != null)
                result = field.Value;
            if (result == null && this.Document.Form.Type != FormType.Standard)
                result = this.Document.Form.XFA[fieldName];

            // Null becomes an empty string, so callers cannot tell an empty value from an unknown
            // field.
            if (result != null)
                return result;
            return String.Empty;
        }

        /// <summary>
        /// получить полное имя поля, исходя из короткого имени 
        /// </summary>
        /// <param name="fieldName">короткое имя поля</param>
        /// <returns>полное имя поля</returns>
        public string GetFullFieldName(string fieldName)
        {
            // The short name is matched against each leaf field's PartialName in dictionary order,
            // and the first match's dotted key is returned. With no match, the input comes back
            // unchanged, e.g. "city" gives "addr.city" or stays "city".
            string fullName = fieldName;

            SchemaDictionary<string, Field> fields = new SchemaDictionary<string, Field>();
            this.FillFieldName(this.Document.Form, string.Empty, fields);

            foreach (string key in fields.Keys)
            {
                if ((fields[key] as DraneZo.Forms.Field).PartialName == fieldName)
                {
                    fullName = key;
                    break;
                }
            }

            return fullName;
        }

        /// <summary>
        /// получить максимальное количество символов, которое может поместиться в это поле.
        /// </summary>
        /// <param name="fieldName">полное имя поля</param>
        /// <returns>количество символов в поле</returns>
        public int GetFieldLimit(string fieldName)
        {
            // Returns MaxLen for text box fields and 0 for every other type or for an unknown
            // name.
            int result = 0;

            WidgetAnnotation widgetAnnotation = this.Document.Form.GetWidgetAnnotation(fieldName);
            if (widgetAnnotation is DraneZo.Forms.TextBoxField)
                result = (widgetAnnotation as DraneZo.Forms.TextBoxField).MaxLen;
            
            return result;
        }

        private bool IsMemoryStreamUsed()
        {
            // True only when a destination exists and is the same object as the source, which is
            // the in-place setup made by the two-path constructor.
            return this._destStream != null && (Stream)this._destStream == (Stream)this._srcStream;
        }
        
        /// <summary>
        /// Сохранить результат
        /// </summary>
        [Obsolete("Use Save(destination) method for saving facade results.")]
        public void Save()
        {
            // Every Save overload resets the XFA package before writing; the SrcStream setter and
            // FlattenAllFields call FlushPackage on the same object.
            if (this.Document.Form.XFA != null)
                this.Document.Form.XFA.ResetPackage();

            // handle convert.
            if (isConversion)
            {
                // Runs only after ConvertTo was set. A false return from Document.Convert raises
                // ArgumentException before anything is written.
                Stream tmpStream = new MemoryStream();
                if (!this.Document.Convert(tmpStream, destFormat, ConvertErrorAction.None))
                    throw new ArgumentException("Convert operation failed.");
            }

            if (_response != null)
            {
                // The response branch closes only the source and returns early, so this.Close() is
                // not reached and the destination stream and base resources stay open.
                this.Document.Save(_response, _attachmentName, contentDisposition, _saveOptions);
                CloseInternalSource();
                return;
            }
            else
            {
                if (_destStream != null)
                {
                    if (IsMemoryStreamUsed())
                    {
                        // In the in-place setup the document is saved back into the stream it was
                        // bound from.
                        this.Document.Save();
                        // Clearing the destination keeps CloseInternalDestination from disposing
                        // or rewinding the shared stream. Its disposal is left to
                        // CloseInternalSource, which acts only while srcFileName is set.
                        _destStream = null;
                        destFileName = null;
                    }
                    else
                    {
                        // A separate destination receives the saved bytes. Ownership is decided
                        // later in Close, through _isOwnDestStream.
                        this.Document.Save(_destStream);
                    }
                }
            }

            // Close runs even when no destination and no response were set; in that case nothing
            // was written.
            this.Close();
        }

        /// <summary>
        /// Unlike the obsolete Save(), this overload leaves the facade open, so more fields can be
        /// filled and saved again.
        /// </summary>
        public override void Save(string destFile)
        {
            this.AssertDocument();

            if (this.Document.Form.XFA != null)
                this.Document.Form.XFA.ResetPackage();

            // handle convert.
            if (isConversion)
            {
                Stream tmpStream = new MemoryStream();
                if (!this.Document.Convert(tmpStream, destFormat, ConvertErrorAction.None))
                    throw new ArgumentException("Convert operation failed.");
            }

            // The document is written to the given path after the XFA reset and any conversion.
            this.Document.Save(destFile);
        }

        public override void Save(Stream destStream)
        {
            this.AssertDocument();

            if (this.Document.Form.XFA != null)
                this.Document.Form.XFA.ResetPackage();

            // handle convert.
            if (isConversion)
            {
                Stream tmpStream = new MemoryStream();
                if (!this.Document.Convert(tmpStream, destFormat, ConvertErrorAction.None))
                    throw new ArgumentException("Convert operation failed.");
            }

            // Passing the bound source stream itself selects the in-place save, and
            // Document.Save() writes back into that stream.
            if ((Stream)destStream == (Stream)this._srcStream)
            {
                this.Document.Save();
                destStream = null;
                // The destination path kept by an obsolete constructor is dropped after an
                // in-place save.
                destFileName = null;
            }
            else
            {
                // Any other stream receives the saved document; it is not closed here.
                this.Document.Save(destStream);
            }
        }

        /// <summary>
        /// Освобождает ресурсы
        /// </summary>
        public override void Close()
        {
            // The source is closed before the destination, and base resources are released last.
            CloseInternalSource();
            CloseInternalDestination();
            base.Close();
        }

        private void CloseInternalSource()
        {
            if (SrcStream != null)
            {
                // Only sources opened from a path are disposed. A caller's stream stays open, but
                // the facade drops its reference.
                if (SrcFileName != null)
                    SrcStream.Dispose();

                this._srcStream = null;
                this.srcFileName = null;
            }
        }

        private void CloseInternalDestination()
        {
            if (_destStream != null)
            {
                // Owned destinations, those created by DestFileName, are disposed and cleared.
                if (_isOwnDestStream)
                {
                    _destStream.Dispose();
                    _destStream = null;
                }
                else if (_destStream.CanSeek)
                {
                    // A caller's seekable stream is rewound to position 0 so the result can be
                    // read straight away; non-seekable streams are left as they are.
                    _destStream.Seek(0L, SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// Flatten all fields of the form
        /// </summary>
        public void FlattenAllFields()
        {
            // EnterRentalState and LeaveRentalState bracket the whole operation, and the finally
            // block ensures LeaveRentalState runs even if flattening throws.
            DraneZo.Document.EnterRentalState();
            try
            {
                this.AssertDocument();

                DraneZo.Forms.Form.FlattenSettings settings = new DraneZo.Forms.Form.FlattenSettings();
                // CallEvents is set to true in the settings passed to Document.Flatten.
                settings.CallEvents = true;

                this.Document.Flatten(settings);
                if (this.Document.Form.XFA != null)
                {
                    // XFA forms with a template also have each field template set to its initial
                    // state, between FlushPackage and a ResetPackage that runs in a finally block.
                    if (this.Document.Form.XFA.Template != null)
                    {
                        this.Document.Form.XFA.FlushPackage();
                        try
                        {
                            foreach (XmlNode field in this.Document.Form.XFA.GetFieldTemplates())
                            {
                                DraneZo.Forms.XFA.SetInitialState(field);
                            }
                        }
                        finally
                        {
                            this.Document.Form.XFA.ResetPackage();
                        }
                    }
                }

                this.isFieldsNeedToBeFilled = true;
            }
            finally
            {
                DraneZo.Document.LeaveRentalState();
            }
        }

        /// <summary>
        /// Flatten all specified field of the form
        /// </summary>
        public void FlattenField(string fieldName)
        {
            // Throws when the document is not bound, before any lookup.
            this.AssertDocument();

            DraneZo.Forms.Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;
            XmlNode templateField = GetTemplateField(fieldName, true);

            // The name may match an AcroForm field, an XFA template field, or both. Only when
            // neither matches is the exception thrown with the field name in its message.
            if (field == null && templateField == null)
                throw new CipherSettingsException(string.Format("Form field '{0}' not found.", fieldName));

            if (field != null)
            {
                // The field is flattened into page content first and then removed, so it no longer
                // exists as a form field.
                field.Flatten();
                field.Remove();
            }

            if (templateField != null)
            {
                // The XFA template field is set to its initial state, even when an AcroForm field
                // with the same name was also flattened.
                DraneZo.Forms.XFA.SetInitialState(templateField);
            }

            this.isFieldsNeedToBeFilled = true;
        }

        /// <summary>
        /// Fill textbox with barcode data.
        /// </summary>
        public bool FillBarcodeField(string fieldName, string data)
        {
            this.AssertDocument();

            DraneZo.Forms.Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;
            // Only text box fields can take barcode data; any other type, or an unknown name,
            // returns false without changing the form.
            if (!(field is DraneZo.Forms.TextBoxField))
            {
                return false;
            }

            (field as DraneZo.Forms.TextBoxField).AddBarcode(data);
            isFieldsNeedToBeFilled = true;

            return true;
        }

        /// <summary>
        /// Imports data from an FDF file into a form in a PDF file.
        /// </summary>
        public void ImportFdf(Stream inputFdfStream)
        {
            // Automatic recalculation is switched off while values arrive and switched back on in
            // finally, so it always ends as true whatever it was before.
            this.Document.Form.AutoRecalculate = false;
            try
            {
                this.importResults.Clear();
                FdfDocument fdf = new FdfDocument(inputFdfStream);
                // Field values are imported by walking the FDF field tree against the form's field
                // tree, starting with no name prefix.
                this.ImportFdfFields(fdf.Open().GetRoot().GetFdf().GetFields(), this.Document.Form, null);
                // Annotations are attached from both the FDF field list and its annotation list,
                // after the values are set.
                DraneZo.Annotations.FdfReader.AttachAnnotations(fdf.Open().GetRoot().GetFdf().GetFields(), this.Document, this.Document.Form);
                DraneZo.Annotations.FdfReader.AttachAnnotations(fdf.Open().GetRoot().GetFdf().GetAnnotations(), this.Document, this.Document.Form);

                this.isFieldsNeedToBeFilled = true;
            }
            finally
            {
                this.Document.Form.AutoRecalculate = true;
            }
        }

        /// <summary>
        /// Exports data from a form in a PDF file to an FDF file. 
        /// </summary>
        public void ExportFdf(Stream outputFdfStream)
        {
            // Creates a new FDF object at version 1.2 to hold the exported field tree.
            IBlobSource doc = PdfObjectFactory.CreateFdf(PdfVersion.v_1_2);
            INamedNodeCollection rootDict = ((PdfObject)doc.Open().GetRoot()).ToDictionary();
            // XFA forms are exported by walking the template's child nodes; AcroForm-only
            // documents are exported from their field tree.
            if (this.Document.Form.HasXfa)
            {
                this.ExportFdf(rootDict, this.Document.Form.AbstractForm.Template.ChildNodes, doc.Open().GetRoot().GetFdf().GetFields(), string.Empty);
            }
            else
            {
                this.ExportFdf(rootDict, this.Document.Form, doc.Open().GetRoot().GetFdf().GetFields());
            }
            doc.Load(outputFdfStream);
            // The output stream is rewound after doc.Load, so it must support seeking.
            outputFdfStream.Seek(0, SeekOrigin.Begin);
        }

        private string DeleteCrLf(string str)
        {
            // Removes every CR and LF character without inserting anything in their place:
            // "a\r\nb" becomes "ab". The builder capacity is set to the input length, which is the
            // largest possible result.
            StringBuilder builder = new StringBuilder(str.Length);
            string s = str;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                switch (c)
                {
                    case '\n':
                    case '\r':
                        continue;
                }
                builder.Append(c);
            }

            return builder.ToString();
        }

        private XmlNode GetXmlWithData(XmlDocument doc)
        {
            XmlNode dataNode;

            // The xdc prefix is bound to the XFA data 1.0 namespace, so only namespaced xfa and
            // data elements are found.
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(doc.NameTable);
            namespaceManager.AddNamespace("xdc", "http://www.xfa.org/schema/xfa-data/1.0/");
            dataNode = doc.SelectSingleNode("xdc:xfa/xdc:data", namespaceManager);

            if (dataNode == null)
            {
                // With no xdc data element, a top-level node named "datasets" makes the method
                // return null, and ImportXml then reads fields through GetXmlFields.
                foreach (XmlNode node in doc.ChildNodes)
                {
                    if (node.Name == "datasets")
                    {
                        // XFA
                        return null;
                    }
                }

                // Otherwise the document root is returned, and plain XML is read as nested element
                // names.
                dataNode = doc.SelectSingleNode("/");
            }

            return dataNode;
        }

        /// <summary>
        /// Walks subform elements and collects dotted name/value pairs. A subform with a field
        /// child recurses into that child's nodes; one with a value child stores its text. Nodes
        /// that are not subforms, or that lack a name attribute, are skipped. For example, subform
        /// "a" whose field holds subform "b" with value "1" yields "a.b" = "1".
        /// </summary>
        private void DeleteRedundantFields(string prefix, XmlNodeList els, SchemaDictionary<string, string> values)
        {
            XmlNode child;
            string name;
            foreach (XmlNode node in els)
            {
                if (node.Name != "subform")
                    continue;

                XmlNode v = node.SelectSingleNode("value");
                child = node.SelectSingleNode("field");
                XmlAttribute attribute = (XmlAttribute)node.SelectSingleNode("@name");

                if (attribute == null)
                    continue;

                name = attribute.Value;
                // Top-level calls pass a null prefix, so first-level names carry no leading dot.
                if (prefix != null)
                    name = prefix + '.' + name;

                if (child != null)
                {
                    DeleteRedundantFields(name, child.ChildNodes, values);
                }
                else if (v != null)
                {
                    values[name] = v.InnerText;
                }
            }
        }

        private SchemaDictionary<string, string> GetXmlFields(XmlDocument doc)
        {
            SchemaDictionary<string, string> values = new SchemaDictionary<string, string>();
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(doc.NameTable);
            namespaceManager.AddNamespace("xdc", "http://www.xfa.org/schema/xfa-data/1.0/");
            // Only subforms directly under the namespaced xfa/data/xfa-data path start the walk.
            XmlNodeList subforms = doc.SelectNodes("/xdc:xfa/xdc:data/xdc:xfa-data/xdc:subform", namespaceManager);
            DeleteRedundantFields(null, subforms, values);
            return values;
        }

        /// <summary>
        /// Builds dotted paths from element names. A text node stores its value under its parent's
        /// path, and an element with no children stores an empty string. For example,
        /// &lt;form&gt;&lt;name&gt;x&lt;/name&gt;&lt;/form&gt; gives "form.name" = "x". Attributes
        /// are not read.
        /// </summary>
        private void GetXmlData(string prefix, XmlNodeList els, SchemaDictionary<string, string> values)
        {
            string name;
            foreach (XmlNode node in els)
            {
                name = node.Name;

                if (node.NodeType == XmlNodeType.Text)
                {
                    string value = node.Value;
                    values[prefix] = value;
                }
                else if (node.NodeType == XmlNodeType.Element)
                {
                    if (prefix != null)
                        name = prefix + '.' + name;

                    if (node.ChildNodes.Count == 0)
                        values[name] = string.Empty;
                    else
                        GetXmlData(name, node.ChildNodes, values);
                }
            }
        }

        private SchemaDictionary<string, string> GetXmlFieldsWithoutAttributes(XmlNode node)
        {
            SchemaDictionary<string, string> values = new SchemaDictionary<string, string>();
            // Starts from the given node's children, so the node's own name is not part of any
            // path.
            GetXmlData(null, node.ChildNodes, values);
            return values;
        }

        /// <summary>
        /// Imports data from an XML file into a form in a PDF file.
        /// </summary>
        public void ImportXml(Stream inputXmlStream)
        {
            this.AssertDocument();

            // Rewinds seekable input so a stream that was just written can be imported directly.
            if (inputXmlStream.CanSeek)
                inputXmlStream.Seek(0, SeekOrigin.Begin);

            this.importResults.Clear();

            Field field;

            SafeXmlDocument xmlNavigator = new SafeXmlDocument();
            xmlNavigator.Load(inputXmlStream);
            XmlNode dataNode = this.GetXmlWithData(xmlNavigator);

            // XFA forms with a namespaced data element are imported recursively against the field
            // tree. Everything else is flattened to name/value pairs and matched by full AcroForm
            // name.
            if (this.Document.Form.HasXfa && dataNode != null)
            {
                XmlNodeList childNodes = dataNode.ChildNodes;
                if (childNodes.Count == 0)
                    childNodes = xmlNavigator.SelectNodes("/xfa");
                this.ImportXml(childNodes, this.Document.Form, null);
            }
            else
            {
                SchemaDictionary<string, string> values;
                if (dataNode != null)
                {
                    values = GetXmlFieldsWithoutAttributes(dataNode);
                }
                else
                {
                    values = GetXmlFields(xmlNavigator);
                }

                foreach (string name in values.Keys)
                {
                    string value = values[name];

                    // Each name gets a result entry, Success or FieldNotFound, before any value is
                    // applied.
                    field = this.Document.Form.GetWidgetAnnotation(name) as DraneZo.Forms.Field;
                    if (field == null)
                        this.importResults.Add(new FormImportResult(name, ImportStatus.FieldNotFound));
                    else
                        this.importResults.Add(new FormImportResult(name, ImportStatus.Success));

                    if (field != null)
                    {
                        // When FormFieldHelper.IsCheckboxChecked reports true, the field is cast
                        // to CheckboxField and checked for any value except "0" after trimming. "
                        // 0 " unchecks it, while "Off" and "" both check it.
                        if (FormFieldHelper.IsCheckboxChecked(field))
                        {
                            (field as DraneZo.Forms.CheckboxField).Checked = value.Trim() != "0";
                        }
                        else if (field is DraneZo.Forms.TextBoxField && ((field as DraneZo.Forms.TextBoxField).Multiline))
                        {
                            // Multiline text boxes keep their line breaks; every other field type
                            // has CR and LF stripped by DeleteCrLf.
                            field.Value = value;
                        }
                        else
                        {
                            field.Value = DeleteCrLf(value);
                        }
                    }
                }
            }

            this.isFieldsNeedToBeFilled = true;
        }

        /// <summary>
        /// Imports data from an XML file into a form in a PDF file.
        /// </summary>
        public void ImportXml(Stream inputXmlStream, bool IgnoreFormTemplateChanges)
        {
            ImportXml(inputXmlStream);
        }

        /// <summary>
        /// Walks the XFA template and writes data elements. Nodes named value, #text or data that
        /// carry a name attribute are written once per instance, as name[0], name[1] and so on,
        /// while the XFA data holds a value for the indexed name. Other nodes only pass their
        /// children down with the same field name.
        /// </summary>
        private void FillXfaData(XmlNode node, XmlTextWriter xmlWriter, string fieldName)
        {
            if (node.Name == "value" || node.Name == "#text" || node.Name == "data")
            {
                int i = 0;
                string template = null;

                if (node.Attributes != null)
                {
                    if (node.Attributes["name"] != null)
                    {
                        template = node.Attributes["name"].Value;
                    }
                }

                do
                {
                    string subFieldName = fieldName;
                    if (template != null)
                    {
                        if (fieldName != String.Empty && fieldName != null)
                        {
                            // Instance names extend the inherited path with a dot: template "b"
                            // under "a[0]" gives "a[0].b[0]", then "a[0].b[1]".
                            subFieldName = fieldName + "." + template + "[" + i.ToString() + "]";
                        }
                        else
                        {
                            subFieldName = template + "[" + i.ToString() + "]";
                        }
                    }

                    //if the prev field doesn't exist then exit 
                    if (i > 0 && (template == null || !this.Document.Form.XFA.HasFieldValue(subFieldName)))
                        break;

                    // Instance 0 is always written, even when no value exists for it; only later
                    // instances need HasFieldValue.
                    if (template != null)
                        xmlWriter.WriteStartElement(template);

                    if (node.Name == "#text")
                    {
                        foreach (XmlNode next in node.ChildNodes)
                        {
                            FillXfaData(next, xmlWriter, subFieldName);
                        }
                    }
                    else if (node.Name == "value" || node.Name == "data")
                    {
                        // value and data nodes write the XFA value for the indexed name as element
                        // text. Without a name attribute, the inherited field name is used.
                        if (subFieldName != null)
                        {
                            string val = this.Document.Form.XFA[subFieldName];
                            xmlWriter.WriteString(val);
                        }
                    }

                    if (template != null)
                        xmlWriter.WriteEndElement();

                    ++i;
                } while (i < 1000);
            }
            else
            {
                foreach (XmlNode next in node.ChildNodes)
                {
                    FillXfaData(next, xmlWriter, fieldName);
                }
            }
        }

        private void FillXfaData(XmlTextWriter xmlWriter)
        {
            // The walk starts at the template root with an empty name, so first-level instance
            // names have no prefix.
            FillXfaData(this.Document.Form.AbstractForm.Template, xmlWriter, String.Empty);
        }

        private bool IsXfaDataEmpty(Document pdfDocument)
        {
            XmlNode xmlData = null;
            if (this.Document.Form.AbstractForm.Datasets != null)
            {
                xmlData = this.Document.Form.AbstractForm.Datasets.SelectSingleNode("xdp:data", this.Document.Form.AbstractForm.NamespaceManager);
            }

            // True when the form has no datasets, the datasets have no xdp:data node, or that node
            // has no children.
            return xmlData == null || xmlData.ChildNodes.Count == 0;
        }

        /// <summary>
        /// Exports data from a form in a PDF file to an XML file.
        /// </summary>
        public void ExportXml(Stream outputXmlStream)
        {
            this.AssertDocument();
            // The writer uses UTF-8 and indentation. It is flushed but not closed, so the caller's
            // stream stays open.
            XmlTextWriter xmlWriter = new XmlTextWriter(outputXmlStream, Encoding.UTF8);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.WriteStartDocument();
            if (this.Document.Form.HasXfa)
            {
                // XFA forms get a root xdc:xfa element in the XFA data namespace, filled from the
                // template walk.
                xmlWriter.WriteStartElement("xdc", "xfa", "http://www.xfa.org/schema/xfa-data/1.0/");
                FillXfaData(xmlWriter);
                xmlWriter.WriteEndElement();
            }
            else
            {
                // AcroForm-only documents get a plain xfa root holding nested subform and field
                // elements, with buttons left out.
                xmlWriter.WriteStartElement("xfa");
                this.ExportXml(this.Document.Form, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.Flush();
            // The stream is rewound for the caller, so it must support seeking.
            outputXmlStream.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Writes XFA data to XML stream.
        /// </summary>
        /// <param name="outputXmlStream">Stream to write resulting XML to.</param>
        public void ExtractXfaData(Stream outputXmlStream)
        {
            AssertDocument();
            System.Xml.XmlTextWriter xmlWriter = new XmlTextWriter(outputXmlStream, Encoding.UTF8);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.WriteStartDocument();

            // Forms without XFA produce only the XML declaration.
            if (this.Document.Form.HasXfa)
            {
                xmlWriter.WriteStartElement("xdc", "xfa", "http://www.xfa.org/schema/xfa-data/1.0/");

                string data = this.Document.Form.AbstractForm.Datasets.InnerXml;
                Encoding.UTF8.GetBytes(data.ToCharArray());

                // Only the contents of the xfa-data dataset node are copied, without its own start
                // tag. Unlike ExportXml, this method does not rewind the stream.
                if (this.Document.Form.XFA.Datasets["xfa-data"] != null)
                    this.Document.Form.XFA.Datasets["xfa-data"].WriteContentTo(xmlWriter);

                xmlWriter.WriteEndElement();
            }

            xmlWriter.Flush();
        }

        private void UpdateFormData()
        {
            if (this.Document.Form.Type == FormType.Static)
            {
                // Update FieldData of form fields to ensure all changes will be serialized to XML.
                foreach (string name in this.Document.Form.XFA.FieldNames)
                {
                    string value = this.Document.Form.XFA[name];
                    // Null values are skipped, so fields that have no value stay untouched.
                    if (value != null)
                        this.Document.Form.XFA[name] = value;
                }
            }
        }

        /// <summary>
        /// Sets form's XML data to specified values.
        /// </summary>
        /// <param name="inputXmlStream">Input stream with new data.</param>
        public void SetXfaData(Stream inputXmlStream)
        {
            this.AssertDocument();
            SafeXmlDocument userDataDocument = new SafeXmlDocument();
            System.Xml.XmlTextReader xmlReader = new System.Xml.XmlTextReader(inputXmlStream);
            // DTD processing is prohibited, so input containing a DTD fails to load.
            xmlReader.DtdProcessing = DtdProcessing.Prohibit;
            userDataDocument.Load(xmlReader);
            // Finds the data element inside the form's datasets, using the XFA namespace manager's
            // custom_ns prefix.
            XmlNode userDataDataNode = this.Document.Form.AbstractForm.XDP
                .SelectSingleNode("//custom_ns:datasets", this.Document.Form.XFA.NamespaceManager)
                .SelectSingleNode("custom_ns:data", this.Document.Form.XFA.NamespaceManager);
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(userDataDocument.NameTable);
            nsmanager.AddNamespace("xdc", "http://www.xfa.org/schema/xfa-data/1.0/");
            // The first xdc:data element anywhere in the input is used. If there is none,
            // srcXmlData is null and the next line throws.
            XmlNode srcXmlData = userDataDocument.SelectSingleNode("//xdc:data", nsmanager);
            userDataDataNode.InnerXml = srcXmlData.InnerXml;
            UpdateFormData();
        }

        /// <summary>
        /// Imports data from an XFDF file into a form in a PDF file.
        /// </summary>
        public void ImportXfdf(Stream inputXfdfStream)
        {
            this.AssertDocument();
            this.importResults.Clear();

            List<string> importedFileds = new List<string>();
            List<string> notImportedFileds = new List<string>();

            XfdfReader.ReadFieldsFromXml(inputXfdfStream, 
                this.Document, 
                importedFileds,
                notImportedFileds);

            // XfdfReader fills both lists. Every success is recorded before any failure, each
            // group in the reader's order.
            foreach (string fn in importedFileds)
            {
                importResults.Add(new FormImportResult(fn, ImportStatus.Success));
            }
            foreach (string fn in notImportedFileds)
            {
                importResults.Add(new FormImportResult(fn, ImportStatus.FieldNotFound));
            }

            this.isFieldsNeedToBeFilled = true;
        }

        /// <summary>
        /// Exports data from a form in a PDF file to an XFDF file.
        /// </summary>
        public void ExportXfdf(Stream outputXfdfStream)
        {
            this.AssertDocument();
            XfdfWriter.WriteFormData(outputXfdfStream, this.Document);
            // Rewinds the output so the caller can read the XFDF straight away; the stream must
            // support seeking.
            outputXfdfStream.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Fills a chose list with multiple selections feature.
        /// </summary>
        public void FillField(string fieldName, string[] fieldValues)
        {
            WidgetAnnotation widgetAnnotation = this.Document.Form.GetWidgetAnnotation(fieldName);
            if (widgetAnnotation is DraneZo.Forms.ChoiceField)
            {
                DraneZo.Forms.ChoiceField field = (DraneZo.Forms.ChoiceField)widgetAnnotation;
                int[] indices = null;
                // Each value is mapped to its option index before anything is selected, so an
                // unknown value raises ArgumentException and leaves the selection unchanged.
                if (fieldValues != null)
                {
                    indices = new int[fieldValues.Length];
                    for (int i = 0; i < fieldValues.Length; i++)
                    {
                        Option opt = field.Options[fieldValues[i]];
                        if (opt == null)
                            throw new ArgumentException("Unknown option: " + fieldValues[i]);
                        indices[i] = opt.Index;
                    }
                    if (indices != null && indices.Length > 1)
                    {
                        // More than one value switches on MultiSelect. A single or empty array
                        // leaves that setting as it is.
                        field.MultiSelect = true;
                    }
                    field.SelectedItems = indices;
                }
                // Reached for any choice field, including when fieldValues is null and no
                // selection was made. Other field types return silently.
                this.isFieldsNeedToBeFilled = true;
            }
        }

        /// <summary>
        /// Renames a field name.
        /// </summary>
        public void RenameField(string fieldName, string newFieldName)
        {
            DraneZo.Forms.Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;
            if (field != null)
            {
                // Only the last name segment changes. Unknown names are ignored without an error.
                field.PartialName = newFieldName;
                this.isFieldsNeedToBeFilled = true;
            }
        }

        /// <summary>
        /// Gets formated rich text field.
        /// </summary>
        public string GetRichText(string fieldName)
        {
            DraneZo.Forms.Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;
            if (field == null)
                throw new ArgumentException("Unknown field name");

            string richText = String.Empty;

            // Fields that are not rich text boxes return an empty string rather than throwing.
            if (field is DraneZo.Forms.RichTextBoxField)
                richText = (field as DraneZo.Forms.RichTextBoxField).RichTextValue;

            return richText;
        }

        /// <summary>
        /// Gets form submit flags.
        /// </summary>
        public SubmitFormFlag GetSubmitFlags(string fieldName)
        {
            DraneZo.Forms.Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;

            // Fdf is the default and is kept for buttons without a submit action and for any flag
            // value not listed below; a combination such as 36 also returns Fdf.
            SubmitFormFlag result = SubmitFormFlag.Fdf;
            // An unknown name gives null, which also fails this test and raises "Not a button
            // field".
            if (field is ButtonField)
            {
                if (field.OnActivated != null && field.OnActivated is SubmitFormAction)
                {
                    switch ((field.OnActivated as SubmitFormAction).Flags)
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

                        default:
                            break;
                    }
                }
            }
            else
                throw new ArgumentException("Not a button field");

            return result;
        }

        /// <summary>
        /// Returns the type of the specified field.
        /// </summary>
        public FieldType GetFieldType(string fieldName)
        {
            if (this.Document.Form.HasXfa)
            {
                // For XFA forms the type comes from the field accessor's type name. Names not
                // listed below, and a null type, give InvalidNameOrType; the XFA type "integer"
                // maps to Text.
                string schemaType = this.Document.Form.XFA.GetFieldAccessor(fieldName).GetTypeName();
                FieldType result = FieldType.InvalidNameOrType;

                if (schemaType != null)
                {
                    switch (schemaType)
                    {
                        case "checkButton":
                            result = FieldType.CheckBox;
                            break;
                        case "numericEdit":
                            result = FieldType.Numeric;
                            break;
                        case "exclGroup":
                            result = FieldType.Radio;
                            break;
                        case "signature":
                            result = FieldType.Signature;
                            break;
                        case "integer":
                            result = FieldType.Text;
                            break;
                        case "choiceList":
                            result = FieldType.ComboBox;
                            break;
                        case "list_open":
                            result = FieldType.ListBox;
                            break;
                        case "button":
                            result = FieldType.PushButton;
                            break;
                        case "dateTimeEdit":
                            result = FieldType.DateTime;
                            break;
                    }
                }

                return result;
            }
            else
            {
                WidgetAnnotation widgetAnnotation = this.Document.Form.GetWidgetAnnotation(fieldName);
                // AcroForm lookups reject unknown names with ArgumentException.
                if (widgetAnnotation == null)
                    throw new ArgumentException("Unknown field name");

                return GetFieldTypeOf(widgetAnnotation);
            }
        }

        /// <summary>
        /// Returns true if a field is required.
        /// </summary>
        public bool IsRequiredField(string fieldName)
        {
            WidgetAnnotation widgetAnnotation = this.Document.Form.GetWidgetAnnotation(fieldName);
            if (widgetAnnotation == null)
                throw new ArgumentException("Unknown field name");

            // Unknown names throw; otherwise the widget's Required property is returned.
            return widgetAnnotation.Required;
        }

        /// <summary>
        /// Gets field flag.
        /// </summary>
        public PropertyFlag GetFieldFlag(string fieldName)
        {
            PropertyFlag result = PropertyFlag.InvalidFlag;
            DraneZo.Forms.Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;
            if (field == null)
                throw new ArgumentException("Unknown field name");

            // Only one flag is returned, with ReadOnly first, then Required, then NoExport. A
            // field that is both read-only and required reports ReadOnly; one with none of these
            // reports InvalidFlag.
            if (field.ReadOnly)
            {
                result = PropertyFlag.ReadOnly;
            }
            else
            {
                if (field.Required)
                    result = PropertyFlag.Required;
                else
                    if (!field.Exportable)
                        result = PropertyFlag.NoExport;
            }

            return result;
        }

        /// <summary>
        /// Fills a image field.
        /// </summary>
        /// <param name="fieldName">The name of the field.</param>
        /// <param name="imageFileName">The file name of the image with the source.</param>
        public void FillImageField(string fieldName, string imageFileName)
        {
            // The file is opened for reading and disposed after the stream overload returns, even
            // if that overload throws.
            using (FileStream imageStream = File.OpenRead(imageFileName))
            {
                this.FillImageField(fieldName, (Stream)imageStream);
            }

            isFieldsNeedToBeFilled = true;
        }

        /// <summary>
        /// Fills a image field.
        /// </summary>
        /// <param name="fieldName">The name of the field.</param>
        /// <param name="imageStream">The stream with the image.</param>
        public void FillImageField(string fieldName, Stream imageStream)
        {
            this.AssertDocument();
            DraneZo.Forms.Field field = this.Document.Form.GetWidgetAnnotation(fieldName) as DraneZo.Forms.Field;
            // Text boxes and buttons get a System.Drawing.Image decoded from the stream, while
            // signature fields get the raw stream. Other types throw only when the form has no
            // XFA.
            if (field is DraneZo.Forms.TextBoxField)
                (field as DraneZo.Forms.TextBoxField).AddImage(System.Drawing.Image.FromStream(imageStream));
            else if (field is DraneZo.Forms.ButtonField)
                (field as DraneZo.Forms.ButtonField).AddImage(System.Drawing.Image.FromStream(imageStream));
            else if (field is DraneZo.Forms.SignatureField)
                (field as DraneZo.Forms.SignatureField).AddImage(imageStream);
            else if (!this.Document.Form.HasXfa)
                throw new ArgumentException(string.Format("Field '{0}' is not an image field.", fieldName));

            if (this.Document.Form.HasXfa)
            {
                // For XFA forms the same stream is also passed to the XFA image setter, including
                // after an AcroForm branch above has read from it.
                this.Document.Form.XFA.SetFieldImage(fieldName, imageStream);
            }

            isFieldsNeedToBeFilled = true;
        }

        #region Private methods

        private void FillFieldName(ICollection<DraneZo.Annotations.WidgetAnnotation> children, string prefix, SchemaDictionary<string, Field> result)
        {
            // Null is treated as empty, and a non-empty prefix gains a trailing dot, so names join
            // as "group.child".
            if (prefix == null)
                prefix = string.Empty;
            if (prefix != string.Empty)
                prefix += '.';
            foreach (object child in children)
            {
                Field field = null;

                if (child is Field)
                    field = child as Field;
                
                if (field != null)
                {
                    string partialName = prefix + field.PartialName;

                    // Groups are not stored; their children are collected recursively with the
                    // extended prefix, so only leaf fields appear in the result.
                    if (field.IsGroup)
                    {
                        FillFieldName(field, partialName, result);
                    }
                    else
                    {
                        // Assigning through the indexer lets a later leaf with the same full name
                        // replace an earlier one.
                        result[partialName] = field;
                    }
                }
            }
        }

        private int FindFieldPage(DraneZo.Forms.Field field)
        {
            // Pages and annotations are both indexed from 1. The first page holding an annotation
            // with the same full name wins, and 0 means not found.
            for (int i = 1; i <= this.Document.Pages.Count; ++i)
            {
                Page page = this.Document.Pages[i];
                for (int j = 1; j <= page.Annotations.Count; j++)
                {
                    if (page.Annotations[j].FullName == field.FullName)
                        return i;
                }
            }

            return 0;
        }

        private string[] GetItems(OptionCollection options)
        {
            string[] items = new string[options.Count];
            int i = 0;
            // Keeps collection order, with one Value per option.
            foreach (Option item in options)
                items[i++] = item.Value;

            return items;
        }

        private string[][] GetExportItems(OptionCollection options)
        {
            string[][] items = new string[options.Count][];

            int i = 0;
            foreach (Option item in options)
            {
                // Each entry is a pair of [Value, Name]; for example an option with value "US" and
                // name "United States" gives ["US", "United States"].
                items[i] = new string[2];
                items[i][0] = item.Value;
                items[i][1] = item.Name;
                i++;
            }

            return items;
        }

        private SchemaDictionary<string, string> GetOptionsValue(DraneZo.Forms.ChoiceField field)
        {
            SchemaDictionary<string, string> options = new SchemaDictionary<string, string>();
            // Kid widget i is paired with option i for i from 1 up to the smaller count. Three
            // kids and two options give at most two pairs, and widgets with null or empty names
            // are skipped.
            for (int i = 1; i <= Math.Min(field.Count, field.Options.Count); i++)
            {
                WidgetAnnotation widgetAnnotation = field[i];
                Option option = field.Options[i];
                if (widgetAnnotation.Name != null)
                {
                    if (widgetAnnotation.Name != String.Empty)
                        options[widgetAnnotation.Name] = option.Value;
                }
            }

            return options;
        }

        private SchemaDictionary<string, string> GetOptionsValue(DraneZo.Forms.Field field)
        {
            PdfObject appearance;
            int i;
            SchemaDictionary<string, string> options = new SchemaDictionary<string, string>();
            for (i = 1; i <= field.Count; i++)
            {
                WidgetAnnotation widgetAnnotation = field[i];
                if (widgetAnnotation.States != null)
                {
                    // The "/On" appearance dictionary is preferred, then "/N". Widgets without
                    // states, or whose entry is not a dictionary, add nothing.
                    appearance = widgetAnnotation.States.Dictionary["/On"];
                    if (appearance == null)
                        appearance = widgetAnnotation.States.Dictionary["/N"];
                    if (appearance != null && appearance.IsDictionary())
                    {
                        foreach (string key in appearance.ToDictionary().Keys())
                        {
                            // The first key other than "/Off" is stored as both key and value,
                            // e.g. keys "/Off", "/Yes" give "/Yes" = "/Yes". Each widget adds at
                            // most one key.
                            if (key != "/Off")
                            {
                                options[key] = key;
                                break;
                            }
                        }
                    }
                }
            }
            
            return options;
        }

        internal static bool HasImageAppearance(WidgetAnnotation widget)
        {
            if (widget is DraneZo.Forms.Field)
            {
                // A field's child widgets are checked first, and any match returns true before the
                // field's own appearance is looked at.
                foreach (WidgetAnnotation child in (Field)widget)
                {
                    if (HasImageAppearance(child))
                        return true;
                }
            }

            XForm form = widget.Appearance["N"];
            // Without a normal appearance, or with no image resources, there can be no image. The
            // short-circuit keeps GetResources from being called on a null form.
            if (form == null || form.GetResources().Images.Count == 0)
                return false;

            bool hasImage = false;
            foreach (Operator op in form.Contents)
            {
                // Only Do operators count, and only when the name they draw resolves to an image;
                // lookup exceptions count as no image.
                if (op is Do)
                {
                    string imageName = ((Do)op).Name;
                    XImage image = null;
                    try
                    {
                        image = form.GetResources().Images[imageName];
                    }
                    catch (Exception)
                    {
                        image = null;
                    }
                    if (image != null)
                    {
                        hasImage = true;
                        break;
                    }
                }
            }

            return hasImage;
        }

        internal static FieldType GetFieldTypeOf(WidgetAnnotation widget)
        {
            FieldType ft = FieldType.InvalidNameOrType;

            // Text boxes are classified in order: an entry for PdfConsts.T in the widget data
            // makes Barcode, then multiline, then an image appearance, and otherwise Text.
            if (widget is DraneZo.Forms.TextBoxField)
            {
                if (widget.Data.Contains(PdfConsts.T))
                    ft = FieldType.Barcode;
                else if ((widget as DraneZo.Forms.TextBoxField).Multiline)
                    ft = FieldType.MultiLineText;
                else if (HasImageAppearance(widget))
                    ft = FieldType.Image;
                else
                    ft = FieldType.Text;
            }

            // These checks run one after another without else, so when a widget passes several
            // type tests, the last matching assignment decides the result.
            if (widget is DraneZo.Forms.CheckboxField)
                ft = FieldType.CheckBox;

            if (widget is DraneZo.Forms.RadioButtonField)
                ft = FieldType.Radio;

            if (widget is DraneZo.Forms.ComboBoxField)
                ft = FieldType.ComboBox;

            if (widget is DraneZo.Forms.ButtonField)
            {
                // Buttons with an image in their appearance are reported as Image, other buttons
                // as PushButton.
                if (HasImageAppearance(widget))
                    ft = FieldType.Image;
                else
                    ft = FieldType.PushButton;
            }

            if (widget is DraneZo.Forms.ListBoxField)
                ft = FieldType.ListBox;

            if (widget is DraneZo.Forms.SignatureField)
                ft = FieldType.Signature;

            return ft;
        }

        private string GetXmlFieldValue(DraneZo.Forms.Field field)
        {
            string value = field.Value;
            // Checkbox values are written as "1" or "0" from the Checked state. A null value from
            // any field becomes "".
            if (FormFieldHelper.IsCheckboxChecked(field))
                value = (field as DraneZo.Forms.CheckboxField).Checked ? "1" : "0";
            
            if (value == null)
                value = string.Empty;

            return value;
        }

        private void ExportFdf(INodeContainer dict, ICollection<DraneZo.Annotations.WidgetAnnotation> children, IItemList3 fields)
        {
            // Each child is cast to Field by the foreach, so a child widget that is not a Field
            // raises InvalidCastException.
            foreach (DraneZo.Forms.Field field in children)
            {
                INamedNodeCollection fieldDict = new PdfDictionary(dict);
                // Every entry carries the partial name. Groups get a Kids array filled
                // recursively; leaves get a V string from GetXmlFieldValue.
                fieldDict.Add(PdfConsts.T, (PdfObject)new PdfString(dict, field.PartialName));
                if (field.IsGroup)
                {
                    IItemList3 kids = new PdfArray2(dict);
                    ExportFdf(dict, field, kids);
                    fieldDict.Add(PdfConsts.Kids, (PdfObject)kids);
                }
                else
                {
                    fieldDict.Add(PdfConsts.V, (PdfObject)new PdfString(dict, GetXmlFieldValue(field)));
                }
                fields.Append((PdfObject)fieldDict);
            }
        }

        private bool HasChildNodes(XmlNode node)
        {
            // Counts only element children: <a>5</a> returns false and is treated as a leaf, while
            // <a><b/></a> returns true.
            if (node.HasChildNodes)
            {
                foreach (XmlNode node1 in node.ChildNodes)
                {
                    if (node1.NodeType == XmlNodeType.Element)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void ExportFdf(INodeContainer dict, XmlNodeList childNodes, IItemList3 fields, string prefix)
        {
            foreach (XmlNode node in childNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;

                int i = 0;
                // Only area and subform elements produce FDF entries; any other element passes its
                // children down with the same prefix.
                if (node.Name == "area" || node.Name == "subform")
                {
                    INamedNodeCollection fieldDict;
                    string templateName = null;
                    string fullName = null;
                    string path = prefix;

                    if (node.Attributes != null)
                    {
                        if (node.Attributes["name"] != null)
                            templateName = node.Attributes["name"].Value;
                    }

                    do
                    {
                        fieldDict = null;
                        if (templateName != null)
                        {
                            // Entries are named with an instance index, and the path extends the
                            // prefix with a dot: template "page" under "form1[0]" gives
                            // "form1[0].page[0]".
                            fullName = string.Format("{0}[{1}]", templateName, i);
                            if (prefix == string.Empty || prefix == null)
                                path = fullName;
                            else
                                path = prefix + '.' + fullName;
                        }

                        // Instance 0 is always processed. Later instances continue only while the
                        // XFA data has a value at the path, with a cap of 1000.
                        if (i > 0 && (templateName == null || !this.Document.Form.XFA.HasFieldValue(path)))
                            break;

                        if (templateName != null)
                        {
                            fieldDict = new PdfDictionary(dict);
                            fieldDict.Add(PdfConsts.T, (PdfObject)new PdfString(dict, fullName));
                            fields.Append((PdfObject)fieldDict);
                        }

                        if (node.Name == "subform")
                        {
                            if (fieldDict != null)
                            {
                                IItemList3 subFields = new PdfArray2(dict);
                                fieldDict.Add(PdfConsts.Kids, (PdfObject)subFields);
                                // Named subforms nest their children under a Kids array. Unnamed
                                // subforms add their children directly to the current list, with
                                // the prefix unchanged.
                                this.ExportFdf(dict, node.ChildNodes, subFields, path);
                            }
                            else
                            {
                                this.ExportFdf(dict, node.ChildNodes, fields, path);
                            }
                        }
                        else if (node.Name == "area" && fieldDict != null)
                        {
                            // Named areas get a V entry only when the XFA value at the path is
                            // neither null nor empty.
                            string val = this.Document.Form.XFA[path];
                            if (val != String.Empty && val != null)
                                fieldDict.Add(PdfConsts.V, (PdfObject)new PdfString(dict, val));
                        }

                        ++i;
                    } while (i < 1000);
                }
                else
                {
                    this.ExportFdf(dict, node.ChildNodes, fields, prefix);
                }
            }
        }

        private void ExportFdfData(INodeContainer dict, XmlNodeList childNodes, IItemList3 fields)
        {
            // Counts sibling elements by name to give each one an index: two <item> siblings
            // become "item[0]" and "item[1]".
            Dictionary<string, int> counter = new Dictionary<string, int>();
            foreach (XmlNode node in childNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;

                int index = 0;
                if (counter.ContainsKey(node.Name))
                    index = counter[node.Name];

                INamedNodeCollection fieldDict = new PdfDictionary(dict);
                fieldDict.Add(PdfConsts.T, (PdfObject)new PdfString(dict, string.Format("{0}[{1}]", node.Name, index)));
                counter[node.Name] = index + 1;

                if (HasChildNodes(node))
                {
                    IItemList3 kids = new PdfArray2(dict);
                    ExportFdfData(dict, node.ChildNodes, kids);
                    fieldDict.Add(PdfConsts.Kids, (PdfObject)kids);
                }
                else
                {
                    string value = string.Empty;
                    // Leaves take the first child's text as V; empty elements are added without a
                    // V entry.
                    if (node.FirstChild != null && node.ChildNodes.Count != 0)
                    {
                        value = node.FirstChild.InnerText;
                        fieldDict.Add(PdfConsts.V, (PdfObject)new PdfString(dict, value));
                    }
                }

                fields.Append((PdfObject)fieldDict);
            }
        }

        private void ExportXmlByFieldName(ICollection<DraneZo.Annotations.WidgetAnnotation> children, XmlTextWriter xmlWriter)
        {
            // Writes each field as an element named after its partial name, nesting groups and
            // skipping buttons.
            foreach (DraneZo.Forms.Field field in children)
            {
                if (field is DraneZo.Forms.ButtonField)
                    continue;

                xmlWriter.WriteStartElement(field.PartialName);
                if (field.IsGroup)
                {
                    ExportXmlByFieldName(field, xmlWriter);
                }
                else
                    xmlWriter.WriteString(GetXmlFieldValue(field));

                xmlWriter.WriteEndElement();
            }
        }

        private void ExportXml(ICollection<DraneZo.Annotations.WidgetAnnotation> children, XmlTextWriter xmlWriter)
        {
            foreach (DraneZo.Forms.Field field in children)
            {
                if (field is DraneZo.Forms.ButtonField)
                    continue;

                // Each non-button field becomes a subform element with a name attribute. Leaves
                // add a field element holding GetXmlFieldValue's text, and groups nest their
                // children.
                xmlWriter.WriteStartElement("subform");
                xmlWriter.WriteAttributeString("name", field.PartialName);
                if (field.IsGroup)
                {
                    ExportXml(field, xmlWriter);
                }
                else
                {
                    xmlWriter.WriteStartElement("field");
                    xmlWriter.WriteString(GetXmlFieldValue(field));
                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();
            }
        }

        #region Base64

        private bool IsBase64Field(string name)
        {
            bool result = false;
            // A field counts as Base64 when its template has a setProperty targeting $data whose
            // ref attribute is xfa:contentType. Fields without a template return false.
            XmlNode node = this.Document.Form.XFA.GetFieldTemplate(name);
            if (node != null)
            {
                XmlNode setproperty = node.SelectSingleNode(".//setProperty[@target='$data']", this.Document.Form.XFA.NamespaceManager);
                if (setproperty != null)
                {
                    XmlAttribute relevant = setproperty.Attributes["ref"];
                    if (relevant != null && relevant.Value == "xfa:contentType")
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        #endregion

        private void ImportXml(XmlNodeList children, ICollection<DraneZo.Annotations.WidgetAnnotation> fields, string prefix)
        {
            DraneZo.Forms.Field field;
            string value;
            string name;
            string arrayName;
            XmlNode dataNode;
            // Sibling elements with the same name get increasing indexes: two <item> elements
            // under "form1[0]" become "form1[0].item[0]" and "form1[0].item[1]". The counter is
            // keyed by the qualified Name, while the path uses LocalName.
            Dictionary<string, int> counter = new Dictionary<string, int>();

            foreach (XmlNode node in children)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;

                int i = 0;
                if (counter.ContainsKey(node.Name))
                    i = counter[node.Name];

                arrayName = String.Format("{0}[{1}]", node.LocalName, i);
                if (prefix != null)
                    name = prefix + '.' + arrayName;
                else
                    name = arrayName;

                // The match is made only within the current field collection, by the indexed local
                // name.
                field = GetField(fields, arrayName);

                counter[node.Name] = i + 1;
                if (HasChildNodes(node))
                {
                    // Elements with element children recurse with the matched field as the new
                    // collection. When that is null, GetField finds nothing deeper, and values go
                    // to the XFA fallback.
                    ImportXml(node.ChildNodes, field, name);
                }
                else
                {
                    value = string.Empty;

                    if (node.FirstChild != null)
                    {
                        if (node.FirstChild.NodeType == XmlNodeType.Text || node.FirstChild.NodeType == XmlNodeType.CDATA)
                        {
                            value = node.FirstChild.InnerText;
                            // Values of fields IsBase64Field reports keep their line breaks; all
                            // others have CR and LF removed.
                            if (!IsBase64Field(name))
                                value = DeleteCrLf(value);
                        }
                    }

                    // Dynamic forms judge success by the XFA template and other forms by the
                    // AcroForm match, so the recorded status can differ from whether a field
                    // object was updated.
                    bool isFound = false;
                    if (this.Document.Form.Type == FormType.Dynamic)
                        isFound = this.Document.Form.XFA.GetFieldTemplate(name) != null;
                    else
                        isFound = field != null;

                    if (isFound)
                        importResults.Add(new FormImportResult(name, ImportStatus.Success));
                    else
                        importResults.Add(new FormImportResult(name, ImportStatus.FieldNotFound));

                    // With a matching field the value goes to the AcroForm field; without one it
                    // is written to the XFA data under the full indexed name.
                    if (field != null)
                    {
                        // Checkboxes are unchecked only by "0" or "Off"; any other text, including
                        // "", checks them.
                        if (field is DraneZo.Forms.CheckboxField)
                        {
                            (field as DraneZo.Forms.CheckboxField).Checked = !(value == "0" || value == "Off");
                        }
                        else
                        {
                            field.Value = value;

                            //decoding byte string value to image for ButtonField or TextBoxField
                            if (node.Attributes["xfa:contentType"] != null && node.Attributes["xfa:contentType"].Value.StartsWith("image/")
                                && (field is DraneZo.Forms.ButtonField || field is DraneZo.Forms.TextBoxField))
                            {
                                // Elements whose xfa:contentType starts with "image/" have their
                                // text decoded from Base64 into an image. Invalid Base64 makes
                                // Convert.FromBase64String throw FormatException.
                                System.Drawing.Image img = System.Drawing.Image.FromStream(new MemoryStream(Convert.FromBase64String(value)));
                                if (field is DraneZo.Forms.TextBoxField)
                                    (field as DraneZo.Forms.TextBoxField).AddImage(img);
                                else if (field is DraneZo.Forms.ButtonField)
                                    (field as DraneZo.Forms.ButtonField).AddImage(img);
                            }
                        }
                    }
                    else
                    {
                        //updating XFA schema
                        this.Document.Form.XFA[name] = value;
                    }
                }

                // Non-xfa: attributes of the source element are copied onto the data node found
                // through GetDataNode, and missing attributes are created first.
                if (node.Attributes.Count != 0 && this.Document.Form.XFA.Datasets != null)
                {
                    dataNode = this.GetDataNode(name);

                    if (dataNode != null)
                    {
                        foreach (XmlAttribute attribute in node.Attributes)
                        {
                            if (!attribute.Name.StartsWith("xfa:"))
                            {
                                XmlAttribute attr = dataNode.Attributes[attribute.Name];
                                if (attr == null)
                                {
                                    attr = dataNode.OwnerDocument.CreateAttribute(attribute.Name);
                                    dataNode.Attributes.Append(attr);
                                }
                                // Values are copied only outside the in-place setup, so there a
                                // newly created attribute is appended with an empty value.
                                if (attr != null && attr.Value != attribute.Value && !IsMemoryStreamUsed())
                                    attr.Value = attribute.Value;
                            }
                        }
                    }
                }
            }
        }

        private Field GetField(ICollection<DraneZo.Annotations.WidgetAnnotation> children, string name)
        {
            Field child;

            string first = name;
            string second = string.Empty;

            // The name is split at its first dot into a first segment and the remainder; a name
            // without a dot is used whole as the first segment.
            int pos = name.IndexOf('.');
            if (pos != -1)
            {
                first = name.Substring(0, pos);
                second = name.Substring(pos + 1, name.Length - pos - 1);
            }

            child = null;
            if (children != null)
            {
                foreach (Field field in children)
                {
                    string childName = field.PartialName;
                    // A trailing "[0]" is dropped for the segment comparison only, so a child
                    // named "a[0]" matches the segment "a".
                    if (childName.EndsWith("[0]"))
                        childName = childName.Remove(childName.Length - 3, 3);

                    // An exact match on the whole name wins at once, as when an indexed name
                    // "item[0]" meets a child with that partial name.
                    if (field.PartialName == name)
                    {
                        child = field;
                        break;
                    }
                    // A matching first segment descends into that child with the remainder: "a.b"
                    // against child "a[0]" searches the child's kids for "b".
                    if (childName == first)
                    {
                        child = field;
                        if (second != string.Empty)
                        {
                            child = GetField(field, second);
                        }
                        break;
                    }
                    // A child whose partial name itself holds dots and begins with the name is
                    // searched further with the whole name, and the loop moves on when nothing is
                    // found.
                    if (field.PartialName.StartsWith(name + "."))
                    {
                        child = GetField(field, name);
                        if (child != null)
                            break;
                    }
                }
            }

            return child;
        }

        private void ImportFdfField(INamedNodeCollection dict, Field field, string fieldName)
        {
            // Entries without V are ignored. Name values use their string form, string values
            // their extracted text, and any other type raises ArgumentException.
            if (dict.Contains(PdfConsts.V))
            {
                string value = string.Empty;
                PdfObject valueObject = dict[PdfConsts.V];
                if (valueObject.IsName())
                    value = valueObject.ToName().ToString();
                else if (valueObject.IsString())
                    value = valueObject.ToStringObject().ExtractValue();
                else
                    throw new ArgumentException("Unsupported field value type.");

                bool isFound = false;
                if (this.Document.Form.Type == FormType.Dynamic)
                    isFound = this.Document.Form.XFA.GetFieldTemplate(fieldName) != null;
                else
                    isFound = field != null;

                importResults.Add(new FormImportResult(fieldName, isFound ? ImportStatus.Success : ImportStatus.FieldNotFound));

                if (field != null)
                {
                    // A checkbox without kids is checked only when the value equals its on-state
                    // name. Checkboxes with kids take the value through the Value property.
                    if (field is DraneZo.Forms.CheckboxField && field.Count == 0) // no kids
                    {
                        (field as DraneZo.Forms.CheckboxField).Checked = (value == ((DraneZo.Forms.CheckboxField)field).GetOnStateName());
                        return;
                    }

                    field.Value = value;
                    return;
                }

                if (this.Document.Form.HasXfa)
                {
                    // No AcroForm field: on XFA forms the value is written to the XFA data under
                    // the full name; otherwise it is dropped, though a result entry was still
                    // recorded.
                    this.Document.Form.XFA[fieldName] = value;
                }
            }
        }

        private void ImportFdfFields(IItemList3 kids, ICollection<DraneZo.Annotations.WidgetAnnotation> fields, string prefix)
        {
            foreach (PdfObject item in kids)
            {
                INamedNodeCollection dict = item.ToDictionary();
                // The FDF entry's T text is its partial name, and the full name joins it to the
                // prefix with a dot.
                string fieldName = dict[PdfConsts.T].ToStringObject().ExtractText();
                string fullFieldName = null;
                if (prefix != null)
                    fullFieldName = prefix + '.' + fieldName;
                else
                    fullFieldName = fieldName;

                Field field = GetField(fields, fieldName);

                if (dict.Contains(PdfConsts.Kids))
                {
                    // Entries with Kids recurse with the matched field as the new collection;
                    // entries with neither Kids nor V are skipped.
                    ImportFdfFields(dict[PdfConsts.Kids].ToArray(), field, fullFieldName);
                }
                else if (dict.Contains(PdfConsts.V))
                {
                    ImportFdfField(dict, field, fullFieldName);
                }
            }
        }

        /// <summary>
        /// Find XFA node from the "template" by name
        /// </summary>
        /// <param name="name">Full name of field</param>
        /// <returns>Template node</returns>
        internal System.Xml.XmlNode FindXfaFieldNode(string name)
        {
            if (this.Document.Form.HasXfa)
            {
                // Searches the whole template for a subform or field element whose name attribute
                // equals the given name. No namespace manager is used, so only elements without a
                // namespace match.
                XmlNode result = this.Document.Form.XFA.Template.SelectSingleNode(string.Format("//subform[@name='{0}']|//field[@name='{0}']", name));
                return result;
            }

            return null;
        }

        XmlNamespaceManager GetTemplateNamespaceManager()
        {
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(this.Document.Form.XFA.Template.OwnerDocument.NameTable);
            // Binds t to the XFA template 2.4 namespace for the caption lookup in GetFieldFacade.
            nsmanager.AddNamespace("t", "http://www.xfa.org/schema/xfa-template/2.4/");
            return nsmanager;
        }

        XmlNamespaceManager GetDataNamespaceManager()
        {
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(this.Document.Form.XFA.Datasets.OwnerDocument.NameTable);
            // Binds xdc to the XFA data 1.0 namespace for the path built in GetDataNode.
            nsmanager.AddNamespace("xdc", "http://www.xfa.org/schema/xfa-data/1.0/");
            return nsmanager;
        }

        private List<int> SliceIntegerList(List<int> intList)
        {
            List<int> slicedVersion = new List<int>();
            // Copies all items except the first: [3, 5, 7] becomes [5, 7], and an empty or
            // one-item list gives an empty list.
            for (int i = 1; i < intList.Count; i++)
                slicedVersion.Add(intList[i]);
            return slicedVersion;
        }

        /// <summary>
        /// Find XFA node from the "template" by name
        /// </summary>
        /// <param name="name">Full name of field</param>
        /// <param name="use">determines that field will be present in the template</param>
        /// <returns>Template node</returns>
        private XmlNode GetTemplateField(string name, bool use)
        {
            // false searches the template by name attribute through FindXfaFieldNode; true asks
            // the XFA object for the field template. Every caller in this class passes true.
            if (!use)
                return FindXfaFieldNode(name);
            else
                return this.Document.Form.XFA.GetFieldTemplate(name);
        }

        private XmlNode GetDataNode(string path)
        {
            string newPath = String.Empty;
            string tmp;
            char tmpChar;
            int pos;

            // Each dotted segment becomes a namespaced XPath step with a 1-based position:
            // "form1[0].name[2]" becomes "/xdc:data/xdc:form1[1]/xdc:name[3]".
            string[] pathParts = path.Split('.');

            foreach (string part in pathParts)
            {
                int indexPos = 0;
                pos = part.IndexOf('[');
                if (pos != -1)
                {
                    tmp = part.Substring(0, pos);
                    pos++;
                    string idx = string.Empty;
                    // Digits up to the closing bracket form the index, and other characters are
                    // skipped. Empty brackets leave idx as "", which Convert.ToInt32 rejects with
                    // FormatException.
                    while (pos < part.Length)
                    {
                        tmpChar = part[pos];
                        if (tmpChar >= '0' && tmpChar <= '9')
                            idx += tmpChar.ToString();
                        if (tmpChar == ']')
                            break;
                        pos++;
                    }
                    indexPos = Convert.ToInt32(idx);
                }
                else
                {
                    tmp = part;
                }
                // Segments without brackets get position 1, the first matching element.
                newPath += String.Format("/xdc:{0}[{1}]", tmp, indexPos + 1);
            }

            newPath = "/xdc:data" + newPath;

            XmlNamespaceManager nsmanager = GetDataNamespaceManager();

            XmlNode node = this.Document.Form.XFA.Datasets.SelectSingleNode(newPath, nsmanager);

            return node;
        }

        private IFlowNode FindParentTreeEntry(IFieldNode node, int index)
        {
            int first, last;
            // Intermediate nodes descend into the kid whose Limits range contains the index,
            // inclusive at both ends. Kids whose range misses it are skipped, and null is returned
            // if none fits.
            if (node.Kids() != null)
            {
                foreach (IFieldNode kid in node.Kids())
                {
                    int currentIdx = kid.Limits()[0].ToNumber().GetInt();
                    int nextIdx = kid.Limits()[1].ToNumber().GetInt();
                    if (index >= currentIdx)
                    {
                        if (index <= nextIdx)
                            return FindParentTreeEntry(kid, index);
                    }
                }
            }
            else
            {
                // Leaves without Limits are treated as covering 0 to Length - 1.
                first = 0;
                last = node.Values().Length - 1;
                if (node.Limits() != null)
                {
                    first = node.Limits()[0].ToNumber().GetInt();
                    last = node.Limits()[1].ToNumber().GetInt();
                }

                // The index is taken relative to the first key: limits [10, 14] and index 12
                // return the resolved target of Values()[2].
                if (index >= first &&
                    index <= last &&
                    index - first < node.Values().Length)
                    return node.Values()[index - first].GetTarget().Resolve();
            }

            return null;
        }

        private INamedNodeCollection GetStructElement(int index)
        {
            INamedNodeCollection result = null;
            // Without a structure tree root or a ParentTree entry, null is returned.
            if (this.Document.coreDocument.GetRoot().GetStructTreeRoot() != null)
            {
                INamedNodeCollection treeRoot = this.Document.coreDocument.GetRoot().GetStructTreeRoot().ToDictionary();
                if (treeRoot != null)
                {
                    if (treeRoot.Contains("ParentTree"))
                    {
                        PageNumberTree tree = new PageNumberTree(treeRoot["ParentTree"].Resolve());
                        IFlowNode entry = FindParentTreeEntry(tree, index);
                        if (entry != null)
                            result = entry.ToDictionary();
                    }
                }
            }

            return result;
        }

        private INumericValue FindMarkedContentId(int structParent)
        {
            INamedNodeCollection element = GetStructElement(structParent);
            if (element != null)
            {
                // Follows the element's P entry to its parent, then the first item of that
                // parent's K array, and returns that item's K as a number. If any step is missing,
                // or K is not an array, the result is null.
                if (element.Contains("P"))
                {
                    element = element["P"].ToDictionary();
                    if (element.Contains("K"))
                    {
                        if (element["K"].IsArray())
                        {
                            INamedNodeCollection kid = element["K"].ToArray()[0].ToDictionary();
                            if (kid != null)
                            {
                                if (kid.Contains("K"))
                                    return kid["K"].ToNumber();
                            }
                        }
                    }
                }
            }

            return null;
        }

        private List<Operator> GetFontContent(OperatorCollection operators, int pageIndex, String fontName)
        {
            int BDCCounter;
            bool firstBDC;

            List<Operator> ops;
            DraneZo.Operators.BDC bdcOperator;
            Dictionary<string, OperandValue> props;

            // Collection starts at the first BDC whose tag equals fontName and whose numeric MCID
            // equals the value passed as pageIndex. Before that, nothing is collected.
            BDCCounter = 0;
            firstBDC = false;
            ops = new List<Operator>();
            foreach (Operator op in operators)
            {
                if (firstBDC == false)
                {
                    bdcOperator = op as DraneZo.Operators.BDC;
                    if (bdcOperator != null)
                    {
                        string tag = bdcOperator.Tag;
                        props = bdcOperator.GetProperties();
                        if (props.ContainsKey("MCID"))
                        {
                            if (props["MCID"].IsNumber() && tag.Equals(fontName))
                            {
                                if (props["MCID"].ToInt() == pageIndex)
                                    firstBDC = true;
                            }
                        }
                    }
                }
                if (firstBDC == true)
                {
                    ops.Add(op);
                    // Each BDC or BMC raises the depth and each EMC lowers it, so nested marked
                    // content is included. The returned list ends with the EMC that closes the
                    // first block.
                    if ((op is DraneZo.Operators.BDC) || (op is DraneZo.Operators.BMC))
                    {
                        BDCCounter++;
                    }
                    else if (op is DraneZo.Operators.EMC)
                    {
                        BDCCounter--;
                        // Example: BDC(Tx, MCID 3), BT, Tj, ET, EMC gives depth 1 and then 0 at
                        // the EMC, so all five operators are returned. A block that never closes
                        // collects everything to the end, and no match gives an empty list.
                        if (BDCCounter == 0)
                            break;
                    }
                }
            }

            return ops;
        }

        #endregion
    }
}
