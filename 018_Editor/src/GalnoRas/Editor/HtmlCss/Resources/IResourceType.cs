/*
 * Describes a resource kind by its formal name, file extension and MIME code.
 */
namespace GalnoRas.Editor.HtmlCss.Resources
{
    public interface IResourceType
    {
        string FormalName { get; }

        string FileExtension { get; }

        string MimeCode { get; }
    }


}
