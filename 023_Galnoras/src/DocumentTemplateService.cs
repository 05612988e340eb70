using System;
using System.IO;
using Galnoras.Assembly.Helpers;
using System.Linq;
using Galnoras.Common;
using Galnoras.Engine;
using Galnoras.Engine.Documents;
using Galnoras.Assembly.Exceptions;
using System.Collections.Generic;
using System.Data;
using Galnoras.Assembly.Data;
using Galnoras.Assembly.License;
using Galnoras.Assembly.Properties;
using Galnoras.Storage;
using Galnoras.Assembly.Contract;

/// <summary>
/// Document template service
/// </summary>
internal sealed class DocumentTemplateService : TemplateServiceBase
{
    /// <summary>
    /// The license applier is fixed at construction, and ApplyLicense only delegates to it.
    /// </summary>
    private readonly IAssemblyLicenseApplier _licenseApplier;

    /// <summary>
    /// Only these document types can act as templates. GetDocumentTypes rejects an extension whose
    /// types share none of them.
    /// </summary>
    private readonly DocumentType[] _supportedTemplateDocuments =
    {
        DocumentType.Words,
        DocumentType.Pdf,
        DocumentType.Cells,
        DocumentType.Slides
    };

    /// <summary>
    /// Default constructor
    /// </summary>
    public DocumentTemplateService()
    {
        _licenseApplier = new AssemblyCloudLicenseApplier();
    }

    /// <summary>
    /// Applies assembly license to the application
    /// </summary>
    public void ApplyLicense()
    {
        _licenseApplier.Apply();
    }

    /// <summary>
    /// Determines whether the template format is supported
    /// </summary>
    public bool IsSupportedTemplateFormat(IFileStorage storage, string templatePath)
    {
        // Only an AssemblyException becomes false; any other exception propagates. The answer
        // rests on the extension of templatePath alone.
        try
        {
            //Determines document types supported by the file
            DocumentType[] documentTypes = GetDocumentTypes(templatePath);
            // GetDocumentTypes throws instead of returning an empty array, so this is true
            // whenever no exception occurs.
            return documentTypes.Length > 0;
        }
        //In case GetDocumentTypes method thrown exception
        catch (AssemblyException)
        {
            return false;
        }
    }

    /// <summary>
    /// Determines whether the template format is supported
    /// </summary>
    public bool IsSupportedTemplateFormat(string templateFilePath)
    {
        //Defines storage for documents
        var storage = new LocalFileStorage(Path.GetDirectoryName(templateFilePath));
        // The full path is passed on, but only its extension is examined.
        return IsSupportedTemplateFormat(storage, templateFilePath);
    }

    /// <summary>
    /// Gets a template fields from specified file in storage
    /// </summary>
    public DocumentTemplateField[] ExtractTemplateFields(IFileStorage storage, string templatePath, out DocumentType documentType)
    {
        //Determines document types supported by the file
        DocumentType[] documentTypes = GetDocumentTypes(templatePath);
        //If document type is not determined
        if (documentTypes.Length == 0)
        {
            documentType = DocumentType.Undefined;
            return null;
        }
        //Gets document's type by file path
        documentType = documentTypes[0];

        IDocument document;
        // The stream is closed as soon as the document is created, so the fields below are read
        // after the source stream is gone.
        using (Stream stream = storage.GetFile(templatePath))
        {
            //Create instance of IDocument
            document = DocumentsFactory.CreateDocument(stream, documentTypes.First(), templatePath);
        }
        // The factory may return null; the caller then gets null with documentType already set.
        if (document == null)
        {
            return null;
        }

        // An InvalidDocumentTypeException yields null, and other exceptions propagate. The
        // document is disposed either way.
        try
        {
            //Gets document's template fields
            DocumentTemplateResult templateResult = document.GetTemplateFields();
            return templateResult.FieldsWithoutMarkers;
        }
        catch (InvalidDocumentTypeException)
        {
            return null;
        }
        finally
        {
            //Dispose the document
            document.Dispose();
        }
    }

    /// <summary>
    /// Gets a template fields from specified file on file system
    /// </summary>
    public DocumentTemplateField[] ExtractTemplateFieldsFromFile(string templatePath, out DocumentType documentType)
    {
        // There is no File.Exists check here, unlike GetMergeFieldsFromFile, so a missing file
        // surfaces from storage or loading.
        var storage = new LocalFileStorage(Path.GetDirectoryName(templatePath));
        DocumentTemplateField[] documentTemplateFields = ExtractTemplateFields(storage, Path.GetFileName(templatePath), out documentType);
        return documentTemplateFields;
    }

