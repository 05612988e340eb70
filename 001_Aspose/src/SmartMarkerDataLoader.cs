/*
 * Loads database rows for a WorkbookDesigner's smart markers. CollectTableColumns turns the marker
 * list into table names, each with its distinct column names. LoadDataSet sends a SqlConnection to
 * FillFromSqlServer and any other connection to FillFromOleDb. Both build one command per table
 * from two StringTable fragments, the quoted columns and the quoted table, and fill all results
 * into one DataSet. Null is returned when the connection is null or no marker yields a table and
 * column.
 */
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;
using Aspose.Cells;

internal sealed class SmartMarkerDataLoader
   {
   	internal static DataSet LoadDataSet(WorkbookDesigner smartMarkerResultDesigner, object oConnection)
   	{
   		if (oConnection != null)
   		{
   			Hashtable tableColumns = CollectTableColumns(smartMarkerResultDesigner);
   			if (tableColumns.Count > 0)
   			{
   				DataSet datasetRound;
   				// Any connection that is not a SqlConnection must be an OleDbConnection, because
   				// FillFromOleDb casts it.
   				if (oConnection is SqlConnection)
   				{
   					datasetRound = FillFromSqlServer(tableColumns, oConnection);
   				}
   				else
   				{
   					datasetRound = FillFromOleDb(tableColumns, oConnection);
   				}
   				return datasetRound;
   			}
   		}
   		return null;
   	}

   	private static DataSet FillFromOleDb(Hashtable htTableColumns, object oConnection)
   	{
   		OleDbDataAdapter myCommand = new OleDbDataAdapter();
   		myCommand.SelectCommand = new OleDbCommand();
   		OleDbConnection connection = (OleDbConnection)oConnection;
   		myCommand.SelectCommand.Connection = connection;
   		OleDbCommandBuilder quoter = new OleDbCommandBuilder();
   		DataSet datasetFit = new DataSet();
   		StringBuilder commandTextSB;
   		bool openedHere = false;
   		// A closed connection is opened here and closed again in the finally block, while an open
   		// one is left open, so the caller's connection state is kept.
   		if (connection.State == ConnectionState.Closed)
   		{
   			connection.Open();
   			openedHere = true;
   		}
   		try
   		{
   			foreach (string tableName in htTableColumns.Keys)
   			{
   				commandTextSB = new StringBuilder(StringTable.Get(-301381206));
   				foreach (string columnName in ((Hashtable)htTableColumns[(object)tableName]).Keys)
   				{
   					commandTextSB.Append(quoter.QuoteIdentifier(columnName, connection));
   					commandTextSB.Append(',');
   				}
   				// Removes the trailing comma. Each table has at least one column, because
   				// CollectTableColumns creates a table entry in the same step that adds a column to
   				// it.
   				commandTextSB.Remove(commandTextSB.Length - 1, 1);
   				commandTextSB.Append(StringTable.Get(-301381212));
   				commandTextSB.Append(quoter.QuoteIdentifier(tableName, connection));
   				myCommand.SelectCommand.CommandText = commandTextSB.ToString();
   				myCommand.Fill(datasetFit);
   				// Fill without a table name writes into a table called Table. Renaming it at once
   				// gives it the marker's table name, and it makes the next Fill start a new table
   				// instead of merging rows into this one.
   				datasetFit.Tables[datasetFit.Tables.Count - 1].TableName = tableName;
   			}
   		}
   		finally
   		{
   			if (openedHere)
   			{
   				connection.Close();
   			}
   		}
   		return datasetFit;
   	}

   	private static DataSet FillFromSqlServer(Hashtable htTableColumns, object oConnection)
   	{
   		SqlDataAdapter myCommand = new SqlDataAdapter();
   		myCommand.SelectCommand = new SqlCommand();
   		// There is no explicit open on this path: a data adapter's Fill opens a closed connection
   		// for the call and closes it again afterwards.
   		myCommand.SelectCommand.Connection = (SqlConnection)oConnection;
   		SqlCommandBuilder quoter = new SqlCommandBuilder();
   		DataSet datasetFit = new DataSet();
   		StringBuilder commandTextSB;
   		foreach (string tableName in htTableColumns.Keys)
   		{
   			commandTextSB = new StringBuilder(StringTable.Get(-301381206));
   			foreach (string columnName in ((Hashtable)htTableColumns[(object)tableName]).Keys)
   			{
   				commandTextSB.Append(quoter.QuoteIdentifier(columnName));
   				commandTextSB.Append(',');
   			}
   			commandTextSB.Remove(commandTextSB.Length - 1, 1);
   			commandTextSB.Append(StringTable.Get(-301381212));
   			commandTextSB.Append(quoter.QuoteIdentifier(tableName));
   			myCommand.SelectCommand.CommandText = commandTextSB.ToString();
   			myCommand.Fill(datasetFit);
   			datasetFit.Tables[datasetFit.Tables.Count - 1].TableName = tableName;
   		}
   		return datasetFit;
   	}

   	/// <summary>
   	/// Maps each table name to a Hashtable whose keys and values are its column names, so repeated
   	/// columns collapse into one entry.
   	/// </summary>
   	private static Hashtable CollectTableColumns(WorkbookDesigner smartMarkerResultDesigner)
   	{
   		string[] smartMarkers = smartMarkerResultDesigner.GetSmartMarkers();
   		string tableName;
   		string columnName;
   		Hashtable htColumns;
   		Hashtable htTablesColumns = new Hashtable();
   		string[] cookedMarkerList;
   		foreach (string rowSmartMarker in smartMarkers)
   		{
   			// After the first two characters are dropped, exactly one dot is required: Orders.Id
   			// passes, while Orders or Orders.Id.Qty is skipped.
   			cookedMarkerList = rowSmartMarker.Substring(2).Split('.');
   			if (cookedMarkerList.Length != 2)
   			{
   				continue;
   			}
   			tableName = cookedMarkerList[0];
   			// Brackets are removed only when both ends have them: [Orders] becomes Orders, while
   			// [] leaves an empty name and the marker is skipped.
   			if (tableName[0] == '[' && tableName[tableName.Length - 1] == ']')
   			{
   				tableName = tableName.Substring(1, tableName.Length - 2);
   				if (tableName == null || tableName == string.Empty)
   				{
   					continue;
   				}
   			}
   			columnName = cookedMarkerList[1];
   			if (columnName[0] == '[' && columnName[columnName.Length - 1] == ']')
   			{
   				columnName = columnName.Substring(1, columnName.Length - 2);
   				if (columnName == null || columnName == string.Empty)
   				{
   					continue;
   				}
   			}
   			htColumns = null;
   			// Hashtable's indexer returns null for a missing key, which marks the first column
   			// seen for this table.
   			if (htTablesColumns[(object)tableName] == null)
   			{
   				htColumns = new Hashtable();
   				htTablesColumns[(object)tableName] = (object)htColumns;
   			}
   			else
   			{
   				htColumns = (Hashtable)htTablesColumns[(object)tableName];
   			}
   			if (htColumns[(object)columnName] == null)
   			{
   				htColumns[(object)columnName] = (object)columnName;
   			}
   		}
   		return htTablesColumns;
   	}
   }
