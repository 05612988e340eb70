using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;

namespace GalvoNix
{
    /// <summary>
    /// The KH database object: one open OLE DB connection to the KH database, and calls of its
    /// stored procedures (or SQL text) with the caller's parameters. The connection string is the
    /// host program's configuration entry &lt;connectionStrings&gt; name="KHData"; without it the
    /// constructor throws.
    /// </summary>
    public class KHData : IDisposable
    {
        public const string ConnectionStringName = "KHData";
        private OleDbConnection moConnection;

        public KHData()
        {
            ConnectionStringSettings oSettings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
            if (oSettings == null || string.IsNullOrEmpty(oSettings.ConnectionString))
                throw new InvalidOperationException("No \"" + ConnectionStringName + "\" connection string is configured for the KH database.");
            moConnection = new OleDbConnection(oSettings.ConnectionString);
            moConnection.Open();
        }

        public OleDbConnection KeyhouseConnection()
        {
            return moConnection;
        }

        public bool ConnectionIsOpen()
        {
            return moConnection != null && moConnection.State == ConnectionState.Open;
        }

        public void CloseConnection()
        {
            if (moConnection != null)
                moConnection.Close();
        }

        public void Dispose()
        {
            if (moConnection != null)
            {
                moConnection.Dispose();
                moConnection = null;
            }
        }

        /// <summary>Runs the command in a transaction (committed when it succeeds) and returns every result set.</summary>
        public DataSet FillDataSet(string sCommand, OleDbParameter[] aParams, bool bStoredProcedure)
        {
            using (OleDbTransaction oTransaction = moConnection.BeginTransaction())
            {
                DataSet oResult = Fill(sCommand, aParams, bStoredProcedure, oTransaction);
                oTransaction.Commit();
                return oResult;
            }
        }

        /// <summary>Runs the command outside a transaction and returns every result set.</summary>
        public DataSet FillDataSetWithoutTransaction(string sCommand, OleDbParameter[] aParams, bool bStoredProcedure)
        {
            return Fill(sCommand, aParams, bStoredProcedure, null);
        }

        /// <summary>Runs the command in a transaction (committed when it succeeds); output parameters are filled.</summary>
        public int ExecuteNonQuery(string sCommand, OleDbParameter[] aParams, bool bStoredProcedure)
        {
            using (OleDbTransaction oTransaction = moConnection.BeginTransaction())
            using (OleDbCommand oCommand = CreateCommand(sCommand, aParams, bStoredProcedure, oTransaction))
            {
                try
                {
                    int nRows = oCommand.ExecuteNonQuery();
                    oTransaction.Commit();
                    return nRows;
                }
                finally
                {
                    oCommand.Parameters.Clear();
                }
            }
        }

        private DataSet Fill(string sCommand, OleDbParameter[] aParams, bool bStoredProcedure, OleDbTransaction oTransaction)
        {
            using (OleDbCommand oCommand = CreateCommand(sCommand, aParams, bStoredProcedure, oTransaction))
            using (var oAdapter = new OleDbDataAdapter(oCommand))
            {
                try
                {
                    var oResult = new DataSet();
                    oAdapter.Fill(oResult);
                    return oResult;
                }
                finally
                {
                    // Parameters can belong to one command at a time; the callers reuse theirs.
                    oCommand.Parameters.Clear();
                }
            }
        }

        private OleDbCommand CreateCommand(string sCommand, OleDbParameter[] aParams, bool bStoredProcedure, OleDbTransaction oTransaction)
        {
            var oCommand = new OleDbCommand(sCommand, moConnection, oTransaction);
            oCommand.CommandType = bStoredProcedure ? CommandType.StoredProcedure : CommandType.Text;
            if (aParams != null)
                oCommand.Parameters.AddRange(aParams);
            return oCommand;
        }
    }
}
