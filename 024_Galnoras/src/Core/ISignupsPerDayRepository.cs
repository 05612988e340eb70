/*
 * Repository for SignupsPerDay records with a query that returns them as an array.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ISignupsPerDayRepository : IRepository<SignupsPerDay>
    {
        SignupsPerDay[] GetSignupsPerDay();
    }
}
