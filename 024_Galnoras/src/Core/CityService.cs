using System.ComponentModel.DataAnnotations;
using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Implement <see cref="ICityService"/> interface
    /// </summary>
    public class CityService : ServiceBase<ICityRepository>, ICityService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CityService"/> class.
        /// </summary>
        /// <param name="repository">
        /// The repository.
        /// </param>
        public CityService(ICityRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Adds the city.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// <c>true</c> if operation success; otherwise <c>false</c>
        /// </returns>
        public bool AddCity(City item)
        {
            // A null city throws before the repository is called. The same guard precedes Remove
            // and Update.
            Throw.IfNull(item, Strings.BillingAddressIsNull);
            return _repository.Add(item);
        }

        /// <summary>
        /// Removes the city.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// <c>true</c> if operation success; otherwise <c>false</c>
        /// </returns>
        public bool RemoveCity(City item)
        {
            // A null city throws here instead of reaching the repository's Remove.
            Throw.IfNull(item, Strings.BillingAddressIsNull);
            return _repository.Remove(item);
        }

        /// <summary>
        /// Updates the city.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// <c>true</c> if operation success; otherwise <c>false</c>
        /// </returns>
        public bool UpdateCity(City item)
        {
            // A null city throws here, so Update only ever receives an entity.
            Throw.IfNull(item, Strings.BillingAddressIsNull);
            return _repository.Update(item);
        }

        /// <summary>
        /// Gets the city.
        /// </summary>
        /// <param name="id">
        /// The id of the city element.
        /// </param>
        /// <returns>
        /// The <see cref="City"/> instance
        /// </returns>
        public City GetCity(decimal id)
        {
            // The 0 here is an int literal widened to decimal, so ids of zero or below throw
            // before the lookup.
            Throw.IfNotGreater(id, 0, Strings.GreaterThanErrorMessage);
            return _repository.Get(id);
        }

        /// <summary>
        /// Gets the city.
        /// </summary>
        /// <param name="stateId">
        /// The parent state id.
        /// </param>
        /// <param name="name">
        /// The city name.
        /// </param>
        /// <returns>
        /// The <see cref="City"/> instance.
        /// </returns>
        public City GetCity(decimal stateId, string name)
        {
            // The state id is checked before the name. A call where both are invalid therefore
            // reports the state id error, and a null name throws only once the state id has
            // passed.
            Throw.IfNotGreater(stateId, 0, Strings.StateIdGreaterThanErrorMessage);
            Throw.IfNull(name, Strings.CityIsNull);
            return _repository.GetCity(stateId, name);
        }
    }
}
