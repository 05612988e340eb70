/*
 * Service contract for City: add, remove and update returning bool, plus two GetCity overloads,
 * one by decimal id and one by state id and name. Each member carries Log.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ICityService
    {

        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddCity(Galnoras.Data.City item);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveCity(Galnoras.Data.City item);

        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateCity(Galnoras.Data.City item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.City GetCity(decimal id);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.City GetCity(decimal stateId, string name);
    }
}
