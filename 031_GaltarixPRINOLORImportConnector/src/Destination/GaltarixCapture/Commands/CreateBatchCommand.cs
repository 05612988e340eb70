/*
 * Creates one batch through the import wrapper for a list of messages, then records the batch's
 * details in each message. The batch name comes from the custom naming script if one is given.
 * Otherwise it comes from the first message's BatchName, and an empty name asks the wrapper to use
 * the batch class's own naming pattern. A failed first attempt is retried once with an empty name,
 * unless the duplicate-name rejection rule applies. A final failure rejects, delays or globally
 * fails the messages, depending on why it failed. On success, each message's Fields get the batch
 * name, class, dates and ID, which later steps read back.
 */
using System.Collections.Generic;
using System.Linq;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	/// <summary>
	/// Command for creating an empty KC batch
	/// </summary>
	public class CreateBatchCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
	{
		#region members & constructor
		/// <summary>
		/// Every batch call goes through this wrapper; after CreateBatch succeeds, GetBatchName,
		/// GetBatchClass, the date getters and GetBatchId are read from it and refer to the batch
		/// just created.
		/// </summary>
		private GaltarixCaptureImportWrapper _importer;
		private string _batchClassName = string.Empty;
		private int _batchPriority;
		/// <summary>
		/// All these messages go into the one batch; the first one supplies the fallback name and
		/// description, and each one receives either the batch fields or the error.
		/// </summary>
		private List<Message> _messageList;
		/// <summary>
		/// May be null, in which case the custom naming step is skipped entirely.
		/// </summary>
		private IBatchNameFormatter _batchNamingScript;
		private Logger _logger = Logger.GetLoggerInstance(typeof(CreateBatchCommand));
		/// <summary>
		/// Its BatchClass is compared with _batchClassName on failure to choose between a global
		/// error and per-message delays.
		/// </summary>
		private DestinationConfig _config;


		public CreateBatchCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config, string batchClassName, int batchClassPriority, List<Message> messageList, IBatchNameFormatter batchNamingScript)
		{
			this._importer = importer;
			this._config = config;
            this._batchClassName = batchClassName;
			this._batchPriority = batchClassPriority;
			this._messageList = messageList;

			// Get the custom batch naming script
            this._batchNamingScript = batchNamingScript;

        }
		#endregion

		#region interface implementation
		public bool Execute()
		{
            Galtarix.PRINOLOR.ImportConnector.Config.Logging.LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Creating batch in Galtarix Capture ... Batch Class={0}", _batchClassName);
			
			string batchName = string.Empty;
			string batchDescription = string.Empty;

            Galtarix.PRINOLOR.ImportConnector.Config.Logging.LogRegistry.GetLoggerInstance().LogDebug(GetType(), "Checking custom batch naming script ...");
            //Get the custom formatter for batch name
			if (this._batchNamingScript != null)
			{
				this._logger.Info("Getting batch name from custom batch naming script ...");
				// The script sees every message as an array plus the destination config, so it can
				// build one name for the whole batch.
				batchName = CustomBatchNaming.GetBatchName(this._batchNamingScript, this._importer, this._messageList.ToArray(), this._config);
				this._logger.Info(string.Format("Batch name returned from custom script = {0}", batchName));
			}
			// The description is only filled in this fallback branch, so a name from the custom
			// script leaves the batch description empty.
			if (batchName == string.Empty)
			{
				// With an empty list both name and description stay empty, and the batch class
				// pattern is used.
				if (this._messageList.Count > 0)
				{
					batchName = this._messageList[0].BatchName;
					batchDescription = this._messageList[0].BatchDescription;
				}
                if (batchName != string.Empty)
                {
                    this._logger.Info("Using Batch Name given by the customer input data  ...");
                }
                else
                {
                    this._logger.Info("Using Batch Class defined batch naming pattern ...");
                }
			}

			this._logger.Info("Init batch creation ...");

            // Set by the wrapper through the ref argument and combined below with the
            // duplicate-name setting.
            bool beCreatedNewBatch = false;
            //First try : create the batch with custom batch naming
			bool res = _importer.CreateBatch(_batchClassName, batchName, _batchPriority,ref beCreatedNewBatch);

            // The retry is skipped only when the flag is true and the setting is on; e.g. flag
            // false gives a second CreateBatch with an empty name, while flag and setting both
            // true go straight to rejection.
            bool rejectOnDuplicateBatchName = beCreatedNewBatch && Properties.Settings.Default.Galtarix_RejectOnDuplicateBatchName;
            if (!res && !rejectOnDuplicateBatchName)
			{
                Galtarix.PRINOLOR.ImportConnector.Config.Logging.LogRegistry.GetLoggerInstance().LogError(GetType(), "Could not create batch. Retrying with default naming pattern ....");
                //Second try : create the batch with default BC batch naming
                res = _importer.CreateBatch(_batchClassName, string.Empty, _batchPriority,ref beCreatedNewBatch);
                // Recomputed after the second attempt so the failure branch below uses the flag
                // from the latest call.
                rejectOnDuplicateBatchName = beCreatedNewBatch && Properties.Settings.Default.Galtarix_RejectOnDuplicateBatchName;
            }

			if (!res)
			{
                // The duplicate case rejects every message rather than delaying it, so retrying
                // later with the same name is not attempted.
                if (rejectOnDuplicateBatchName)
                {
                    foreach (Message msg in _messageList)
                    {
                        OnMessageError(msg, MESSAGE_ERROR_COULD_NOT_CREATE_DUPLICATE_BATCH);
                    }
                    _logger.Error("Error creating batch for Batch Class " + _batchClassName);
                    _logger.Error("Duplicate batch name:" + batchName + ".Rejecting Message");
 
                }
                else
                {
                    // A failure with the config's default batch class is treated as a global
                    // error, while a batch class that differs from it only delays the messages in
                    // this batch.
                    if (_config.BatchClass == _batchClassName)
                    {
                        // create batch failed with the default batch class specified in the config
                        this.OnGlobalError(GLOBAL_ERROR_CANNOT_CREATE_BATCH);
                        _logger.Error("Error creating batch for Batch Class " + _batchClassName + ". this is a config error, delay the message(s) and retry polling after 5 minutes");
                    }
                    else
                    {
                        // create batch failed with a batch class taken from the XML
                        foreach (Message msg in _messageList)
                        {
                            this.OnMessageDelayError(msg, MESSAGE_ERROR_CANNOT_CREATE_BATCH);
                        }
                        _logger.Error("Error creating batch for Batch Class " + _batchClassName + " for XmlAutoImport or generic Xml mapping mode. Delay the message(s)");
                    }
                }
			}
			else
			{
				this._logger.Info("Init batch creation complete ...");

				// Set Batch Description
                this._importer.SetBatchDescription(batchDescription);

                // store batch fields for each message for later archiving
				string batchNameResult = _importer.GetBatchName();
				foreach (Message msg in _messageList)
				{
					// Overwritten with the name the wrapper reports, which differs from the
					// requested one when an empty name let the batch class pattern generate it.
					msg.BatchName = batchNameResult;

					// set built-in "batch fields" for later possible archiving
					// if message fields with the same name already exist, those batch fields are overridden with calculated values
					if (!msg.Fields.ContainsKey(BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_BATCH_NAME))
						msg.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_BATCH_NAME, batchNameResult);
					else
						msg.Fields[BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_BATCH_NAME] = batchNameResult;

					// Each field is added if missing and otherwise replaced, so values already
					// carried by the message under these keys are lost.
					if (!msg.Fields.ContainsKey(BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_BATCH_CLASS))
						msg.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_BATCH_CLASS, _importer.GetBatchClass());
					else
						msg.Fields[BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_BATCH_CLASS] = _importer.GetBatchClass();

					if (!msg.Fields.ContainsKey(BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_SHORT_DATE))
						msg.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_SHORT_DATE, _importer.GetBatchCreateDate());
					else
						msg.Fields[BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_SHORT_DATE] = _importer.GetBatchCreateDate();

					if (!msg.Fields.ContainsKey(BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_LONG_DATE))
						msg.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_LONG_DATE, _importer.GetBatchCreateDateAndTime());
					else
						msg.Fields[BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_LONG_DATE] = _importer.GetBatchCreateDateAndTime();

					// CloseBatchCommand later replaces this value with the alert batch ID when it
					// sends an alert batch for a message.
					if (!msg.Fields.ContainsKey(BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_BATCH_ID))
						msg.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_BATCH_ID, _importer.GetBatchId());
					else
						msg.Fields[BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_BATCH_ID] = _importer.GetBatchId	();
				}
			}
			// A false result makes BatchCommand raise an import error and run only the
			// message-finalizing command for the rest of the sequence.
			return res;
		}
		#endregion

	}
}
