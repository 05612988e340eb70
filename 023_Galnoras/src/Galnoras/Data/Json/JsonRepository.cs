/*
 * Stores a list of entities in a JSON file and offers add, remove, update and lookup over it. Each
 * public method takes the shared _syncRoot lock, works on the in-memory list exposed by the base
 * class's Data, and for changes then calls Commit to write the list out. JsonFileException is
 * rethrown as GalnorasCoreException with the entity type in the message, and other exceptions pass
 * through unchanged. Single adds get a fresh id, but bulk adds keep whatever ids they carry.
 */
using System.Collections.Generic;
using System.Linq;
using Galnoras.Core.Exceptions;
using Galnoras.Utils;

namespace Galnoras.Data.Json
{
    public class JsonRepository<TEntity> : JsonFile<List<TEntity>>, IRepository<TEntity>
        where TEntity : class, IEntity
    {

        public JsonRepository(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// The field is static, so it is computed once per closed generic type, and it is used only
        /// in error messages.
        /// </summary>
        private static readonly string _entityClassName = typeof(TEntity).Name;

        public void Commit()
        {
            // Every mutating method calls this after changing Data, so the list is persisted
            // through the base class's Serialize on each change.
            Serialize();
        }

        public void Refresh(TEntity entity)
        {
           
        }

        public bool Add(TEntity entity)
        {
            lock (_syncRoot)
            {
                // File errors surface as GalnorasCoreException; other exceptions pass through
                // unwrapped.
                try
                {
                    var entities = Data;
                    // Any Id the caller set is overwritten. For example, with stored ids 3 and 7
                    // the entity gets 8, and in an empty file it gets 1.
                    entity.Id = GetNextId();
                    entities.Add(entity);
                    this.Commit();
                    return true;
                }
                catch (JsonFileException ex)
                {
                    throw new GalnorasCoreException(string.Format("Failed to add {0} entity.", _entityClassName), ex);
                }
            }
        }

        public bool Remove(TEntity entity)
        {
            lock (_syncRoot)
            {
                try
                {
                    // RemoveAll removes every entry with a matching Id. It still commits and
                    // returns true when nothing matched.
                    Data.RemoveAll(a => a.Id == entity.Id);
                    this.Commit();
                    return true;
                }
                catch (JsonFileException ex)
                {
                    throw new GalnorasCoreException(string.Format("Failed to remove {0} entity.", _entityClassName), ex);
                }
            }
        }

        public bool Update(TEntity entity)
        {
            lock (_syncRoot)
            {
                try
                {
                    var entities = Data;
                    var index = entities.FindIndex(a => a.Id == entity.Id);
                    // When no entry has this Id, the method returns false and nothing is
                    // committed.
                    if (index >= 0)
                    {
                        entities[index] = entity;
                        this.Commit();
                        return true;
                    }
                    return false;
                }
                catch (JsonFileException ex)
                {
                    throw new GalnorasCoreException(string.Format("Failed to update {0} entity.", _entityClassName), ex);
                }
            }
        }

        public bool Add(IEnumerable<TEntity> entities)
        {
            lock (_syncRoot)
            {
                try
                {
                    // No ids are assigned here, unlike the single-entity Add, so each entity is
                    // stored with the Id it already has.
                    Data.AddRange(entities);
                    this.Commit();
                    return true;
                }
                catch (JsonFileException ex)
                {
                    throw new GalnorasCoreException(string.Format("Failed to add multiple {0} entities.", _entityClassName), ex);
                }
            }
        }

        public bool Remove(IEnumerable<TEntity> entities)
        {
            lock (_syncRoot)
            {
                try
                {
                    var list = Data;
                    foreach (var ent in entities)
                    {
                        // List.Remove matches by Equals, which is reference equality unless
                        // TEntity overrides it. The single-entity Remove matches by Id instead.
                        list.Remove(ent);
                    }
                    this.Commit();
                    return true;
                }
                catch (JsonFileException ex)
                {
                    throw new GalnorasCoreException(string.Format("Failed to remove multiple {0} entities.", _entityClassName), ex);
                }
            }
        }

        public bool Update(IEnumerable<TEntity> entities)
        {
            lock (_syncRoot)
            {
                try
                {
                    var list = Data;
                    foreach (var ent in entities)
                    {
                        var index = list.FindIndex(a => (a.Id == ent.Id));
                        // Entities whose Id is not in the list are skipped silently, and the
                        // method still commits and returns true.
                        if (index >= 0)
                        {
                            list[index] = ent;
                        }
                    }
                    this.Commit();
                    return true;
                }
                catch (JsonFileException ex)
                {
                    throw new GalnorasCoreException(string.Format("Failed to update multiple {0} entities.", _entityClassName), ex);
                }
            }
        }

        public TEntity Get(decimal id)
        {
            lock (_syncRoot)
            {
                try
                {
                    // List.Find returns null when no entry has the id.
                    return Data.Find(a => (decimal)a.Id == id);
                }
                catch (JsonFileException ex)
                {
                    throw new GalnorasCoreException(string.Format("Failed to get entity by id {0}.", id), ex);
                }
            }
        }

        public TEntity Get(long id)
        {
            // Widening long to decimal is exact for every long value, so both overloads find the
            // same entries.
            return Get((decimal)id);
        }

        /// <summary>
        /// This reads Data without taking a lock of its own, so it relies on the caller already
        /// holding _syncRoot, as Add does. It returns the current maximum Id plus increment, or
        /// increment alone when the list is empty. For example, with max 7 and increment 2 it
        /// returns 9.
        /// </summary>
        protected virtual long GetNextId(int increment = 1)
        {
            var entities = Data;
            var index = (entities.Any() ? entities.Max(e => e.Id) : 0);
            return index + increment;
        }
    }
}
