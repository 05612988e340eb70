using System;
using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Provides operations with OnTrialUsers objects.
    /// </summary>
    public class OnTrialUserService : ServiceBase<IOnTrialUserRepository>, IOnTrialUserService
    {
        /// <summary>
        /// OnTrialUserService constructor.
        /// </summary>
        /// <param name="repository"></param>
        public OnTrialUserService( IOnTrialUserRepository repository ) : base( repository )
        {
            // do nothing
        }

        /// <summary>
        /// Adds new onTrial user.
        /// </summary>
        /// <param name="item">Object to add.</param>
        /// <returns></returns>
        public bool AddOnTrialUser( OnTrialUser item )
        {
            // This service is read-only. Add, remove, update and get-by-id always throw
            // NotSupportedException, and only GetOnTrialUsers returns data.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Removes onTrial user.
        /// </summary>
        /// <param name="item">Object to remove.</param>
        /// <returns></returns>
        public bool RemoveOnTrialUser( OnTrialUser item )
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Updates an existing onTrial user.
        /// </summary>
        /// <param name="item">Object to update.</param>
        /// <returns></returns>
        public bool UpdateOnTrialUser( OnTrialUser item )
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets OnTrialUsers by id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public OnTrialUser GetOnTrialUser( decimal id )
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets onTrial users.
        /// </summary>
        /// <returns></returns>
        public OnTrialUser[] GetOnTrialUsers()
        {
            // Returns every row. A data failure arrives as GalnorasCoreException from the
            // repository.
            return _repository.Get();
        }
    }
}
