/*
 * Document field repository. Fields are looked up by document guid and their locations by the
 * field's decimal id, both returned as arrays.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureDocumentFieldRepository : IRepository<SignatureDocumentField>
    {
        SignatureDocumentField[] GetFields(string documentGuid);
        SignatureDocumentFieldLocation[] GetFieldLocations(decimal fieldId);
    }
}
