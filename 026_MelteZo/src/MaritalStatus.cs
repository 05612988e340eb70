/*
 * Loads marital-status codes through the shared Globals.KHD data object and returns them as a
 * dictionary keyed by code, where each MaritalStatus is a plain pair of code and description.
 * GetMaritalStatuses runs one stored procedure, maps each row of its first table to an instance,
 * disposes the DataSet and always returns a dictionary, empty when nothing came back.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;

namespace MelteZo
{
    class MaritalStatus
    {
        string _Code;
        string _MaritalStatus;

        public MaritalStatus()
        {
            Code = string.Empty;
            MaritalStat = string.Empty;
        }

        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        public string MaritalStat
        {
            get { return _MaritalStatus; }
            set { _MaritalStatus = value; }
        }

        /// <summary>
        /// sSelectedStatus is sent to the procedure as a VarChar parameter of length 10. If
        /// Globals.KHD is null or the fill throws, the exception is swallowed and the DataSet stays
        /// null, so the caller gets an empty dictionary.
        /// </summary>
        public static Dictionary<string, MaritalStatus> GetMaritalStatuses(string sSelectedStatus)
        {
            Dictionary<string, MaritalStatus> moMaritialStatus = new Dictionary<string, MaritalStatus>();

            OleDbParameter oAssCode = new OleDbParameter("AssciateCode", OleDbType.VarChar, 10);
            oAssCode.Value = sSelectedStatus;

            OleDbParameter[] oParams = new OleDbParameter[] { oAssCode };

            DataSet mdsMaritalStatus = null;
            try
            {
                mdsMaritalStatus = Globals.KHD.FillDataSetWithoutTransaction("[dbo].[ky_NETCONFetchMaritalStatus]", oParams, true);
            }
            catch (Exception ex) { }

            if (mdsMaritalStatus != null)
            {
                if (mdsMaritalStatus.Tables != null && mdsMaritalStatus.Tables.Count > 0 && mdsMaritalStatus.Tables[0].Rows != null && mdsMaritalStatus.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow oRow in mdsMaritalStatus.Tables[0].Rows)
                    {
                        MaritalStatus oMaritialStatus = new MaritalStatus();
                        oMaritialStatus.Code = oRow["Code"].ToString().Trim();
                        oMaritialStatus.MaritalStat = oRow["MaritialStatus"].ToString().Trim();
                        // Keys are trimmed codes, and Add throws when two rows trim to the same
                        // code; that exception is not caught here.
                        moMaritialStatus.Add(oMaritialStatus.Code, oMaritialStatus);
                    }
                }

                try
                {
                    mdsMaritalStatus.Dispose();
                }
                catch (Exception ex) { }
                mdsMaritalStatus = null;
            }

            return moMaritialStatus;
        }
    }
}
