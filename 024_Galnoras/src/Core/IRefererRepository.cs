/*
 * Repository for Referer records, found by a name and version pair or listed as an array.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IRefererRepository : IRepository<Referer>
    {
        Referer Find(string name, string version);

        Referer[] GetReferers();
    }
}
