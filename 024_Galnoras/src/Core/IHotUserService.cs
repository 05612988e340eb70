/*
 * Service contract for HotUser: add, remove and update returning bool, a lookup by decimal id and
 * a parameterless list. Each member is tagged with Log.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IHotUserService
    {

        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddHotUser(Galnoras.Data.HotUser item);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveHotUser(Galnoras.Data.HotUser item);

        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateHotUser(Galnoras.Data.HotUser item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.HotUser GetHotUser(decimal id);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.HotUser[] GetHotUsers();
    }
}
