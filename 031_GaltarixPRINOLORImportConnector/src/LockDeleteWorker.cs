/*
 * Runs as a background monitor loop that periodically scans the lock-store directory and clears
 * out stale message lock files. For each file it first takes the lock through the lock store, then
 * reads the message info. Depending on the lock status and the file's last-modified time, it
 * deletes the lock, or, for confirmation states, re-sends a confirmation to the connection's
 * message provider, or leaves the file alone. The configuration supplies the directory, both
 * timeouts and the switch that enables re-confirmation.
 */
using System;
using System.IO;
using System.Threading;
using Galtarix.PRINOLOR.ImportConnector.Messages.Locking;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Licensing;
using Galtarix.PRINOLOR.ImportConnector.MessageSource.MC;

namespace Galtarix.PRINOLOR.ImportConnector
{
  internal class LockDeleteWorker : MonitorBase
  {
    private ConfigInfo _config;

    private ILockStore _fileShareLockStore;
    
    // -100 is used for only identifying the delete worker logs
    private const int LOCK_STORE_ID = -100;
    
    private string _lockStorePath = String.Empty;

    public LockDeleteWorker(ConfigInfo config) : base(Logger.GetLoggerInstance(typeof(LockDeleteWorker)))
    {
      _config = config;
      _lockStorePath = _config.GetlockStorePath();
      // The configuration is handed to the factory before the store is requested with the worker's
      // own ID.
      LockStoreFactory.SetConfig(_config);      
      _fileShareLockStore = LockStoreFactory.GetLockStore(LOCK_STORE_ID);
    }

