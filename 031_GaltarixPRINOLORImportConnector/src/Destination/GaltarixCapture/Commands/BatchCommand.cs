using System.Collections.Generic;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config;
using System.Diagnostics;
using Galtarix.PRINOLOR.ImportConnector.Messages.Locking;
namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	/// <summary>
	/// This class manages the sequence of commands for importing a set of messages into a KC batch.
	/// If one of the command fails - this class will raise an event, so that the errors can be tracked
	/// by the higher level execution scenario (depending on the destination config settings or the message issue type,
	/// there might be different execution scenarios for retry, delay, reject, etc.)
	/// </summary>
	internal class BatchCommand
	{
		#region Event delegates and handlers
		/// <summary>
		/// Event for reporting command execution errors
		/// </summary>
		/// <param name="errorCode"></param>
		/// <param name="errorDesc"></param>
		public delegate void ImportErrorHandler(int errorCode, string errorDesc, ref bool doContinue);
		/// <summary>
		/// Handlers may set doContinue to false, which stops all later commands except
		/// CloseBatchCommand and FinalizeMessageCommand.
		/// </summary>
		public event ImportErrorHandler ImportError;
		private void OnImportError(int errorCode)
		{
			if (this.ImportError != null)
			{
				ImportError(errorCode, GaltarixCaptureCommandBase.ResolveErrorCode(errorCode), ref _doContinue);
			}
		}

		#endregion

		#region members & constructor
		List<IGaltarixCaptureCommand> _commands = new List<IGaltarixCaptureCommand>();
		private Logger _logger = Logger.GetLoggerInstance(typeof(BatchCommand));
		private bool _doContinue = true;
		#endregion

        #region public interface methods

        public BatchCommand()
		{
			
		}

		/// <summary>
		/// Insert puts a command at the front so it runs before everything already queued; Queue
		/// appends.
		/// </summary>
		public void Insert(IGaltarixCaptureCommand command)
		{
			this._commands.Insert(0, command);
		}

		public void Queue(IGaltarixCaptureCommand command)
		{
			this._commands.Add(command);
		}

		/// <summary>
		/// Static and shared by all instances, so overlapping Execute calls on different threads
		/// would mix the create-to-close timings.
		/// </summary>
		private static Stopwatch sw = new Stopwatch();
		public bool Execute()
		{	
			bool ret = true;
			bool onlyFinalizeMsg = false;
			foreach (IGaltarixCaptureCommand cmd in _commands)
			{
				// Close and finalize commands run even after a handler asked to stop, so a created
				// batch is still closed and messages still get a final status.
				if (this._doContinue ||
                    cmd.GetType() == typeof(CloseBatchCommand) ||
                    cmd.GetType() == typeof(FinalizeMessageCommand)) // no need to check _doContinue for CloseBatchCommand and FinalizeMessageCommand
				{
					// After a failure every command is skipped until the next
					// FinalizeMessageCommand, which runs and resumes normal execution for the
					// commands after it.
					if (onlyFinalizeMsg)
					{
						if (cmd.GetType() == typeof(Commands.FinalizeMessageCommand))
						{
							this._logger.Info("Executing .... " + cmd.GetType().Name);
							cmd.Execute();
							onlyFinalizeMsg = false;
						}
					}
					else
					{	
						bool cmdRes = false;
						this._logger.Info("Executing .... " + cmd.GetType().Name);
						if (cmd.GetType() == typeof(CreateBatchCommand))
						{
							sw.Restart();
						}
						cmdRes = cmd.Execute();
						if (cmd.GetType() == typeof(CloseBatchCommand))
						{
							sw.Stop();
							this._logger.Info("Time elapsed between creating and closing batch :"
								+ (int)sw.ElapsedMilliseconds + " ms");
							sw.Reset();
						}
						ret &= cmdRes;
						if (!cmdRes)
						{
							this.OnImportError(cmd.GetLastError());
							// do not stop, if ImportAttachmentsCommand fails - there might be errors for single documents, but message imporwil continue
							if (cmd.GetType() != typeof(Commands.ImportAttachmentsCommand))
							{
								onlyFinalizeMsg = true;
							}
						}
					}
				}
			}

			return ret;
		}

		#endregion

	}
}
