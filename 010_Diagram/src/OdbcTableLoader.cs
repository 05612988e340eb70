/*
 * Fills a DataTable by running the connection's command text over ODBC through a data adapter. A
 * failure during Fill is reported via DiagramErrors.ThrowDiagramError, using a localized format
 * that includes the exception message.
 */
using System;
using System.Data;
using System.Data.Odbc;
using Aspose.Diagram;

internal sealed class OdbcTableLoader : DataRecordBinder
{
	public OdbcTableLoader()
	{
	}

	protected override DataTable OpenDataTable(DataConnection dataConnection)
	{
		DataTable dataTable = new DataTable();
		OdbcConnection connection = new OdbcConnection(dataConnection.ConnectionString);
		try
		{
			OdbcCommand command = new OdbcCommand(dataConnection.Command, connection);
			try
			{
				OdbcDataAdapter adapter = new OdbcDataAdapter(command);
				try
				{
					try
					{
						try
						{
							// DbDataAdapter.Fill opens a closed connection itself, so no explicit
							// Open is needed.
							adapter.Fill(dataTable);
						}
						catch (Exception ex)
						{
							DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231363083), new string[1] { ex.Message }));
						}
					}
					finally
					{
						// Closes the connection whether or not Fill failed. The adapter, command
						// and connection are then disposed in reverse creation order.
						connection.Close();
					}
					return dataTable;
				}
				finally
				{
					((IDisposable)adapter)?.Dispose();
				}
			}
			finally
			{
				((IDisposable)command)?.Dispose();
			}
		}
		finally
		{
			((IDisposable)connection)?.Dispose();
		}
	}
}
