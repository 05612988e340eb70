/*
 * Repository contract for DocumentVersion that adds lookups of a document's head version and of
 * its version list, both keyed on the decimal document id with GenerateKey in "DocumentVersions".
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IDocumentVersionRepository : IRepository<DocumentVersion>
    {

        [GenerateKey("DocumentVersions", "GetDocumentHeadVersion_{0}")]
        Galnoras.Data.DocumentVersion GetDocumentHeadVersion(decimal documentId);

        [GenerateKey("DocumentVersions", "GetDocumentVersions_{0}", true)]
        Galnoras.Data.DocumentVersion[] GetDocumentVersions(decimal documentId);

        
    }
}
