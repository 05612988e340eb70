/*
 * Repository contract for HotUser that adds a parameterless Get returning an array.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IHotUserRepository : IRepository<HotUser>
    {

        [GenerateKey("HotUsers", "Get", true)]
        Galnoras.Data.HotUser[] Get();

        
    }
}