    /// <summary>
    /// Gets a template fields from specified file in storage
    /// </summary>
    /// <returns>Merge fields</returns>
    public TemplateField[] GetMergeFields(IFileStorage storage, string templatePath, bool filterSystemMergeFields = false)
    {
        // GetFields throws AssemblyException when the file is absent from storage or cannot be
        // loaded.
        DocumentTemplateResult templateResult = GetFields(storage, templatePath);

        // The flag only decides the ordering; no field is dropped. False keeps the order the
        // document reported.
        if (!filterSystemMergeFields)
        {
            return templateResult.MergeFields.Select(DocumentFieldFactory.ConvertToTemplateField).ToArray();
        }

        // Reading order is page, then top, then left. For example, two page-1 fields at Y=50 come
        // out by ascending X, and every page-2 field follows all of page 1.
        return
            templateResult.MergeFields.OrderBy(e => e.PageNumber)
                .ThenBy(e => e.Box.Y)
                .ThenBy(e => e.Box.X)
                .Select(DocumentFieldFactory.ConvertToTemplateField)
                .ToArray();
    }

    /// <summary>
    /// Gets a template fields from specified file on file system
    /// </summary>
    /// <returns>Merge fields</returns>
    public TemplateField[] GetMergeFieldsFromFile(string templateFilePath, bool filterSystemMergeFields = false)
    {
        // This is checked before building storage, so a missing file gives FileNotFoundException
        // instead of an AssemblyException.
        if (!File.Exists(templateFilePath))
        {
            throw new FileNotFoundException(CommonResources.InvalidTemplatePath);
        }
        //Defines storage for documents
        var storage = new LocalFileStorage(Path.GetDirectoryName(templateFilePath));
        // Storage is rooted at the file's directory, so only the file name is passed as the path.
        string templatePath = Path.GetFileName(templateFilePath);
        return GetMergeFields(storage, templatePath, filterSystemMergeFields);
    }

    /// <summary>
    /// Gets a template word and cell fields from specified file in storage
    /// </summary>
    public TemplateEditorFieldsResult GetTemplateEditorFields(IFileStorage storage, string templatePath)
    {
        DocumentTemplateResult templateResult = GetFields(storage, templatePath);

        // Only Fields is sorted into reading order; Words and Cells keep the order GetFields
        // returned.
        var editorTemplatesResult = new TemplateEditorFieldsResult
        {
            Words = templateResult.Words.Select(ConvertFromDocumentTemplateWord).ToArray(),
            Cells = templateResult.Cells.Select(ConvertFromDocumentCell).ToArray(),
            Pages = templateResult.Pages,
            Fields =
                templateResult.Fields.OrderBy(e => e.PageNumber)
                    .ThenBy(e => e.Box.Y)
                    .ThenBy(e => e.Box.X)
                    .Select(DocumentFieldFactory.ConvertFromDocumentTemplateField)
                .ToArray()
        };

        return editorTemplatesResult;
    }

    /// <summary>
    /// Gets a template word and cell fields from specified file on file system
    /// </summary>
    public TemplateEditorFieldsResult GetTemplateEditorFields(string templateFilePath)
    {
        if (!File.Exists(templateFilePath))
        {
            throw new FileNotFoundException(CommonResources.InvalidTemplatePath);
        }
        //Defines storage for documents
        var storage = new LocalFileStorage(Path.GetDirectoryName(templateFilePath));
        string templatePath = Path.GetFileName(templateFilePath);
        return GetTemplateEditorFields(storage, templatePath);
    }

    /// <summary>
    /// Creates a document with different replacements of template fields from specified file in storage
    /// </summary>
    public IDocument CreateTemplateWithFields(IFileStorage storage, string templatePath, TemplateEditorField[] fields)
    {
        // A null bunch makes CreateDocument take the custom-fields branch. If no field converts,
        // the call fails because nothing was specified.
        return CreateDocument(storage, templatePath, fields, null);
    }

    /// <summary>
    /// Creates a document with different replacements of template fields from specified field bunch in storage
    /// </summary>
    public IDocument CreateTemplateWithBunch(IFileStorage storage, string templatePath, DocumentTemplateFieldBunch fieldBunch)
    {
        return CreateDocument(storage, templatePath, null, fieldBunch);
    }

    /// <summary>
    /// Creates a document with different replacements of template fields from specified file on file system
    /// </summary>
    public IDocument CreateTemplateFromFile(string templateFile, TemplateEditorField[] fields)
    {
        // A missing file is reported as TemplateNotExists, but only when storage returns a null
        // stream.
        var storage = new LocalFileStorage(Path.GetDirectoryName(templateFile));
        string templatePath = Path.GetFileName(templateFile);
        return CreateDocument(storage, templatePath, fields, null);
    }

