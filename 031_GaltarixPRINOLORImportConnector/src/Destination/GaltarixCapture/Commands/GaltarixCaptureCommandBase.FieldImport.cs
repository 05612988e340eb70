using System;
using System.Collections.Generic;
using Galtarix.AscentCaptureModule;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	public partial class GaltarixCaptureCommandBase
	{
		/// <summary>
		/// Writes the mapped values into the batch fields of the same name. Mapped names the
		/// batch class does not have are skipped; without batch fields the message gets
		/// MESSAGE_ERROR_CANNOT_POPULATE_BATCH_FIELDS.
		/// </summary>
		protected bool ImportBatchFields(Message msg, IDictionary<string, string> mappedFields, IDictionary<string, BatchField> batchFields)
		{
			if (batchFields == null)
			{
				SetMessageError(msg, MESSAGE_ERROR_CANNOT_POPULATE_BATCH_FIELDS);
				return false;
			}
			foreach (KeyValuePair<string, string> mapped in mappedFields)
			{
				BatchField field;
				if (batchFields.TryGetValue(mapped.Key, out field))
				{
					field.Value = mapped.Value ?? string.Empty;
				}
				else
				{
					LogRegistry.GetLoggerInstance().LogDebug(GetType(), "Batch field not in batch class: {0}", new string[] { mapped.Key });
				}
			}
			return true;
		}

		/// <summary>
		/// Writes the mapped values into the document or folder index fields of the same name.
		/// </summary>
		protected bool ImportIndexFields(Message msg, IDictionary<string, string> mappedFields, IDictionary<string, IndexField> indexFields)
		{
			if (indexFields == null)
			{
				SetMessageError(msg, MESSAGE_ERROR_CANNOT_POPULATE_DOCUMENT_FIELDS);
				return false;
			}
			foreach (KeyValuePair<string, string> mapped in mappedFields)
			{
				IndexField field;
				if (indexFields.TryGetValue(mapped.Key, out field))
				{
					field.Value = mapped.Value ?? string.Empty;
				}
				else
				{
					LogRegistry.GetLoggerInstance().LogDebug(GetType(), "Index field not in class: {0}", new string[] { mapped.Key });
				}
			}
			return true;
		}
	}
}
