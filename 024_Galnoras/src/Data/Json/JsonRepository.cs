/*
 * Keeps a list of entities in a JSON file and offers add, remove, update and lookup through
 * IRepository. Each public method except Commit, Refresh and the long Get overload takes the
 * _syncRoot lock and works on the in-memory Data list. Writes then call Commit to serialize that
 * list. A JsonFileException raised inside a locked block is rethrown as GalnorasCoreException
 * naming the entity type. A single Add takes its id from GetNextId, which returns one above the
 * current maximum.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galnoras.Core.Exceptions;
using Galnoras.Utils;

namespace Galnoras.Data.Json
{
    public class JsonRepository<TEntity>: JsonFile<List<TEntity>>, IRepository<TEntity> where TEntity:class, IEntity
    {
        /// <summary>
        /// Computed once per closed generic type, for example "SignatureDocument" for
        /// JsonRepository&lt;SignatureDocument&gt;, and used only in exception messages.
        /// </summary>
        private static readonly string _typeName = typeof (TEntity).Name;

        public JsonRepository( string filePath ) : base( filePath ) {}

        /// <summary>
        /// Takes no lock of its own; the write methods call it while they already hold _syncRoot.
        /// </summary>
        public void Commit() {
            Serialize(); }

        /// <summary>
        /// Has no body, so calling it leaves both the entity and the list unchanged.
        /// </summary>
        public void Refresh( TEntity entity ) {}

        /// <summary>
        ///     Adds the specified data to repository.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <exception cref="GalnorasCoreException"></exception>
        public bool Add( TEntity entity ) {
            lock ( this._syncRoot ) {
                try {
                    var list = this.Data;
                    // The id is assigned before the entity joins the list, so the entity's own
                    // earlier id never counts toward the maximum. Any id the caller had set is
                    // overwritten; for example, existing ids 3, 7 and 5 give the new entity 8.
                    entity.Id = this.GetNextId();

                    list.Add( entity );
                    // If Commit throws, the entity is still in the in-memory list with its new id,
                    // but the caller receives GalnorasCoreException instead of true.
                    this.Commit();

                    return true;
                }
                catch ( JsonFileException ex ) {
                    throw new GalnorasCoreException( string.Format( "Catalog {0} as exclusively used by another application.", _typeName ), ex );
                }
            }
        }

        /// <summary>
        ///     Removes the specified data from repository.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <exception cref="GalnorasCoreException"></exception>
        public bool Remove( TEntity entity ) {
            lock ( this._syncRoot ) {
                try {
                    var list = this.Data;

                    // Matches by Id, not by reference, so every entry with that id is removed. An
                    // id that is not present removes nothing, yet the method still commits and
                    // returns true.
                    list.RemoveAll( a => a.Id == entity.Id );
                    this.Commit();

                    return true;
                }
                catch ( JsonFileException ex ) {
                    throw new GalnorasCoreException( string.Format( "Catalog {0} as exclusively used by another application.", _typeName ), ex );
                }
            }
        }

        /// <summary>
        ///     Updates the specified data in repository.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <exception cref="GalnorasCoreException"></exception>
        public bool Update( TEntity entity ) {
            lock ( this._syncRoot ) {
                try {
                    var list = this.Data;
                    var index = list.FindIndex( a => a.Id == entity.Id );
                    // Only the first entry with the id is replaced; when no entry has the id, the
                    // method returns false without committing.
                    if ( index >= 0 ) {
                        list[index] = entity;

                        this.Commit();
                        return true;
                    }

                    return false;
                }
                catch ( JsonFileException ex ) {
                    throw new GalnorasCoreException( string.Format( "Catalog {0} as exclusively used by other application.", _typeName ), ex );
                }
            }
        }

        /// <summary>
        ///     Adds the specified data to repository.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <exception cref="GalnorasCoreException"></exception>
        public bool Add( IEnumerable<TEntity> entities ) {
            lock ( this._syncRoot ) {
                try {
                    // Unlike the single Add, these entities keep whatever ids they already carry,
                    // because GetNextId is not called.
                    this.Data.AddRange( entities );
                    this.Commit();

                    return true;
                }
                catch ( JsonFileException ex ) {
                    throw new GalnorasCoreException( string.Format( "Catalog {0} as exclusively used by other application", _typeName ), ex );
                }
            }
        }

        /// <summary>
        ///     Removes the specified data from repository.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <exception cref="GalnorasCoreException"></exception>
        public bool Remove( IEnumerable<TEntity> entities ) {
            lock ( this._syncRoot ) {
                try {
                    var list = this.Data;
                    foreach ( var entity in entities ) {
                        // List.Remove matches with Equals rather than by Id as the single Remove
                        // does, and it drops only the first match for each entity.
                        list.Remove( entity ); }

                    this.Commit();

                    return true;
                }
                catch ( JsonFileException ex ) {
                    throw new GalnorasCoreException( string.Format( "Catalog {0} as exclusively used by other application", _typeName ), ex ); }
            }
        }

        /// <summary>
        ///     Updates the specified data in repository.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <exception cref="GalnorasCoreException"></exception>
        public bool Update( IEnumerable<TEntity> entities ) {
            lock ( this._syncRoot ) {
                try {
                    var list = this.Data;
                    foreach ( var entity in entities ) {
                        // Entities whose id is not found are skipped without notice, and the
                        // method still commits and returns true.
                        var index = list.FindIndex( a => a.Id == entity.Id );
                        if ( index >= 0 ) {
                            list[index] = entity; } }

                    this.Commit();

                    return true;
                }
                catch ( JsonFileException ex ) {
                    throw new GalnorasCoreException( string.Format( "Catalog {0} as exclusively used by other application", _typeName ), ex ); }
            }
        }

        /// <summary>
        ///     Gets the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public TEntity Get( decimal id ) {
            lock ( this._syncRoot ) {
                try {
                    // Find returns null when no entry has the id, so a missing item comes back as
                    // null rather than as the "not found" exception.
                    var item = this.Data.Find( o => (decimal)o.Id == id );

                    return item; }
                catch ( JsonFileException ex ) {
                    throw new GalnorasCoreException( string.Format( "Item {0} not found", id ), ex ); }
            }
        }

        public TEntity Get( long id ) {
            // Widens the long to decimal and reuses the locked decimal overload.
            return this.Get( (decimal) id ); }

        /// <summary>
        ///     Gets the next identifier.
        /// </summary>
        /// <param name="increment">The increment.</param>
        protected virtual long GetNextId( int increment = 1 ) {
            // Takes no lock itself and relies on the caller holding _syncRoot, as Add does. An
            // empty list gives a maximum of 0, so the first id is 1; with a maximum of 7 and an
            // increment of 2 the result is 9.
            var collection = this.Data;
            var maxId = !CollectionHelpers.AnyItems( collection ) ? 0 : collection.Max( o => o.Id );
            var nextMax = maxId + increment;

            return nextMax;
        }
    }
}
