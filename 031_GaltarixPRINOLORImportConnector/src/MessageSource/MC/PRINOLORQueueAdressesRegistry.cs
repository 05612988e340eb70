using System.Collections;

using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector.MessageSource.MC
{
	// PRINOLOR82H-125 Reply to Sender had missing Address.
	/// <summary>
	/// Holds the result of the TCIPC recipient address lookup
	/// </summary>
	internal class PRINOLORQueueAdressesRegistry
	{
		#region Fields
		/// <summary>
		/// Shared by every connection and never cleared. Hashtable allows many readers with one
		/// writer, so lookups and a registration may overlap but two registrations may not.
		/// </summary>
		public static Hashtable Items = new Hashtable();	// ConncectionName => (array => (Queue => (array => Address)))
		private static readonly Logger _logger = Logger.GetLoggerInstance(typeof(PRINOLORQueueAdressesRegistry));
		#endregion
		#region Public Methods
		/// <summary>
		/// Look up the TCIPC Recipient addresses for the specified queue name from the TWS web service.
		/// </summary>
		/// <param name="config"></param>
		public static void LookupAddressesForQueues(ConnectionConfig config)
		{
			LogRegistry.GetLoggerInstance().DebugEntry(typeof(PRINOLORQueueAdressesRegistry), "LookupAddressesForQueues");

			Hashtable queueList = new Hashtable();

			foreach (string queueName in config.QueueList)
			{
				Hashtable recipients = tcsiHelper.GetRecipientAddresses(queueName, config.TwsUrl, config.GetServerUser(), config.GetServerPassword());
				// A queue name listed twice in the configuration makes Add throw here, before the
				// connection is registered.
				queueList.Add(queueName, recipients);

			}
			// Hashtable.Add throws ArgumentException if this connection name is already
			// registered, so each connection can be looked up only once per process. Nothing is
			// stored if any queue lookup fails.
			Items.Add(config.ConnectionName, queueList);

			LogRegistry.GetLoggerInstance().DebugExit(typeof(PRINOLORQueueAdressesRegistry), "LookupAddressesForQueues");
		}

		/// <summary>
		/// Gets the Connection.
		/// </summary>
		/// <param name="connectionName"></param>
		/// <returns></returns>
		public static Hashtable GetConnection(string connectionName)
		{
			LogRegistry.GetLoggerInstance().DebugEntry(typeof(PRINOLORQueueAdressesRegistry), "GetConnection");

			LogRegistry.GetLoggerInstance().DebugExit(typeof(PRINOLORQueueAdressesRegistry), "GetConnection");

			// Returns null for a connection that has not been looked up.
			return (Hashtable)Items[connectionName];
		}
		
		/// <summary>
		/// Gets the Recipient Addesses for a queue.
		/// </summary>
		/// <param name="connectionName"></param>
		/// <param name="queueName"></param>
		/// <returns></returns>
		public static Hashtable GetAddressesForQueue(string connectionName, string queueName)
		{
			LogRegistry.GetLoggerInstance().DebugEntry(typeof(PRINOLORQueueAdressesRegistry), "GetAddressesForQueue", connectionName, queueName);
		
			// An unknown connection yields an empty table rather than null.
			Hashtable queueList = (Hashtable)Items[connectionName];
			Hashtable addresses = new Hashtable();
			if (queueList != null)
			{
				// Can still return null when the connection is known but the queue was not in its
				// list, so callers must handle null, not just an empty table.
				addresses = (Hashtable)queueList[queueName];
			}
			
			LogRegistry.GetLoggerInstance().DebugExit(typeof(PRINOLORQueueAdressesRegistry), "GetAddressesForQueue");
			return addresses;
		}

		/// <summary>
		/// Get an address for the specified connection, queue and address type (TiFF or PDF).
		/// </summary>
		/// <param name="connectionName"></param>
		/// <param name="queueName"></param>
		/// <param name="addressType"></param>
		/// <returns></returns>
		public static string GetAddress(string connectionName, string queueName, string addressType)
		{
			LogRegistry.GetLoggerInstance().DebugEntry(typeof(PRINOLORQueueAdressesRegistry), "GetAddress", connectionName, queueName, addressType);
		
			Hashtable queueList = (Hashtable)Items[connectionName];
			// An unknown connection or queue gives an empty string, while a known queue without
			// this address type gives null.
			string address = string.Empty;
			if (queueList != null)
			{	
				Hashtable addresses = (Hashtable)queueList[queueName];
				if (addresses != null)
				{
					address = (string)addresses[addressType];
				}
			}
			
			LogRegistry.GetLoggerInstance().DebugExit(typeof(PRINOLORQueueAdressesRegistry), "GetAddress");
			return address;
		}
		#endregion
	}
}
