namespace DraneZo.LowCode
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Defines processing options of the <see cref="DraneZo.LowCode.FormEditor"/> adding fields.
    /// </summary>
    /// <example>
    /// The example below demonstrates the text box field creation by converting
    /// a PDF file into another PDF format with text box field adding.
    /// <code>
    /// using System;
    /// using DraneZo;
    /// using DraneZo.LowCode;
    ///
    /// const string inFoler = "C:/path/to/folder/";
    /// const string outFoler = "C:/path/to/folder/output/";
    /// var outputFile = $"{outFoler}output-formeditor-addbox.pdf";
    /// var inputFile = $"{inFoler}output-formeditor-addbox.pdf";
    ///
    /// var inFile = new FileDataSource(inputFile);
    /// var outFiles = new FileDataSource(outputFile);
    /// var pdfConverter = new PdfConverter(inFile, outFiles);
    /// pdfConverter.Process();
    ///
    /// var createOptions = new FormTextBoxFieldCreateOptions(1, new Rectangle(100, 0, 200, 600))
    /// {
    ///     Name = "date",
    ///     IsPassword = false,
    ///     RichText = true,
    ///     FitIntoRectangle = false,
    /// };
    /// var addOptions = new FormEditorAddOptions(new List&lt;FormFieldCreateOptions&gt; { createOptions });
    /// addOptions.Inputs.Add(inFile);
    /// addOptions.Outputs.Add(outFiles);
    /// FormEditor formEditor = new FormEditor();
    /// formEditor.Process(addOptions);
    ///
    /// Document doc = new Document(outputFile);
    /// var field = doc.Form.Fields.First(f => f.PartialName == "date");
    ///
    /// Console.WriteLine(field.FullNameImpl.Equals("date"));
    /// Console.WriteLine(field.PageNumber == 1);
    /// Console.WriteLine(field.Rect.LLX == 100);
    /// Console.WriteLine(field.Rect.LLY == 0);
    /// Console.WriteLine(field.Rect.URX == 300);
    /// Console.WriteLine(field.Rect.URY == 600);
    /// Console.WriteLine(doc.Form.Fields.Length > 0);
    /// Console.WriteLine(field is TextBoxField);
    /// Console.WriteLine(field.IsPasswordProtected == false);
    /// Console.WriteLine(((TextBoxField)field).RichText);
    /// Console.WriteLine(((TextBoxField)field).FitIntoRectangle == false);
    /// </code>
    /// </example>
    public sealed class FormEditorAddOptions : FormEditorOptions
    {
        /// <summary>
        /// The list reference is stored as passed, not copied, so items added to it after
        /// construction are still created by FormEditor.
        /// </summary>
        private readonly List<FormFieldCreateOptions> fieldsCreateOptions;

        /// <summary>
        /// Constructs new instance of FormEditorAddOptions.
        /// </summary>
        /// <param name="fieldsCreateOptions">List of <see cref="FormFieldCreateOptions"/>.</param>
        public FormEditorAddOptions(List<FormFieldCreateOptions> fieldsCreateOptions)
        {
            this.fieldsCreateOptions = fieldsCreateOptions;
        }

        /// <summary>
        /// Returns the caller's own list instance, which FormEditor iterates directly in its stored
        /// order.
        /// </summary>
        internal List<FormFieldCreateOptions> GetFieldsCreateOptions()
        {
            return this.fieldsCreateOptions;
        }
    }
}
