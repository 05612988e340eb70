using System;
using System.Data;
using System.Data.Objects;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Galnoras.Core.Exceptions;

namespace Galnoras.Data
{
    /// <summary>
    /// Represents custom entities repository.
    /// Based on EntityFramework v.4.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    public class EntitiesRepository<TEntity> : IRepository<TEntity> where TEntity : class
    {
        #region Fields

        /// <summary>
        /// The context
        /// </summary>
        protected ISazaldeTorb _context;

        /// <summary>
        /// The object set
        /// </summary>
        protected IObjectSet<TEntity> _objectSet;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EntitiesRepository{TEntity}"/> class.
        /// </summary>
        /// <param name="context">The datacontext.</param>
        public EntitiesRepository(ISazaldeTorb context)
        {
            // The repository keeps this context for its whole life and never disposes it, so the
            // caller owns it and several repositories may share it.
            _context = context;
            _context.Initialize();

            // The object set is created only after Initialize has run, and every method below
            // works through this one set and context.
            _objectSet = _context.CreateObjectSet<TEntity>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the specified entity to datacontext and performce Commit.
        /// </summary>
        /// <typeparam name="T">The type of the entity.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="entity">The entity.</param>
        [Obsolete("EntitiesRepository<TEntity>.Add method should be used instead.")]
        protected virtual void AddAndCommit<T>(IObjectSet<T> collection, T entity)
            where T : class
        {
            // Entity is checked before collection, so when both are null the exception names
            // "entity".
            if (entity == null)
                throw new ArgumentNullException("entity");

            if (collection == null)
                throw new ArgumentNullException("collection");

            collection.AddObject(entity);

            Commit();
        }

        /// <summary>
        /// Removes the specified entity from datacontext and performce Commit.
        /// </summary>
        /// <typeparam name="T">The type of the entity.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="entity">The entity.</param>
        [Obsolete("EntitiesRepository<TEntity>.Remove method should be used instead.")]
        protected virtual void RemoveAndCommit<T>(IObjectSet<T> collection, T entity)
            where T : class
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            if (collection == null)
                throw new ArgumentNullException("collection");

            // The entity is attached first so that an instance not yet tracked by this context can
            // be marked for deletion. DeleteObject acts only on tracked objects.
            _context.AttachTo(collection, entity);

            collection.DeleteObject(entity);

            Commit();
        }

        /// <summary>
        /// Updates the specified entity by PK in datacontext and performce Commit.
        /// </summary>
        /// <typeparam name="T">The type of the entity.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="entity">The entity.</param>
        [Obsolete("EntitiesRepository<TEntity>.Update method should be used instead.")]
        protected virtual void UpdateAndCommit<T>(IObjectSet<T> collection, T entity)
            where T : class
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            if (collection == null)
                throw new ArgumentNullException("collection");

            // The entity is attached and changes are detected before SaveChanges runs, so the
            // commit sees the state the context recorded for it.
            _context.AttachTo(collection, entity);
            _context.DetectChanges();

            Commit();
        }

        /// <summary>
        /// Attaches the entities to datacontext.
        /// </summary>
        /// <typeparam name="T">The type of the entity.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="entities">The entities.</param>
        protected virtual void AttachAll<T>(IObjectSet<T> collection, T[] entities)
            where T : class
        {
            if (entities == null)
                throw new ArgumentNullException("entities");

            if (collection == null)
                throw new ArgumentNullException("collection");

            try
            {
                // Array.ForEach stops at the first entity that throws, and the entities before it
                // stay attached. An empty array does nothing.
                Array.ForEach(entities, a => _context.AttachTo(collection, a));
            }
            catch (DataException e)
            {
                // Only DataException is wrapped. Any other exception type passes through
                // unchanged.
                throw new GalnorasCoreException(string.Format("Attaching {0} (-ies) to datacontext was failed.", typeof(T).Name), e);
            }
        }

        /// <summary>
        /// Detaches all.
        /// </summary>
        /// <typeparam name="T">The type of the entity.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="entities">The entities.</param>
        protected virtual void DetachAll<T>(IObjectSet<T> collection, T[] entities)
            where T : class
        {
            if (entities == null)
                throw new ArgumentNullException("entities");

            if (collection == null)
                throw new ArgumentNullException("collection");

            try
            {
                // Each entity is detached from the context. An empty array does nothing.
                Array.ForEach(entities, a => _context.Detach(a));
            }
            catch (DataException e)
            {
                throw new GalnorasCoreException(string.Format("Detaching {0} (-ies) from datacontext was failed.", typeof(T).Name), e);
            }
        }

        #region IRepository Members

        /// <summary>
        /// Commit changes if no errors was occured.
        /// </summary>
        public virtual void Commit()
        {
            try
            {
                // UpdateException and OptimisticConcurrencyException derive from DataException, so
                // save and concurrency failures both arrive as GalnorasCoreException.
                _context.SaveChanges();
            }
            catch (DataException dataException)
            {
                throw new GalnorasCoreException(string.Format("Commit {0} (-ies) was failed.", typeof(TEntity).Name), dataException);
            }
        }

