/*
 * Factory for project-management documents covering MPT, MPP, MPX and XER. Instances come only
 * from the static Create, because the constructor is private. It registers ProjectDocument as its
 * document type, and CreateConverter wraps each request in a new ProjectDocument.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Creates loaders for project management documents.
/// </summary>
internal sealed class ProjectManagementLoader : ConverterFactoryBase
{
    private ProjectManagementLoader(ConverterSettings settings) : base(settings, typeof(ProjectDocument))
    {
    }

    /// <summary>
    /// Other converters, such as SvgPageConverter, build their source-target pairs from this list.
    /// </summary>
    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        ProjectManagementFileType.Mpt,
        ProjectManagementFileType.Mpp,
        ProjectManagementFileType.Mpx,
        ProjectManagementFileType.Xer
    };

    public override IDocument CreateConverter(ConvertRequestBuilder request)
    {
        return new ProjectDocument(request);
    }

    public static ProjectManagementLoader Create(ConverterSettings settings)
    {
        return new ProjectManagementLoader(settings);
    }
}
