/*
 * Keeps one lock store per connection id in static dictionaries that all callers share, guarded by
 * a single lock object. It hands out a file share store when locking is enabled, and a no-locking
 * store when locking is disabled or the share fails. A failure puts the factory into failure mode:
 * every registered store becomes a no-locking store, and new ids get no-locking stores. Each id's
 * failure time then limits reconnect attempts to one every ten minutes. GetLockStore drives those
 * retries through CheckStore, and a successful file store creation turns all registered stores
 * back into file stores. SetConfig must run before the other members, and GetLockStore must create
 * the dictionaries before SwitchLockStoreOff or CheckStore run.
 */
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector.Messages.Locking
{
    /// <summary>
    /// Lock store factory class - Creates new or returns existing instances of ILockStore
    /// </summary>
    public class LockStoreFactory
    {
        /// <summary>
        /// The minimum wait after a recorded failure before CheckStore tries to reconnect; it is
        /// also used to print the next retry time in log messages.
        /// </summary>
        private const int FAILURE_RETRY_INTERVAL_SECONDS = 600; //10 min

        private static IDictionary<int, ILockStore> _lockStoresRegistry;
        /// <summary>
        /// Holds, per connection id, when its store last failed. DateTime.MaxValue means no retry
        /// is pending, because ShouldRetryConnect never passes for it.
        /// </summary>
        private static IDictionary<int, DateTime> _lockStoreLastFailure;
        private static object _schlussel = new object();

        /// <summary>
        /// Set by NotifyAllOff and cleared by NotifyAllOn; while it is set, GetLockStore gives new
        /// ids a no-locking store without trying the share.
        /// </summary>
        private static bool _isInFailureMode = false;
        private static ConfigInfo _config;

        public static void SetConfig(ConfigInfo config)
        {
            _config = config;
        }                                            
        
        public static ILockStore GetLockStore(int connectionId)
        {
            // The outer test skips the lock once the dictionaries exist, and the inner test stops
            // two racing threads from both creating them.
            if (_lockStoresRegistry == null)
            {
                lock (_schlussel)
                {
                    if (_lockStoresRegistry == null)
                    {
                        _lockStoresRegistry = new Dictionary<int, ILockStore>();
                        _lockStoreLastFailure = new Dictionary<int, DateTime>();
                    }
                }
            };

            lock (_schlussel)
            {
                if (_lockStoresRegistry.ContainsKey(connectionId))
                {
                    var store = _lockStoresRegistry[connectionId];
                    
                    // A no-locking store while locking is enabled marks an earlier failure;
                    // CheckStore reconnects only if the retry interval has passed since that
                    // failure.
                    if (_config.LockStoreEnabled && store is NoLockingLockStore)
                    {
                       CheckStore(connectionId);
                    }
                }
            }
            
            ILockStore result = null;
            DateTime failureTime = DateTime.MaxValue;

            lock (_schlussel)
            {
                if (!_lockStoresRegistry.ContainsKey(connectionId))
                {
                    if (_isInFailureMode)
                    {
                        // The failure time is now, so this id can attempt a reconnect ten minutes
                        // later.
                        _lockStoresRegistry.Add(connectionId, new NoLockingLockStore(connectionId));
                        _lockStoreLastFailure.Add(connectionId, DateTime.Now);
                        return _lockStoresRegistry[connectionId];
                    }

                    TryCreateStore(connectionId, out result, out failureTime);

                    // The store is registered whatever TryCreateStore returned; after an exception
                    // it is a no-locking store with the current time as its failure time.
                    _lockStoresRegistry.Add(connectionId, result);
                    _lockStoreLastFailure.Add(connectionId, failureTime);
                }
                else {
                    result = _lockStoresRegistry[connectionId];
                }
            }

            return result;
        }

        /// <summary>
        /// Turns the lock store off if it was on.
        /// </summary>
        /// <param name="lockStoreId"></param>
        public static void SwitchLockStoreOff(int lockStoreId)
        {
            ILockStore currentStore = null;

            lock (_schlussel)
            {
                //switch current lock store
                if (_lockStoresRegistry.ContainsKey(lockStoreId))
                {
                    currentStore = _lockStoresRegistry[lockStoreId];
                }
                else if (_config.LockStoreEnabled)
                {
                    // An unknown id while locking is enabled is registered as failed and puts
                    // every store into failure mode; with locking disabled, nothing is registered.
                    LogRegistry.GetLoggerInstanceEx().LogError(typeof(LockStoreFactory), "Cannot create File Lock Store. Next retry scheduled after: " + 
                        DateTime.Now.AddSeconds(FAILURE_RETRY_INTERVAL_SECONDS) + " , Lock Store ID: " + lockStoreId, EventLogID.TCM_AEF_LOCK_STORE_TURNED_OFF);
                    
                    _lockStoreLastFailure[lockStoreId] = DateTime.Now; //schedule next retry
                    _lockStoresRegistry[lockStoreId] = new NoLockingLockStore(lockStoreId);              

                    NotifyAllOff();
                }

                //previously on went down now
                if (_config.LockStoreEnabled && currentStore is FileShareLockStore)
                {
                    // Only this id is switched off here; other stores and failure mode stay as
                    // they are.
                    LogRegistry.GetLoggerInstanceEx().LogError(typeof(LockStoreFactory), "Switching off File Lock Store. Next retry scheduled after: " +
                                       DateTime.Now.AddSeconds(FAILURE_RETRY_INTERVAL_SECONDS) + " , Lock Store ID: " + lockStoreId, EventLogID.TCM_AEF_LOCK_STORE_TURNED_OFF);

                    _lockStoreLastFailure[lockStoreId] = DateTime.Now; //schedule next retry
                    _lockStoresRegistry[lockStoreId] = new NoLockingLockStore(lockStoreId);
                }
            }
        }

        /// <summary>
        /// Turns off all stores that are on
        /// </summary>
        private static void NotifyAllOff()
        {
            lock (_schlussel)
            {
                // Failure times are left unchanged, so stores whose time is DateTime.MaxValue
                // return only when NotifyAllOn succeeds for some other id.
                _isInFailureMode = true;

                // ToList copies the keys before the loop replaces values through the indexer.
                foreach (var storeId in _lockStoresRegistry.Keys.ToList())
                {
                    _lockStoresRegistry[storeId] = new NoLockingLockStore(storeId);
                }
            }
        }

        /// <summary>
        /// Turns all stores on where they are off
        /// </summary>
        private static bool NotifyAllOn()
        {
            try
            {
                lock (_schlussel)
                {
                    foreach (var storeId in _lockStoresRegistry.Keys.ToList())
                    {
                        // An exception part way through leaves the earlier ids already switched
                        // back and the later ids unchanged, keeps failure mode set, and returns
                        // false.
                        _lockStoresRegistry[storeId] = new FileShareLockStore(storeId, _config.GetlockStorePath());
                    }
                }

                // Cleared only after every registered store has been replaced.
                _isInFailureMode = false;
                return true;
            }
            catch (Exception ex)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(typeof(LockStoreFactory), "Could not reconnect all stores.", ex, EventLogID.TCM_AEF_LOCK_STORE_TURNED_OFF);
                return false;
            }
        }
        
        public static bool CheckStore(int ownerId)
        {
            lock (_schlussel)
            {
                // Throws KeyNotFoundException for an unregistered id; GetLockStore calls this only
                // after checking that the key exists.
                var currentStore = _lockStoresRegistry[ownerId];

                // Example: if the failure was recorded 601 seconds ago the retry goes ahead; if it
                // was 599 seconds ago the method returns false without trying.
                if(_config.LockStoreEnabled && currentStore is NoLockingLockStore && ShouldRetryConnect(ownerId))
                {
                    LogRegistry.GetLoggerInstanceEx().LogInfo(typeof(LockStoreFactory), "Trying to reconnect lock store share: " + ownerId, EventLogID.TCM_AEF_LOCK_STORE_RECONNECT_CHECK_INFO);

                    var failureTime = _lockStoreLastFailure[ownerId]; 

                    ILockStore res;

                    // Success also runs NotifyAllOn, which turns every registered store, this one
                    // included, into a file store before res replaces this id's entry.
                    if (TryCreateStore(ownerId, out res, out failureTime))
                    {
                        _lockStoreLastFailure[ownerId] = failureTime;
                        _lockStoresRegistry[ownerId] = res;

                        LogRegistry.GetLoggerInstanceEx().LogInfo(typeof(LockStoreFactory), "Lock store reconnected successfuly. " + ownerId, EventLogID.TCM_AEF_LOCK_STORE_RECONNECT_SUCCESS_INFO);
                        
                        return true;
                    }                
                    else
                    {
                        // A failed attempt, including a failed NotifyAllOn, restarts this id's
                        // wait and puts all stores into failure mode; the nested lock in
                        // NotifyAllOff is reentrant on this thread.
                        _lockStoreLastFailure[ownerId] = DateTime.Now; //schedule next retry
                        NotifyAllOff();
                    }
                }
                return false;
            }
        }

        private static bool ShouldRetryConnect(int lockStoreId)
        {
            // True only when the last failure is older than 600 seconds: a failure 700 seconds ago
            // passes, and DateTime.MaxValue never does.
            return _lockStoreLastFailure[lockStoreId] < DateTime.Now.AddSeconds(-FAILURE_RETRY_INTERVAL_SECONDS);
        }

        private static bool TryCreateStore(int connectionId, out ILockStore store, out DateTime failureTime)
        {
            try
            {
                if (_config.LockStoreEnabled)
                {
                    // Creating the store can throw; the catch below turns that into a no-locking
                    // store.
                    store = new FileShareLockStore(connectionId, _config.GetlockStorePath());
                    failureTime = DateTime.MaxValue;

                    // The method's result is NotifyAllOn's result, while store stays the file
                    // store created above; NotifyAllOn only touches ids already in the registry.
                    return NotifyAllOn();
                }
                else
                {
                    // With locking disabled, no share is touched and the call counts as a success.
                    store = new NoLockingLockStore(connectionId);
                    failureTime = DateTime.MaxValue;

                    return true;
                }
            }
            catch (Exception ex)
            {
                // The retry time in this message is computed only for the log; the actual limit is
                // the failure time set below.
                LogRegistry.GetLoggerInstanceEx().LogError(typeof(LockStoreFactory), "Lock store reconnect failed. Next retry scheduled after: " + 
                    DateTime.Now.AddSeconds(FAILURE_RETRY_INTERVAL_SECONDS) + " , Lock Store ID: " + connectionId, 
                    ex, EventLogID.TCM_AEF_LOCK_STORE_TURNED_OFF);

                store = new NoLockingLockStore(connectionId);
                failureTime = DateTime.Now; //schedule next retry

                return false;
            }
        }
    }
}
