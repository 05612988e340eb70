/*
 * Signature role repository. It returns one role by guid, or all roles as an array.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureRoleRepository : IRepository<SignatureRole>
    {
        SignatureRole Get(string guid);
        SignatureRole[] GetRoles();
    }
}
