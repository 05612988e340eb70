using GalnoRas.Annotation.Common.Exception;
using GalnoRas.Annotation.Handler.Input;
using GalnoRas.Annotation.Handler.Input.DataObjects;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Represents a data handler for User class.
/// </summary>
internal sealed class UserStore : RepositoryBase<User>, IUserDataHandler, IRepository<User>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UserStore"/> class.
    /// </summary>
    /// <param name="configFilePath">The full path to config file.</param>
    public UserStore(string configFilePath)
        : base(Path.Combine(configFilePath, "GalnoRas.users.xml"))
    {
    }

    /// <inheritdoc />
    public User GetUserByEmail(string email)
    {
        // The fetch and the search both run under the shared locker, so no other code holding that
        // lock runs between them.
        lock (this.locker)
        {
            try
            {
                List<User> users = this.FetchAll();
                // Find returns the first match, or null when no user has this address; == compares
                // the strings ordinally and case-sensitively.
                return users.Find(user => user.EmailAddress == email);
            }
            catch (Exception exception)
            {
                // Any failure, whether reading or parsing the store, reaches the caller as
                // LocalStorageException with the original as inner exception.
                throw new LocalStorageException("Failed to get user by email address.", exception);
            }
        }
    }

    /// <inheritdoc />
    public User GetUserByGuid(string guid)
    {
        lock (this.locker)
        {
            try
            {
                List<User> users = this.FetchAll();
                // Same rule as the email lookup: first match or null, exact case-sensitive
                // comparison.
                return users.Find(user => user.Guid == guid);
            }
            catch (Exception exception)
            {
                throw new LocalStorageException("Failed to get user by GUID.", exception);
            }
        }
    }
}
