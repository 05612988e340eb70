/*
 * Signature field repository. It looks up a field by guid or by integer field type, and returns
 * all fields for a User.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureFieldRepository : IRepository<SignatureField>
    {
        SignatureField Get(string guid);
        SignatureField[] GetFields(User user);
        SignatureField GetByType(int fieldType);
    }
}
