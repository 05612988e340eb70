namespace DraneZo.LowCode
{
    /// <summary>
    /// Defines processing options of the <see cref="DraneZo.LowCode.FormFlattener"/>
    /// flattening selected fields.
    /// </summary>
    /// <example>
    /// The example below demonstrates the specified field flattening.
    /// <code>
    /// using DraneZo.Forms;
    /// using DraneZo.LowCode;
    ///
    /// const string inputhPdf = "C:/path/to/file.pdf";
    /// const string outputPdf = "C:/path/to/output/file.pdf";
    /// FileDataSource inFile = new FileDataSource(inputhPdf);
    /// FileDataSource outFiles = new FileDataSource(outputPdf);
    /// SelectField selectField = SelectField.FromName("BD");
    /// FormFlattenerOptions flattenerOptions = new FormFlattenSelectedFieldsOptions(selectField);
    /// FormFlattener formFlattener = new FormFlattener();
    ///
    /// flattenerOptions.Inputs.Add(inFile);
    /// flattenerOptions.Outputs.Add(outFiles);
    /// formFlattener.Process(flattenerOptions);
    ///
    /// //checking that document is not flatten
    /// Document document = new Document(inputhPdf);
    /// TestFormFlattener.checker = new TestFormFlattener.Checker();
    /// document.Pages[1].Accept(TestFormFlattener.checker);
    /// Stream outputPdfStream = new MemoryStream();
    /// document.Save(outputPdfStream);
    /// document.Dispose();
    /// Assert.True(TestFormFlattener.checker.IsFormXObjectPresent);
    /// Assert.True(TestFormFlattener.checker.CompositionNextOperator.Count == 0);
    /// //checking flatten form
    /// document = new Document(outputPdfStream);
    /// NameObjectCollection nameObjectCollection = (NameObjectCollection)(document.Pages[1].Resources.Dict.FirstOrDefault(n => n.Key == "/XObject").Value);
    /// nameObjectCollection.TryGetValue("BD", out var res);
    /// document.Dispose();
    /// Assert.False(flattenerOptions.Outputs.Contains(res as IDataSource));
    /// </code>
    /// </example>
    public class FormFlattenSelectedFieldsOptions : FormFlattenerOptions
    {
        /// <summary>
        /// Stored as given. FormFlattener calls it once for each form field and flattens only the
        /// fields for which it returns true.
        /// </summary>
        private readonly SelectField selectField;

        /// <summary>
        /// Constructs instance of ditto.
        /// </summary>
        /// <param name="selectField">Function that needed fields will be selected by.</param>
        public FormFlattenSelectedFieldsOptions(SelectField selectField)
        {
            this.selectField = selectField;
        }

        /// <summary>
        /// Read once per Process call, before the loop over fields.
        /// </summary>
        internal SelectField GetSelectField()
        {
            return this.selectField;
        }
    }
}
