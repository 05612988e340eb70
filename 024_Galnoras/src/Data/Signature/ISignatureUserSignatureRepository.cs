/*
 * User signature repository. It returns all of a user's signatures as an array or one page
 * filtered by name, and adds a guid lookup and unique-name generation.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;
using Galnoras.Common;

namespace Galnoras.Data.Signature
{
    public interface ISignatureUserSignatureRepository : IRepository<SignatureUserSignature>
    {
        SignatureUserSignature[] GetSignatures(long userId);
        PagedResult<SignatureUserSignature> GetSignatures(long userId, int page, int itemsPerPage, string name);
        SignatureUserSignature GetSignatureByGuid(string guid);
        string GetUniqueSignatureName(long userId, string signatureName, decimal signatureId);
    }
}
