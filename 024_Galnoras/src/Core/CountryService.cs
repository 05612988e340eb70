using System.Collections.Generic;
using Galnoras.Auxiliary;
using Galnoras.Core.Exceptions;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Provides operations over countries
    /// </summary>
    public class CountryService : ServiceBase<ICountryRepository>, ICountryService
    {
        /// <summary>
        /// Initializes a new instance of CountryService
        /// </summary>
        /// <param name="repository">Repository to operate with data source</param>
        public CountryService(ICountryRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// Adds a new Country(Operation wrapper for repository.Add method)
        /// </summary>
        /// <param name="item">Country object</param>
        /// <returns>True if Country successfully saved, otherwise false</returns>
        public bool AddCountry(Data.Country item)
        {
            // A null item is refused here, before the repository is called. The repository's bool
            // result is then returned as is.
            Throw.IfNull(item, Resources.ItemNotSpecified);
            return _repository.Add(item);
        }

        /// <summary>
        /// Removes a Country(Operation wrapper for repository.Remove method)
        /// </summary>
        /// <param name="item">Country object</param>
        /// <returns>True if Country successfully removed, otherwise false</returns>
        public bool RemoveCountry(Data.Country item)
        {
            // This is the same null guard as AddCountry, so Remove never receives null from this
            // service.
            Throw.IfNull(item, Resources.ItemNotSpecified);
            return _repository.Remove(item);
        }

        /// <summary>
        /// Updates a Country(Operation wrapper for repository.Update method)
        /// </summary>
        /// <param name="item">Country object</param>
        /// <returns>True if Country successfully updated, otherwise false</returns>
        public bool UpdateCountry(Data.Country item)
        {
            // The same null guard applies to updates.
            Throw.IfNull(item, Resources.ItemNotSpecified);
            return _repository.Update(item);
        }

        /// <summary>
        /// Returns Country based on its unique identifier
        /// </summary>
        /// <param name="id">Country identifier</param>
        /// <returns>Country object with specified id, if object isn't found returns null</returns>
        public Data.Country GetCountry(decimal id)
        {
            // Only ids above zero pass, so 0 is refused as well as negative values, even though
            // the message key speaks of negatives.
            Throw.IfNotGreater(id, 0, Resources.IdNegative);
            return _repository.Get(id);
        }

        /// <summary>
        /// Returns country by name
        /// </summary>
        /// <param name="name">Country name</param>
        /// <returns>Country object</returns>
        public Data.Country GetCountry(string name)
        {
            // Only null is checked, so an empty or blank name still goes on to the repository
            // lookup.
            Throw.IfNull(name, Resources.NameNotSpecified);
            return _repository.GetCountry(name);
        }
    }
}
