using GalnoRas.Merger;
using GalnoRas.Merger.Exceptions;
using System;

#pragma warning disable
internal sealed class OneNoteDocument : DocumentSourceBase<Aspose.Note.Document, LoadConfig>
{
    internal OneNoteDocument(System.IO.Stream stream, LoadConfig config) : base(config.outputName, stream, config)
    {
        if (config == null)
            throw new ArgumentNullException(ResourceStrings.GetString(-1934671827));
        LoadDocument();
        OnLoaded();
    }

    internal OneNoteDocument() : this(License.CheckLicense())
    {
    }

    internal OneNoteDocument(bool licensed) : base(string.Format(ResourceStrings.GetString(-1934671849), TokenGenerator.GenerateToken(), GetVersionString()))
    {
        document = new Aspose.Note.Document();
    }

    internal OneNoteDocument(Aspose.Note.Document existing, bool licensed) : base(string.Format(ResourceStrings.GetString(-1934671849), TokenGenerator.GenerateToken(), GetVersionString()))
    {
        document = existing;
    }

    private LoadConfig GetConfig()
    {
        return source as LoadConfig;
    }

    internal static string GetVersionString()
    {
        return ResourceStrings.GetString(-1934665294);
    }

    internal override int Load()
    {
        return document.GetChildNodes<Aspose.Note.Page>().Count;
    }

    private void LoadDocument()
    {
        var hasDocumentPassword = !string.IsNullOrEmpty(GetConfig().loadOptions.DocumentPassword);

        try
        {
            if (DeferredValue.TertiaryInstance.Validate() && (((150 << 18 | 14) ^ 5) & ReflectionInvoker.InvokeNamed(typeof(Metered).FullName)) << 2 != 4194340)
            {
                document = new Aspose.Note.Document(stream, GetConfig().loadOptions);
            }
            else
            {
                var isUnrestricted = License.CheckLicense() || !GetConfig().isPrimary;

                document = DocumentKeyHolder.LoadProtectedDocument(stream, GetConfig().loadOptions, isUnrestricted);
            }
        }
        catch (Aspose.Note.IncorrectPasswordException)
        {
            if (hasDocumentPassword)
            {
                throw new IncorrectPasswordException(path);
            }

            throw new PasswordRequiredException(path);
        }
        catch (Aspose.Note.FileCorruptedException)
        {
            throw new FileCorruptedException(path);
        }
        catch (Aspose.Note.UnsupportedFileFormatException)
        {
            throw new FileTypeNotSupportedException(extension);
        }
    }

    private void OnLoaded()
    {
    }
}
