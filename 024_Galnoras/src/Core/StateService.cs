namespace Galnoras.Core
{
    using System.Collections.Generic;

    using Galnoras.Auxiliary;
    using Galnoras.Data;

    /// <summary>
    /// The state service.
    /// </summary>
    public class StateService : ServiceBase<IStateRepository>, IStateService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateService"/> class.
        /// </summary>
        /// <param name="repository">
        /// The repository.
        /// </param>
        public StateService(IStateRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// The add state.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// The true if <see cref="State"/> has been added.
        /// </returns>
        public bool AddState(State item)
        {
            // Only null is checked here. Field values are not validated before the repository
            // call.
            Throw.IfNull(item, "item");
            return _repository.Add(item);
        }

        /// <summary>
        /// The remove state.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// The true if <see cref="State"/> has been removed.
        /// </returns>
        public bool RemoveState(State item)
        {
            Throw.IfNull(item, "item");
            // The item is handed to the repository as given; no lookup by id happens first.
            return _repository.Remove(item);
        }

        /// <summary>
        /// The update state.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// The true if <see cref="State"/> has been updated.
        /// </returns>
        public bool UpdateState(State item)
        {
            Throw.IfNull(item, "item");
            return _repository.Update(item);
        }

        /// <summary>
        /// The gets the state.
        /// </summary>
        /// <param name="id">
        /// The id of state.
        /// </param>
        /// <returns>
        /// The <see cref="State"/>.
        /// </returns>
        public State GetState(decimal id)
        {
            // Zero and negative ids are rejected before the repository is called.
            Throw.IfNotGreater(id, 0, "id");
            return _repository.Get(id);
        }

        /// <summary>
        /// The get state.
        /// </summary>
        /// <param name="countryId">
        /// The country Id.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The state.
        /// </returns>
        public State GetState(decimal countryId, string name)
        {
            // The country id must be positive. A null name is rejected, but an empty name is
            // passed through to the query.
            Throw.IfNotGreater(countryId, 0, "countryId");
            Throw.IfNull(name, "name");
            return _repository.GetState(countryId, name);
        }
    }
}