        /// <summary>
        /// Refreshes the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public virtual void Refresh(TEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            try
            {
                _context.Refresh(entity);
            }
            catch (DataException dataException)
            {
                throw new GalnorasCoreException(string.Format("Refreshing {0} (-ies) was failed.", typeof(TEntity).Name), dataException);
            }
        }

        /// <summary>
        /// Adds the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public virtual bool Add(TEntity entity)
        {
            // Every public mutator validates its argument before touching the context, so a null
            // argument leaves the context unchanged.
            if (entity == null)
                throw new ArgumentNullException("entity");

            try
            {
                // Add saves at once. It returns true on every path that does not throw, so callers
                // learn of failure only from the exception.
                _objectSet.AddObject(entity);
                Commit();
                return true;
            }
            catch (DataException dataException)
            {
                throw new GalnorasCoreException(string.Format("Add {0} (-ies) failed.", typeof(TEntity).Name), dataException);
            }
        }

        /// <summary>
        /// Adds the specified entities.
        /// </summary>
        /// <param name="entities">The entities.</param>
        public virtual bool Add(System.Collections.Generic.IEnumerable<TEntity> entities)
        {
            if (entities == null)
                throw new ArgumentNullException("entities");

            try
            {
                // All entities are queued and then saved by one SaveChanges. An empty sequence
                // still commits and returns true.
                foreach (TEntity entity in entities)
                {
                    // If AddObject throws partway, the entities before it stay in the context as
                    // added but unsaved, and a later Commit would save them.
                    _objectSet.AddObject(entity);
                }

                Commit();
                return true;
            }
            catch (DataException dataException)
            {
                throw new GalnorasCoreException(string.Format("Add {0} (-ies) failed.", typeof(TEntity).Name), dataException);
            }
        }

        /// <summary>
        /// Removes the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public virtual bool Remove(TEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            try
            {
                // The entity is attached before DeleteObject, so a detached instance can be
                // deleted through this repository.
                _context.AttachTo(_objectSet, entity);
                _objectSet.DeleteObject(entity);
                Commit();
                return true;
            }
            catch (DataException dataException)
            {
                throw new GalnorasCoreException(string.Format("Remove {0} (-ies) failed.", typeof(TEntity).Name), dataException);
            }
        }

        /// <summary>
        /// Removes the specified entities.
        /// </summary>
        /// <param name="entities">The entities.</param>
        public virtual bool Remove(System.Collections.Generic.IEnumerable<TEntity> entities)
        {
            if (entities == null)
                throw new ArgumentNullException("entities");

            try
            {
                // Every entity is attached and marked first, and then one Commit saves all of the
                // deletions together.
                foreach (TEntity entity in entities)
                {
                    _context.AttachTo(_objectSet, entity);
                    _objectSet.DeleteObject(entity);
                }
                Commit();
                return true;
            }
            catch (DataException dataException)
            {
                throw new GalnorasCoreException(string.Format("Remove {0} (-ies) failed.", typeof(TEntity).Name), dataException);
            }
        }

        /// <summary>
        /// Updates the specified entities.
        /// </summary>
        /// <param name="entities">The entities.</param>
        public virtual bool Update(System.Collections.Generic.IEnumerable<TEntity> entities)
        {
            if (entities == null)
                throw new ArgumentNullException("entities");

            try
            {
                foreach (TEntity entity in entities)
                {
                    _context.AttachTo(_objectSet, entity);
                }
                // DetectChanges runs once, after every entity is attached, and not once per
                // entity.
                _context.DetectChanges();
                Commit();
                return true;
            }
            catch (DataException dataException)
            {
                throw new GalnorasCoreException(string.Format("Update {0} (-ies) failed.", typeof(TEntity).Name), dataException);
            }
        }

        /// <summary>
        /// Updates the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public virtual bool Update(TEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            try
            {
                _context.AttachTo(_objectSet, entity);
                _context.DetectChanges();

                Commit();
                return true;
            }
            catch (DataException dataException)
            {
                throw new GalnorasCoreException(string.Format("Update {0} failed.", typeof(TEntity).Name), dataException);
            }
        }

        /// <summary>
        /// Gets the <see cref="TEntity"/> with the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        public virtual TEntity Get(decimal id)
        {
            try
            {
                // The key is built from a decimal. A call such as Get(5) binds to the long
                // overload, because int converts better to long than to decimal, so a decimal key
                // needs Get(5m).
                EntityKey key = _context.CreateEntityKey<TEntity>(id);
                return _context.GetEntityByKey<TEntity>(key);
            }
            catch (DataException dataException)
            {
                throw new GalnorasCoreException(string.Format("Get {0} failed.", id), dataException);
            }
        }

        /// <summary>
        /// Gets the <see cref="TEntity"/> with the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        public virtual TEntity Get(long id)
        {
            try
            {
                // Same lookup as Get(decimal), but the key is built from a long value.
                EntityKey key = _context.CreateEntityKey<TEntity>(id);
                return _context.GetEntityByKey<TEntity>(key);
            }
            catch (DataException dataException)
            {
                throw new GalnorasCoreException(string.Format("Get {0} failed.", id), dataException);
            }
        }


        /// <summary>
        /// Clone the entity.
        /// </summary>
        public static TEntity CloneEntity(TEntity entity)
        {

            // The runtime type is serialized, so the members of a derived type round-trip. A null
            // entity throws NullReferenceException here.
            DataContractSerializer serializer = new DataContractSerializer(entity.GetType());
            MemoryStream mem = new MemoryStream();
            try
            {

                serializer.WriteObject(mem, entity);
                // The stream is rewound after writing so that ReadObject reads from the start and
                // not from the end.
                mem.Position = 0;
                // The result is a new instance that this method never attaches to any context.
                return (TEntity)serializer.ReadObject(mem);
            }
            finally
            {
                // The stream is disposed even when serialization throws.
                mem.Dispose();
            }
        }

        #endregion

        #endregion
    }
}
