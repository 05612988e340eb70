/*
 * Form field location repository. It returns locations by decimal document id, or narrowed by
 * form, document and participant guids together.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureFormFieldLocationRepository : IRepository<SignatureFormFieldLocation>
    {
        SignatureFormFieldLocation[] GetByDocumentId(decimal documentId);
        SignatureFormFieldLocation[] GetFormLocations(string formGuid, string documentGuid, string participantGuid);
    }
}
