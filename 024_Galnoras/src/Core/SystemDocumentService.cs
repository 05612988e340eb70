using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// System document service
    /// </summary>
    public class SystemDocumentService : ServiceBase<ISystemDocumentRepository>, ISystemDocumentService
    {
        /// <summary>
        /// Each method rejects a null item, or an id not greater than zero, before the repository
        /// is called.
        /// </summary>
        public SystemDocumentService(ISystemDocumentRepository repository) :
            base(repository)
        {
        }

        /// <summary>
        /// Adds a new system document.
        /// </summary>
        /// <param name="item">The item to create.</param>
        public bool AddSystemDocument(SystemDocument item)
        {
            Throw.IfNull(item, "item");
            // Returns the repository's result unchanged.
            return _repository.Add(item);
        }

        /// <summary>
        /// Removes a system document.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        public bool RemoveSystemDocument(SystemDocument item)
        {
            Throw.IfNull(item, "item");
            return _repository.Remove(item);
        }

        /// <summary>
        /// Updates an item.
        /// </summary>
        /// <param name="item">The item to update.</param>
        public bool UpdateSystemDocument(SystemDocument item)
        {
            Throw.IfNull(item, "item");
            return _repository.Update(item);
        }

        /// <summary>
        /// Returns a system document given an item identifier.
        /// </summary>
        /// <param name="id">The item identifier.</param>
        public SystemDocument GetSystemDocument(decimal id)
        {
            // Ids of 0 or below throw instead of being looked up.
            Throw.IfNotGreater(id, 0, "id");
            return _repository.Get(id);
        }
    }
}