    /// <summary>
    /// Checks _stopSignal once per pass, so a stop request takes effect only after the current scan
    /// and sleep finish. An exception from a scan is logged and does not end the loop.
    /// </summary>
    protected override void Run()
    {
      _logger.Info("Starting LockDeleteWorker ... ");

      while (true)
      {
        if (_stopSignal)
        {
          _logger.Info("Stopping LockDeleteWorker ... ");
          return;
        }

        try
        {
          CheckDeleteLockFiles(); 
        }
        catch (Exception x)
        {
          LogRegistry.GetLoggerInstanceEx().LogError(GetType(), "Can't check lock store.", x, 
            EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
        }

        MySleep(600);
      }
    }

    /// <summary>
    /// Each file that this worker manages to lock is released with FreeMessage at the end of the
    /// loop body. Any branch that uses continue calls FreeMessage itself first, except the
    /// invalid-file branch. An exception thrown anywhere in the loop leaves Run to log it and ends
    /// the current pass.
    /// </summary>
    private void CheckDeleteLockFiles()
    {
      _logger.Debug("->CheckDeleteLockFiles()");

      var files = Directory.GetFiles(_lockStorePath);

      _logger.Info("Checking for expired lock files ... ");

      foreach (var file in files)
      {
        var fileName = Path.GetFileName(file);
        _logger.Debug("Checking lock file " + fileName);

        // A false return means the lock could not be taken, so the file is skipped this pass and
        // checked again on the next one.
        if (!_fileShareLockStore.LockMessage(fileName))
          continue;

        _logger.Debug("File has been found unlocked. Locked successfully ..");

        // get message and check LastUpdateDate & Status
        var msgInfo = _fileShareLockStore.GetMessageInfo(fileName);

        if (msgInfo is EmptyMessageInfo)
        {
          _logger.Debug("Message lock file is empty ... ");
          _fileShareLockStore.FreeMessage(fileName);
          continue;
        }

        if (_fileShareLockStore.IsLockFileInvalid(fileName))
        { 
          // found invalid lock file
          // invalid lock file will be deleted by FileLockStore.cs when client requests check for orphaned lock files
          // otherwise we should delete it here
          LogRegistry.GetLoggerInstanceEx().LogWarning(GetType(), "Invalid message lock file found: " + fileName, 
            EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);

          _logger.Debug("Message lock file is marked invalid ... " + fileName);
          continue;
        }


        switch (msgInfo.LockStatus)
        {
          case Messages.eLockStatus.OK:
          {
            _logger.Info("Message lock file status is OK.");
            _logger.Info("Lock file last modified: " + msgInfo.LastModifiedTime.ToString());

            // Deletes once the file is at least LockStoreOKTimeoutMin minutes old. For example,
            // with 30 minutes, a file last modified exactly 30 minutes ago is deleted, because the
            // test is <=.
            if (msgInfo.LastModifiedTime <= DateTime.Now.AddMinutes(_config.LockStoreOKTimeoutMin * -1))
            {
              _logger.Info("Message lock file status is OK and timeout is expired. Deleting lock file:" + fileName);
              _fileShareLockStore.DeleteLock(fileName);
            }
            break;
          }

          case Messages.eLockStatus.Started:
          case Messages.eLockStatus.Imported:
          case Messages.eLockStatus.Stored:
          case Messages.eLockStatus.ConfirmPending:
          {
            // Uses the separate LockStoreActionTimeoutMin with a strict <, so a file exactly at
            // the limit survives until the next pass.
            if (msgInfo.LastModifiedTime < DateTime.Now.AddMinutes(_config.LockStoreActionTimeoutMin * -1))
            {
              LogRegistry.GetLoggerInstanceEx().LogWarning(GetType(), "Message lock file status is " +
                msgInfo.LockStatus + " and timeout is elapsed. Deleting lock file:" + fileName, 
                EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
              
              _fileShareLockStore.DeleteLock(fileName);
            }
            break;
          }

          case Messages.eLockStatus.Confirmed:
          case Messages.eLockStatus.ConfirmFaultAppRej:
          case Messages.eLockStatus.ConfirmFault:
          {
            // When this switch is off, confirmation states are left untouched and the lock is only
            // released.
            if (_config.LockStoreAllowDeleteWorkerConfirmation)
            {
              _logger.Info("Delete worker confirm is enabled. Message lock file status is " + msgInfo.LockStatus + 
                 " Retrying confirm:" + fileName);

              _logger.Info("Looking up connection information ...");

              // read connection url by connectionId
              ConnectionConfig conn = _config.GetConnection(msgInfo.ConnectionId);

              if (conn == null) // connection does not exist
              {
                LogRegistry.GetLoggerInstanceEx().LogWarning(GetType(), 
                  "The connection that imported the message originally can't be found. No action will be performed. ConnectionId=" + 
                  msgInfo.ConnectionId, EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
                _fileShareLockStore.FreeMessage(fileName);
                // continue skips the FreeMessage at the end of the loop, so the lock is released
                // here first.
                continue;
              }

              _logger.Info("URL for confirmation : " + conn.TwsUrl);

              _logger.Info("Delete worker confirm is enabled. Message lock file status is " + msgInfo.LockStatus +
                  " Retrying confirm:" + fileName);


              var mp = new CommonMessageProvider(_config, _config.GetConnection(msgInfo.ConnectionId),
                new TWSLicenseProvider(), _fileShareLockStore);

                var m = new Messages.Message();
                m.TransferID = msgInfo.TransferID;
                m.ConfirmStatus = eMessageStatus.Processed; // we mark always PROCESSED since we can not retrieve original status information
                m.ConfirmStatusDescription = "Confirmed by locking system worker.";
                m.DestinationId = msgInfo.DestinationId;
                // Convert.FromBase64String throws a FormatException on malformed input. That
                // exception ends this pass through Run's catch before the lock is freed.
                m.Correlation = Convert.FromBase64String(msgInfo.Correlation);

                // The confirmation carries the stored transfer, destination and correlation IDs
                // with the status forced to Processed. The lock file is not deleted here.
                mp.ConfirmMessage(m);
            }
          }
            break;
        }

        _fileShareLockStore.FreeMessage(fileName);
      }
      
      _logger.Debug("<-CheckDeleteLockFiles()");
    }
  }
}
