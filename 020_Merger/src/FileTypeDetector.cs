using System;
using System.IO;
using GalnoRas.Merger;
using GalnoRas.Merger.Domain;
using GalnoRas.Merger.Domain.Options;

#pragma warning disable
internal sealed class FileTypeDetector : FileTypeDetectorBase
{
    public FileTypeDetector(DetectionContext context) : base(context)
    {
    }

    public override FileType DetectFileType(Stream stream, ILoadOptions loadOptions)
    {
        var detector = new FileFormatDetector();
        var wrapper = new ReadOnlyStreamWrapper(stream);
        var format = DocumentFormat.Undefined;
        try
        {
            var password = string.Empty;
            if (loadOptions != null && !string.IsNullOrEmpty(loadOptions.Password))
            {
                password = loadOptions.Password;
            }

            format = detector.DetectFormatWithPassword(wrapper, password);
        }
        catch (Exception)
        {
        }

        if (format != DocumentFormat.Undefined) return PasswordParameterFactory.ToFileType(format);
        return DetectByContent(stream, loadOptions);
    }
}
