/*
 * Generic repository contract for reference-type entities: single and batch add, remove and update
 * returning booleans, lookup by decimal or long id, refresh of one entity, and Commit.
 */
using System.Collections.Generic;

namespace Galnoras.Data
{
    public interface IRepository<TEntity> where TEntity : class
    {
        void Commit();

        void Refresh(TEntity entity);


        bool Add(TEntity entity);

        bool Remove(TEntity entity);

        bool Update(TEntity entity);


        bool Add(IEnumerable<TEntity> entities);

        bool Remove(IEnumerable<TEntity> entities);

        bool Update(IEnumerable<TEntity> entities);


        TEntity Get(decimal id);

        TEntity Get(long id);
    }
}