    /// <summary>
    /// Creates a document with different replacements of template fields from specified field bunch on file system
    /// </summary>
    public IDocument CreateTemplateFromFileWithBunch(string templateFile, DocumentTemplateFieldBunch fieldBunch)
    {
        var storage = new LocalFileStorage(Path.GetDirectoryName(templateFile));
        string templatePath = Path.GetFileName(templateFile);
        return CreateDocument(storage, templatePath, null, fieldBunch);
    }

    /// <summary>
    /// Applies data sources to a document
    /// </summary>
    public IDocument[] BindDatasources(IDocument document, Datasource[] datasources, FileType? saveToFileType = null)
    {
        IDocument[] documents;
        List<IDocument> bindedDocuments = new List<IDocument>();
        //In case there's nested regions in the datasources
        bool isNested = DatasourceReader.IsNestedRegions(datasources);
        if (isNested)
        {
            //Gets DataSets from datasources
            DataSet[] dataSets = DatasourceReader.GetDataSets(datasources);
            foreach (DataSet ds in dataSets)
            {
                //Binds data from DataSet
                bindedDocuments.AddRange(document.BindData(ds).ToArray());
            }
            documents = bindedDocuments.ToArray();
        }
        else
        {
            //Gets DataTables from datasources
            DataTable[] dataTables = DatasourceReader.GetDataTables(datasources);
            //Binds data from DataTables
            documents = document.BindData(dataTables);
        }
        //Saves the document to right format if specified
        if (saveToFileType.HasValue)
        {
            // Each produced document is saved over its own path in the requested format. With no
            // type given, documents are returned unsaved.
            foreach (IDocument doc in documents)
            {
                doc.SaveAs(doc.Path, saveToFileType.Value);
            }
        }
        return documents;
    }

    /// <summary>
    /// Applies a data source to a document
    /// </summary>
    public IDocument[] BindDatasource(IDocument document, Datasource datasource, FileType? saveToFileType = null)
    {
        // A single source is wrapped so that it takes the same nested or flat decision as an
        // array.
        return BindDatasources(document, new[] { datasource }, saveToFileType);
    }

    /// <summary>
    /// Creates a template from the fields of a PDF document in storage
    /// </summary>
    public IDocument CreateDefaultTemplate(IFileStorage storage, string documentPath)
    {
        DocumentType documentType;
        DocumentTemplateField[] fields = ExtractTemplateFields(storage, documentPath, out documentType);
        // Only a PDF gets a default template. Other types, unknown types and failed extraction all
        // return null.
        if (documentType != DocumentType.Pdf)
        {
            return null;
        }

        if (fields == null || fields.Length == 0)
        {
            return null;
        }

        // Deleting and Inserting share one array, so the bunch is built from exactly the extracted
        // fields.
        var fieldBunch = new DocumentTemplateFieldBunch
        {
            Deleting = fields,
            Inserting = fields
        };
        return CreateTemplateWithBunch(storage, documentPath, fieldBunch);
    }

    /// <summary>
    /// Creates a template from the fields of a PDF document on file system
    /// </summary>
    public IDocument CreateDefaultTemplateFromFile(string filePath)
    {
        if (!File.Exists(filePath))
        {
            throw new FileNotFoundException(CommonResources.InvalidTemplatePath);
        }

        //Defines storage for documents
        var storage = new LocalFileStorage(Path.GetDirectoryName(filePath));
        string documentPath = Path.GetFileName(filePath);
        return CreateDefaultTemplate(storage, documentPath);
    }

    /// <summary>
    /// The type is decided from the extension only; the file is never opened. Failures throw
    /// AssemblyException. For example, a .txt maps to Words and a .csv to Cells, yet both are
    /// rejected.
    /// </summary>
    private DocumentType[] GetDocumentTypes(string templatePath)
    {
        FileType fileType = TypesMapper.GetFileType(Path.GetExtension(templatePath));
        DocumentType[] documentTypes = TypesMapper.GetDocumentTypes(Path.GetExtension(templatePath));
        //If unable to determine file type at all
        if (documentTypes.Length == 0)
        {
            throw new AssemblyException(CommonResources.IncorrectTemplateFormat);
        }
        //In case specified file is not supported as template file
        if (!documentTypes.Intersect(_supportedTemplateDocuments).Any())
        {
            throw new AssemblyException(CommonResources.UnsupportedTemplateFormat);
        }
        //Templates cannot be created for the Text and CSV file
        if (documentTypes.Contains(DocumentType.Words) && (fileType == FileType.Txt))
        {
            throw new AssemblyException(CommonResources.UnsupportedTemplateFormat);
        }
        if (documentTypes.Contains(DocumentType.Cells) && (fileType == FileType.Csv))
        {
            throw new AssemblyException(CommonResources.UnsupportedTemplateFormat);
        }
        return documentTypes;
    }

