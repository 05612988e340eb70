using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Aspose.Slides;
using Galnoras.Engine.Documents;

internal sealed class SlidesTemplateBuilder : DocumentTemplateBase
{
    private readonly Regex _variablesRegex = new Regex("{{(.+?)}}", RegexOptions.IgnoreCase | RegexOptions.Multiline);

    public SlidesTemplateBuilder(IDocument document, Stream[] files) : base(document, files)
    {
    }

    public SlidesTemplateBuilder(IDocument document, DataSet dataSet) : base(document, dataSet)
    {
    }

    public SlidesTemplateBuilder(IDocument document, DataTable[] dataTables)
        : base(document, dataTables)
    {
    }

    /// <summary>
    /// Returns document template fileds.
    /// </summary>
    /// <returns></returns>
    public override DocumentTemplateResult BuildTemplateResult()
    {
        var result = new DocumentTemplateResult();

        // Any failure leaves the result with no fields and no pages.
        try
        {
            SizeF[] pages;

            var fields = GetPresentationDocumentTemplateField(out pages);

            result.Fields = fields;
            result.Pages = pages;
        }
        catch (Exception)
        {
            // skip page
        }

        return result;
    }

    /// <summary>
    /// Evaluates presentation document template fields and sets current page size.
    /// </summary>
    /// <param name="pageSizes">Collection of the page sizes to return.</param>
    /// <returns>Collection of the document template fields.</returns>
    private DocumentTemplateField[] GetPresentationDocumentTemplateField(out SizeF[] pageSizes)
    {
        List<DocumentTemplateField> result = new List<DocumentTemplateField>();
        SlidesDocument documentCasted = (SlidesDocument)Document;
        var presentation = documentCasted.GetPresentationInstance().PresentationInstance;
        var slides = presentation.Slides;

        pageSizes = new SizeF[slides.Count];
        for (int i = 0; i < pageSizes.Length; i++)
        {
            // Every slide gets the presentation's single slide size.
            pageSizes[i] = new SizeF(documentCasted.GetPresentationInstance().SlideSize);
        }
        foreach (Slide slide in slides)
        {
            // SlideNumber is 1-based, so it is shifted to index the array.
            SizeF pageSize = pageSizes[slide.SlideNumber - 1];
            foreach (Shape shape in slide.Shapes)
            {
                if (!(shape is AutoShape))
                    continue;

                AutoShape autoShape = (AutoShape)shape;
                var selection = autoShape.TextFrame.Text;
                MatchCollection matches = _variablesRegex.Matches(selection);

                foreach (Match match in matches)
                {
                    var value = match.Value;

                    // Placeholders starting with {{$e= or {{$a= are skipped here and when filling.
                    if (value.StartsWith(@"{{$e=") || value.StartsWith(@"{{$a="))
                        continue;

                    var name = match.Groups[1].Captures[0].Value;

                    // The Y coordinate is flipped so it measures from the bottom of the slide. For
                    // example, with height 540 and a shape at Y 100, 40 high, it gives 1 - 141/540
                    // ≈ 0.739.
                    DocumentTemplateField field = new DocumentTemplateField
                    {
                        Name = name,
                        FieldTypeEnum = DocumentTemplateFieldType.Text,
                        Value = name,
                        PageNumber = slide.SlideNumber,
                        Box = new RectangleF(
                                autoShape.X / pageSize.Width,
                                1 - (autoShape.Y + autoShape.Height + 1f) / pageSize.Height,
                                autoShape.Width / pageSize.Width,
                                autoShape.Height / pageSize.Height),
                        Style = new DocumentTemplateField.DocumentTemplateFieldStyle()
                    };
                    result.Add(field);
                }
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// Fills in template fields.
    /// </summary>
    public override void Perform()
    {
        // When the presentation instance is null, nothing is filled and Documents keeps its
        // current value.
        var isExist = ((SlidesDocument)Document).GetPresentationInstance().PresentationInstance != null;

        if (DataSet != null)
            PerformData(isExist);
        else PerformFile(isExist);
    }

    /// <summary>
    /// Performs the data.
    /// </summary>
    /// <param name="isExist"></param>
    private void PerformData(bool isExist)
    {
        if (isExist)
            UpdateFromData();
    }

    /// <summary>
    /// Performs the file.
    /// </summary>
    /// <param name="isExist"></param>
    private void PerformFile(bool isExist)
    {
        try
        {
            // Tables are wrapped in a temporary DataSet so the data path can be reused, then
            // DataSet is reset to null so later calls take the file path again.
            DataSet = new DataSet();
            DataSet.Tables.AddRange(Tables);

            PerformData(isExist);

            DataSet.Tables.Clear();
            DataSet = null;
        }
        catch (Exception)
        {
            Documents = new IDocument[0];
        }
    }

    /// <summary>
    /// Updates from data.
    /// </summary>
    private void UpdateFromData()
    {
        try
        {                
            var documentInner = ((SlidesDocument)Document);
            // The clone is filled so the template itself keeps its placeholders.
            var slidesDocument = (SlidesDocument) documentInner.Clone();

            var documents = new List<SlidesDocument>();

            var replaceExpression = new Regex("{{(.+?)}}", RegexOptions.IgnoreCase);
            foreach (Slide slide in slidesDocument.GetPresentationInstance().PresentationInstance.Slides)
            {
                foreach (Shape shape in slide.Shapes)
                {
                    if (!(shape is AutoShape))
                        continue;
                    var selection = ((AutoShape) shape).TextFrame.Text;

                    MatchCollection matches = replaceExpression.Matches(selection);
                    foreach (Match match in matches)
                    {
                        var value = match.Value;

                        if (value.StartsWith(@"{{$e=") || value.StartsWith(@"{{$a="))
                            continue;

                        // Any exception, such as a matched table with no rows, leaves Documents
                        // empty.
                        var name = match.Groups[1].Captures[0].Value;

                        // In order to avoid problems when working with Aspose.Slides regular.Replace method is used to replace merge fields with values.
                        var data = GetDataValue(DataSet, name);

                        ((AutoShape) shape).TextFrame.Text = ((AutoShape) shape).TextFrame.Text.Replace(value,
                            data);
                    }
                }
            }
            documents.Add(slidesDocument);

            Documents = documents.ToArray();
        }
        catch (Exception)
        {
            Documents = new IDocument[0];
        }
    }

    /// <summary>
    /// Returns the specified data set field from the first table or blimps to the second if not found.
    /// </summary>
    /// <param name="set">The dataset to search a field in.</param>
    /// <param name="name">The field name.</param>
    /// <returns>Returns the specified data set field.</returns>
    private static string GetDataValue(DataSet set, string name)
    {
        // Tables are searched in order, and the first non-empty value wins. Empty or DBNull values
        // fall through to later tables, and an unmatched name becomes an empty string.
        foreach (DataTable table in set.Tables)
        {
            string value = GetDataValue(table, name);
            if (!string.IsNullOrEmpty(value))
                return value;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the specified data table first row field value.
    /// </summary>
    /// <param name="table">The dataset to search a field in.</param>
    /// <param name="name">The field name.</param>
    /// <returns>Returns the first occurence of the specified field.</returns>
    private static string GetDataValue(DataTable table, string name)
    {
        foreach (DataColumn column in table.Columns)
        {
            // Column names are compared case-sensitively, and only the first row is read.
            if (column.ColumnName == name)
                return table.Rows[0][name].ToString();
        }
        return string.Empty;
    }
}
