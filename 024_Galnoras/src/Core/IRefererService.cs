/*
 * Declares add, remove, update and id lookup of Referer records, plus the name-and-version find
 * and the full listing from IRefererRepository.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IRefererService
    {
        bool AddReferer(Referer item);

        bool RemoveReferer(Referer item);

        bool UpdateReferer(Referer item);


        Referer GetReferer(decimal id);

        Referer Find(string name, string version);

        Referer[] GetReferers();
    }
}
