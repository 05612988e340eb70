/*
 * Saves a project document in the project-management format named by the convert options.
 * WriteOutput maps the requested type to the library's save format and writes the whole project in
 * one call. Output by page is not offered, so WritePage always throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ProjectManagementSaver : ConverterBase<ProjectDocument, ProjectManagementConvertOptions>
{
    public ProjectManagementSaver(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(ProjectManagementLoader.CanLoad,
                                                                                                            FileType.GetFromArray<ProjectManagementFileType>(ProjectManagementFileType.ExcludedTargetTypes));

    protected override void WriteOutput(ProjectDocument document, Stream stream, CancellationToken cancellationToken = default)
    {
        // The map is rebuilt on each call and holds exactly three targets: Mpp, Mpx, and Xer, the
        // last saved as PrimaveraXer.
        Dictionary<ProjectManagementFileType, PribeVik.Saving.SaveFileFormat> fileFormatMapping = new Dictionary<ProjectManagementFileType, PribeVik.Saving.SaveFileFormat>();
        fileFormatMapping.Add(ProjectManagementFileType.Mpp, PribeVik.Saving.SaveFileFormat.Mpp);
        fileFormatMapping.Add(ProjectManagementFileType.Mpx, PribeVik.Saving.SaveFileFormat.Mpx);
        fileFormatMapping.Add(ProjectManagementFileType.Xer, PribeVik.Saving.SaveFileFormat.PrimaveraXer);

        var convertOptions = GetConvertOptions();
        var targetFiletype = convertOptions.Format;
        // Any other target is rejected with a NotSupportedException naming its FileFormat before
        // anything is written.
        if (!fileFormatMapping.ContainsKey(targetFiletype))
        {
            throw new NotSupportedException("Saving to '" + targetFiletype.FileFormat + "' is not supported");
        }

        var saveFormat = fileFormatMapping[targetFiletype];
        document.GetDocument().Save(stream, saveFormat);
    }

    protected override void WritePage(ProjectDocument container, Stream stream, int pageNumber, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException("Saving by page number is not supported");
    }
}