    /// <summary>
    /// Unlike GetDocumentTypes, this skips the support checks. An unrecognised extension falls back
    /// to the factory overload that takes no type.
    /// </summary>
    private DocumentTemplateResult GetFields(IFileStorage storage, string templatePath)
    {
        //Determines document types supported by the file
        DocumentType[] documentTypes = TypesMapper.GetDocumentTypes(Path.GetExtension(templatePath));

        using (Stream fileStream = storage.GetFile(templatePath))
        {
            //If file does not exist in storage
            if (fileStream == null)
            {
                throw new AssemblyException(CommonResources.TemplateNotExists);
            }

            // The document is disposed as the result is returned, so the returned result must
            // stand on its own.
            using (IDocument document = documentTypes.Length > 0
                ? DocumentsFactory.CreateDocument(fileStream, documentTypes.First(), Path.GetFileName(templatePath))
                : DocumentsFactory.CreateDocument(fileStream))
            {
                //In case document could not be loaded
                if (document == null)
                {
                    throw new AssemblyException(CommonResources.BrokeDocumentTemplateField);
                }

                //Gets document's template fields
                DocumentTemplateResult templateResult = document.GetTemplateFields();

                return templateResult;
            }
        }
    }

    /// <summary>
    /// Custom fields take precedence over the bunch when both are given; with neither, the call
    /// fails.
    /// </summary>
    private IDocument CreateDocument(IFileStorage storage, string templatePath, TemplateEditorField[] fields, DocumentTemplateFieldBunch fieldBunch)
    {
        //Determines document types supported by the file
        DocumentType[] documentTypes = TypesMapper.GetDocumentTypes(Path.GetExtension(templatePath));

        DocumentTemplateField[] customTemplateFields = null;
        if (fields != null)
        {
            // Fields that fail to convert are dropped, so the array can end up empty and fall
            // through to the bunch.
            customTemplateFields =
                fields.Select(DocumentFieldFactory.ConvertToDocumentTemplateField).Where(e => e != null).ToArray();
        }

        using (Stream fileStream = storage.GetFile(templatePath))
        {
            //If file does not exist in storage
            if (fileStream == null)
            {
                throw new AssemblyException(CommonResources.TemplateNotExists);
            }

            using (IDocument document = documentTypes.Length > 0
                ? DocumentsFactory.CreateDocument(fileStream, documentTypes.First(), Path.GetFileName(templatePath))
                : DocumentsFactory.CreateDocument(fileStream))
            {
                //In case document could not be loaded
                if (document == null)
                {
                    throw new AssemblyException(CommonResources.BrokeDocumentTemplateField);
                }

                // Every exception here is wrapped as UnexpectedException, including the "fields
                // must be specified" one thrown below.
                try
                {
                    //Creates a document from custom template
                    if ((customTemplateFields != null) && (customTemplateFields.Length > 0))
                    {
                        // The new document is created while the source is still open; the source
                        // is disposed on return.
                        return document.CreateTemplate(customTemplateFields);
                    }
                    //In case custom fields were not specified, just passed through it
                    if (fieldBunch != null && !fieldBunch.IsEmpty)
                    {
                        return document.CreateTemplate(fieldBunch);
                    }

                    //Throws the exception if both arguments are nulls
                    throw new AssemblyException(CommonResources.TemplateFieldsMustBeSpecified);
                }
                catch (Exception exception)
                {
                    throw new AssemblyException(CommonResources.UnexpectedException, exception);
                }
            }
        }
    }

    private static DocumentWord ConvertFromDocumentTemplateWord(DocumentTemplateWord templateWord)
    {
        var documentWord = new DocumentWord
        {
            Value = templateWord.Value,
            Position = templateWord.Position
        };
        return documentWord;
    }

    private static DocumentCell ConvertFromDocumentCell(DocumentTemplateField templateField)
    {
        // SheetNumber comes from PageNumber, and the size comes from the field's box.
        var documentCell = new DocumentCell
        {
            Name = templateField.Name,
            Column = templateField.TableColumnNumber,
            Row = templateField.TableRowNumber,
            SheetNumber = templateField.PageNumber,
            Value = templateField.Value,
            Width = templateField.Box.Width,
            Height = templateField.Box.Height
        };
        return documentCell;
    }
}
