namespace Galnoras.Data
{
    using System.Collections.Generic;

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

        /// <summary>
        /// Keys come as decimal or long, matching the two id overloads of
        /// IWelletraDb.CreateEntityKey.
        /// </summary>
        TEntity Get(decimal id);

        TEntity Get(long id);
    }
}
