/*
 * Executes a request against the data source that arrives as the context, in a blocking and an
 * awaitable form with the same logic. Each method takes the command text from the source, not from
 * the request, and sends it through the source's formatter only when the request text passes
 * Guard.IsValid and the formatter is enabled; otherwise the text goes out unchanged. A context
 * that is not a DataSourceBase ends as a DataException.
 */
using System;
using System.Data;
using System.Threading.Tasks;

/// <summary>
/// Runs queries against a data source.
/// </summary>
internal sealed class QueryExecutor : DataSourceBase
{
	/// <summary>
	/// Reads the result of a request from the data source given as context.
	/// </summary>
	protected sealed class Reader : DataSourceBase.ReaderBase
	{
		/// <summary>
		/// Formats the command text when possible and executes it.
		/// </summary>
		public override long Read(IRequest request, IContext context)
		{
			// The catch spans the whole body, so an InvalidCastException from the cast or from
			// DataClient.Execute becomes a DataException carrying only the message.
			try
			{
				var source = (DataSourceBase)context;
				var isValid = Guard.IsValid(request.GetText());
				var commandText = source.GetCommandText();
				if (isValid)
				{
					if (source.GetFormatter().IsEnabled())
					{
						var config = source.GetConfig();
						var formatter = source.GetFormatter();
						var text = commandText;
						// With no config, the option flag is false and offset and limit are null,
						// giving Format(commandText, false, null, null).
						var hasOption = config?.GetOptions().Contains(StringResources.GetString(-1076436609)) ?? false;
						int? offset;
						if (config == null)
							offset = null;
						else
							offset = config.GetOffset();
						int? limit;
						if (config == null)
							limit = null;
						else
							limit = config.GetLimit();
						var formatted = formatter.Format(text, hasOption, offset, limit);
						return DataClient.Execute(request, formatted);
					}
				}
				return DataClient.Execute(request, commandText);
			}
			catch (InvalidCastException ex)
			{
				throw new DataException(ex.Message);
			}
		}

		/// <summary>
		/// Formats the command text when possible and executes it asynchronously.
		/// </summary>
		public override async Task<long> ReadAsync(IRequest request, IContext context)
		{
			// Same steps and conditions as Read; the execution result is awaited.
			try
			{
				var source = (DataSourceBase)context;
				var isValid = Guard.IsValid(request.GetText());
				var commandText = source.GetCommandText();
				if (isValid)
				{
					if (source.GetFormatter().IsEnabled())
					{
						var config = source.GetConfig();
						var formatter = source.GetFormatter();
						var text = commandText;
						var hasOption = config?.GetOptions().Contains(StringResources.GetString(-1076436609)) ?? false;
						int? offset;
						if (config == null)
							offset = null;
						else
							offset = config.GetOffset();
						int? limit;
						if (config == null)
							limit = null;
						else
							limit = config.GetLimit();
						var formatted = formatter.Format(text, hasOption, offset, limit);
						return await DataClient.ExecuteAsync(request, formatted).ConfigureAwait(false);
					}
				}
				return await DataClient.ExecuteAsync(request, commandText);
			}
			catch (InvalidCastException ex)
			{
				throw new DataException(ex.Message);
			}
		}
	}
}
