/*
 * Service contract for Country: add, remove and update returning bool, plus two GetCountry
 * overloads that look up by decimal id or by name. All members are tagged with Log.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ICountryService
    {

        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddCountry(Galnoras.Data.Country item);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveCountry(Galnoras.Data.Country item);

        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateCountry(Galnoras.Data.Country item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Country GetCountry(decimal id);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Country GetCountry(string name);
    }
}
