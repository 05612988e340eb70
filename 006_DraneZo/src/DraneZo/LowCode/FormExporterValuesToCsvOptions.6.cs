namespace DraneZo.LowCode
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines processing options of the <see cref="DraneZo.LowCode.FormExporter"/>.
    /// Be careful! The export values do not depend on the order of selected fields.
    /// </summary>
    /// <example>
    /// <para>Example below demonstrates the form field values export to CSV.
    /// Using the <see cref="DraneZo.LowCode.FormEditorAddOptions"/>,
    /// we will add new field to existing file.
    /// </para>
    /// <para>
    /// Class converts a PDF to another PDF format with
    /// adding fields of <see cref="DraneZo.Forms.RadioButtonField"/> type
    /// and explicit options.
    /// </para>
    /// <code>
    /// using System;
    /// using System.Collections.Generic;
    /// using DraneZo.LowCode;
    ///
    /// var input = "input.pdf";
    /// var output = "output.pdf";
    /// var outputCsv = "output.csv";
    ///
    /// // Add radiobutton field
    /// FileDataSource inFile = new FileDataSource(input);
    /// FileDataSource outFile = new FileDataSource(output);
    /// var createOption = new FormRadioButtonFieldCreateOptions(1, new Rectangle(100, 100, 150, 150),
    ///     new List&lt;Rectangle&gt;
    ///         {
    ///             new Rectangle(100, 100, 110, 110),
    ///             new Rectangle(130, 100, 140, 110),
    ///         },
    ///     selected: 2)
    /// {
    ///     Name = "RadioButtonForm",
    ///     PartialName = "RadioButtonForm",
    ///     Color = Color.OrangeRed,
    ///     Exportable = true,
    /// };
    /// var addOptions = new FormEditorAddOptions(new List&lt;FormFieldCreateOptions&gt; { createOption });
    /// addOptions.Inputs.Add(inFile);
    /// addOptions.Outputs.Add(outFile);
    /// FormEditor formEditor = new FormEditor();
    /// formEditor.Process(addOptions);
    ///
    /// // Export
    /// var inputCsv = new FileDataSource(output);
    /// var outFileCsv = new FileDataSource(outputCsv);
    /// var selectField = SelectField.FromName("RadioButtonForm").Or(SelectField.FromName("test"));
    /// var exportOptions = new FormExporterValuesToCsvOptions(selectField,',')
    /// {
    ///     Inputs = { inputCsv },
    ///     Outputs = { outFileCsv },
    /// };
    /// FormExporter formExporter = new FormExporter();
    /// formExporter.Process(exportOptions);
    /// </code>
    /// <para>
    /// The second example shows that the export values do not depend on the order of selected fields.
    /// Each input file gives one row of the .csv output file with field values separated by delimiter,
    /// in order in which they appear on their corresponding input PDF file pages;
    /// the rows follow the order of input files.
    /// </para>
    /// <code>
    /// using System;
    /// using System.Collections.Generic;
    /// using DraneZo.LowCode;
    ///
    /// string[] input = { "input1.pdf", "input2.pdf" }; // PDFs both have one field
    /// var output1 = "output1.pdf";
    /// var output2 = "output2.pdf";
    /// var outputCsv = "output1.csv";
    ///
    /// // Add fields, each to his file
    /// {
    ///     FileDataSource inFile = new FileDataSource(input[0]);
    ///     FileDataSource outFile = new FileDataSource(output1);
    ///     var textBoxSelected = new FormTextBoxFieldCreateOptions(1, new Rectangle(25, 25, 200, 200))
    ///     {
    ///         Name = "SimpleText",
    ///         Color = Color.OrangeRed,
    ///     };
    ///
    ///     var addOptions = new FormEditorAddOptions(new List&lt;FormFieldCreateOptions&gt; { textBoxSelected });
    ///     addOptions.Inputs.Add(inFile);
    ///     addOptions.Outputs.Add(outFile);
    ///
    ///     FormEditor formEditor = new FormEditor();
    ///     formEditor.Process(addOptions);
    /// }
    /// {
    ///     FileDataSource inFile = new FileDataSource(input[1]);
    ///     FileDataSource outFile = new FileDataSource(output2);
    ///     var comboBoxFocused = new FormComboBoxFieldCreateOptions(1, new Rectangle(300, 5, 500, 30),
    ///         new List&lt;string&gt;
    ///         {
    ///             "opt 1.1", "opt 1.2", "opt 1.3", "opt 1.4", "opt 1.5",
    ///             "opt 2.1", "opt 2.2", "opt 2.3", "opt 2.4", "opt 2.5",
    ///             "opt 3.1", "opt 3.2", "opt 3.3", "opt 3.4", "opt 3.5",
    ///             "opt 4.1", "opt 4.2", "opt 4.3", "opt 4.4", "opt 4.5",
    ///         })
    ///     {
    ///         Name = "ComboBoxFocused",
    ///         Color = Color.OrangeRed,
    ///         Selected = 6,
    ///     };
    ///
    ///     var addOptions = new FormEditorAddOptions(new List&lt;FormFieldCreateOptions&gt; { comboBoxFocused });
    ///     addOptions.Inputs.Add(inFile);
    ///     addOptions.Outputs.Add(outFile);
    ///     FormEditor formEditor = new FormEditor();
    ///
    ///     formEditor.Process(addOptions);
    /// }
    ///
    /// // Export
    /// var inputCsv1 = new FileDataSource(output2);
    /// var inputCsv2 = new FileDataSource(output1);
    /// var outFileCsv = new FileDataSource(outputCsv);
    /// var selectField = SelectField.FromTypeName(typeof(DraneZo.Forms.TextBoxField)).Or(SelectField.FromTypeName(typeof(DraneZo.Forms.ComboBoxField)));
    /// // or
    /// // var selectField = SelectField.ByWidget;
    /// var exportOptions = new FormExporterValuesToCsvOptions(selectField)
    /// {
    ///     Inputs = { inputCsv1, inputCsv2 },
    ///     Outputs = { outFileCsv },
    /// };
    /// FormExporter formExporter = new FormExporter();
    /// formExporter.Process(exportOptions);
    /// </code>
    /// </example>
    public sealed class FormExporterValuesToCsvOptions : FormExporterOptions
    {
        /// <summary>
        /// A single char, so FormExporter can strip exactly one trailing character per row. With
        /// fields A="x", B="" and C="z" selected and ';' as the delimiter, "x;" + ";" + "z;"
        /// becomes "x;;z". Column order is the order of doc.Form.Fields, so
        /// SelectField.FromName("B").Or(SelectField.FromName("A")) still writes A's value first
        /// when A comes before B in the document. Each input file adds one line, in input order.
        /// Values are written as they are, with nothing added around them.
        /// </summary>
        private readonly char delimeter;

        /// <summary>
        /// Creates instance of <see cref="FormExporterValuesToCsvOptions"/>.
        /// </summary>
        /// <param name="selectField">The specify fields for the export.</param>
        /// <param name="delimeter">The delimiter for separating fields in the file.</param>
        public FormExporterValuesToCsvOptions(SelectField selectField, char delimeter = ',')
            : base(selectField)
        {
            this.delimeter = delimeter;
        }

        /// <summary>
        /// FormExporter reads this for each input, and the value is the same for every row of one
        /// export.
        /// </summary>
        internal char GetDelimiter()
        {
            return this.delimeter;
        }
    }
}
