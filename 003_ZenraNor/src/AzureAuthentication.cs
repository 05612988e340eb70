/*
 * Runs a sign-in dialog, saves the access token, connection string and email address it returns as
 * encrypted registry values, and splits the connection string into server, port, database, user
 * and password for the caller. The method b drives the flow: it marks the process as Azure, shows
 * the dialog, and on success writes three registry values and fills its ref arguments, while on
 * cancel it raises MustEnd instead. The events CatastrophicFailure and MustEnd have lock-free
 * add/remove accessors and are fired through internal raise helpers that other code in the
 * assembly can call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ZenraNor
{
    public class AzureAuthentication
    {
        public delegate void CatastrophicFailureEventHandler();

        public delegate void MustEndEventHandler();

        /// <summary>
        /// Backing field holding the combined subscriber list for CatastrophicFailure; it is null
        /// while nobody is subscribed.
        /// </summary>
        private static CatastrophicFailureEventHandler CatastrophicFailureEvent;

        private static MustEndEventHandler MustEndEvent;

        public static event CatastrophicFailureEventHandler CatastrophicFailure
        {
            [CompilerGenerated]
            add
            {
                CatastrophicFailureEventHandler catastrophicFailureEventHandler = CatastrophicFailureEvent;
                CatastrophicFailureEventHandler catastrophicFailureEventHandler2;
                // Lock-free subscribe: build the combined list from a snapshot, then swap it in
                // only if the field still holds that snapshot; if another thread changed it in
                // between, CompareExchange returns the newer value and the loop retries with it,
                // so no concurrent subscription is lost.
                do
                {
                    catastrophicFailureEventHandler2 = catastrophicFailureEventHandler;
                    var catastrophicFailureEventHandler3 = (CatastrophicFailureEventHandler)System.Delegate.Combine(catastrophicFailureEventHandler2, value);
                    catastrophicFailureEventHandler = System.Threading.Interlocked.CompareExchange(ref CatastrophicFailureEvent, catastrophicFailureEventHandler3, catastrophicFailureEventHandler2);
                }
                while ((object)catastrophicFailureEventHandler != catastrophicFailureEventHandler2);
            }
            [CompilerGenerated]
            remove
            {
                CatastrophicFailureEventHandler catastrophicFailureEventHandler = CatastrophicFailureEvent;
                CatastrophicFailureEventHandler catastrophicFailureEventHandler2;
                // Same compare-and-retry loop as add, using Delegate.Remove; removing a handler
                // that was never added leaves the list unchanged.
                do
                {
                    catastrophicFailureEventHandler2 = catastrophicFailureEventHandler;
                    var catastrophicFailureEventHandler3 = (CatastrophicFailureEventHandler)System.Delegate.Remove(catastrophicFailureEventHandler2, value);
                    catastrophicFailureEventHandler = System.Threading.Interlocked.CompareExchange(ref CatastrophicFailureEvent, catastrophicFailureEventHandler3, catastrophicFailureEventHandler2);
                }
                while ((object)catastrophicFailureEventHandler != catastrophicFailureEventHandler2);
            }
        }

        public static event MustEndEventHandler MustEnd
        {
            [CompilerGenerated]
            add
            {
                MustEndEventHandler mustEndEventHandler = MustEndEvent;
                MustEndEventHandler mustEndEventHandler2;
                // Same lock-free compare-and-retry pattern as CatastrophicFailure, applied to the
                // MustEnd list.
                do
                {
                    mustEndEventHandler2 = mustEndEventHandler;
                    var mustEndEventHandler3 = (MustEndEventHandler)System.Delegate.Combine(mustEndEventHandler2, value);
                    mustEndEventHandler = System.Threading.Interlocked.CompareExchange(ref MustEndEvent, mustEndEventHandler3, mustEndEventHandler2);
                }
                while ((object)mustEndEventHandler != mustEndEventHandler2);
            }
            [CompilerGenerated]
            remove
            {
                MustEndEventHandler mustEndEventHandler = MustEndEvent;
                MustEndEventHandler mustEndEventHandler2;
                do
                {
                    mustEndEventHandler2 = mustEndEventHandler;
                    var mustEndEventHandler3 = (MustEndEventHandler)System.Delegate.Remove(mustEndEventHandler2, value);
                    mustEndEventHandler = System.Threading.Interlocked.CompareExchange(ref MustEndEvent, mustEndEventHandler3, mustEndEventHandler2);
                }
                while ((object)mustEndEventHandler != mustEndEventHandler2);
            }
        }

        /// <summary>
        /// Becomes true once b runs and is not reset in this class, so IsAzure stays true even
        /// after a cancelled sign-in.
        /// </summary>
        private static bool mbIsAzure = false;

        public static bool IsAzure
        {
            get
            {
                return mbIsAzure;
            }
        }

        internal static void RaiseCatastrophicFailure()
        {
            // Copying the field to a local first means a concurrent unsubscribe that sets the
            // field to null cannot cause a null invocation between the check and the call.
            CatastrophicFailureEventHandler catastrophicFailureEvent = CatastrophicFailureEvent;
            if (catastrophicFailureEvent != null)
            {
                catastrophicFailureEvent();
            }
        }

        internal static void RaiseMustEnd()
        {
            MustEndEventHandler mustEndEvent = MustEndEvent;
            if (mustEndEvent != null)
            {
                mustEndEvent();
            }
        }

        /// <summary>
        /// Get user logged Azure database Authentication
        /// </summary>
        /// <param name="sAzureProvider">input variable</param>
        /// <param name="sAzureServer">output variable</param>
        /// <param name="sAzurePort">output variable</param>
        /// <param name="sAzureDatabase">output variable</param>
        /// <param name="sAzureUsername">output variable</param>
        /// <param name="sAzurePassword">output variable</param>
        public static void b(string sAzureMaster, string sAzureProvider, ref string sAzureServer, ref string sAzurePort, ref string sAzureDatabase, ref string sAzureUsername, ref string sAzurePassword, ref string sAzureEmailAddress)
            {
            // Set before the dialog opens, so it holds whether or not the user completes sign-in.
            mbIsAzure = true;

            Evlavel365Authentication AzureAuthentication = new Evlavel365Authentication(sAzureMaster);
            AzureAuthentication.ShowDialog();

            // Only a completed dialog writes registry values or changes the ref arguments; on
            // cancel they keep whatever the caller passed in.
            if (AzureAuthentication.Cancelled == false)
            {
                Microsoft.Win32.RegistryKey RegKey = RegCode.GetAppRegistryKey();
                // The access token is encrypted with a fixed key and today's date formatted as
                // yyyyMMdd, and stored as RP.
                string sValue = Encryption.Encrypt(AzureAuthentication.AccessToken, "TOKEN_ENCRYPTION_KEY_PLACEHOLDER", Strings.Format(System.DateTime.Now, "yyyyMMdd"));
                RegKey.SetValue("RP", sValue);

                string sConnectionString = "";
                sConnectionString = AzureAuthentication.ConnectionString;

                // The connection string (RQ) and later the email address (RR) are encrypted with
                // the access token as key, so reading them back needs the token from RP first.
                sValue = Encryption.Encrypt(sConnectionString, AzureAuthentication.AccessToken, Strings.Format(System.DateTime.Now, "yyyyMMdd"));
                RegKey.SetValue("RQ", sValue);

                // Each parameter key is matched in lowercase while its value keeps its case.
                // Server, database and user keys must start the parameter, but the password branch
                // accepts "password" or "pwd" anywhere in it. Because branches are tried in order,
                // a parameter starting with "user" is taken as the username before the password
                // test runs.
                string[] arrConnectionString = sConnectionString.Split(Convert.ToChar(";"));
                foreach (string sConnectionStringParam in arrConnectionString)
                {
                    string sParamValue = "";

                    //server
                    if (sConnectionStringParam.ToLower().IndexOf("server") == 0)
                    {
                        try
                        {
                            // With no "=" in the parameter, IndexOf returns -1, so the substring
                            // starts at 0 and the whole parameter becomes the value.
                            sParamValue = sConnectionStringParam.Substring(sConnectionStringParam.IndexOf("=") + 1).Trim();
                        }
                        catch (System.Exception ex)
                        {
                        }
                        // Example: "Server=tcp:myhost,1433" gives "tcp:myhost,1433", the "tcp:"
                        // prefix is dropped to "myhost,1433", and the last comma splits it into
                        // server "myhost" and port "1433".
                        if (string.IsNullOrEmpty(sParamValue) == false)
                        {
                            //eliminate tcp:
                            if ((sParamValue.ToLower().IndexOf("tcp:") == 0))
                                sParamValue = sParamValue.Substring(4);

                            //server port
                            if (sParamValue.LastIndexOf(",") > -1)
                            {
                                sAzurePort = sParamValue.Substring(sParamValue.LastIndexOf(",") + 1);
                                sAzureServer = sParamValue.Substring(0, sParamValue.LastIndexOf(","));
                            }
                            else
                            {
                                // Without a comma the port is cleared to an empty string rather
                                // than left at the caller's value.
                                sAzurePort = "";
                                sAzureServer = sParamValue;
                            }

                        }
                    }

                    //database
                    else if (sConnectionStringParam.ToLower().IndexOf("initial catalog") == 0 |
                            sConnectionStringParam.ToLower().IndexOf("database") == 0)
                    {
                        try
                        {
                            // Both "Initial Catalog=Sales" and "Database=Sales" yield "Sales"; an
                            // empty value leaves sAzureDatabase unchanged.
                            sParamValue = sConnectionStringParam.Substring(sConnectionStringParam.IndexOf("=") + 1).Trim();
                        }
                        catch (System.Exception ex)
                        {
                        }
                        if (string.IsNullOrEmpty(sParamValue) == false)
                            sAzureDatabase = sParamValue;

                    }

                    //username
                    else if (sConnectionStringParam.ToLower().IndexOf("user") == 0)
                    {
                        try
                        {
                            // Matches keys such as "User ID"; only a non-empty value overwrites
                            // sAzureUsername.
                            sParamValue = sConnectionStringParam.Substring(sConnectionStringParam.IndexOf("=") + 1).Trim();
                        }
                        catch (System.Exception ex)
                        {
                        }
                        if (string.IsNullOrEmpty(sParamValue) == false)
                            sAzureUsername = sParamValue;
                    }

                    //password
                    else if (sConnectionStringParam.ToLower().IndexOf("password") > -1 |
                            sConnectionStringParam.ToLower().IndexOf("pwd") > -1)
                    {
                        try
                        {
                            // Only a non-empty value overwrites sAzurePassword; if several
                            // parameters match, the last one wins.
                            sParamValue = sConnectionStringParam.Substring(sConnectionStringParam.IndexOf("=") + 1).Trim();
                        }
                        catch (System.Exception ex)
                        {
                        }
                        if (string.IsNullOrEmpty(sParamValue) == false)
                            sAzurePassword = sParamValue;
                    }
                }

                // Unlike the parsed fields, the email address is assigned from the dialog even if
                // it is empty.
                sAzureEmailAddress = AzureAuthentication.EmailAddress;
                sValue = Encryption.Encrypt(sAzureEmailAddress, AzureAuthentication.AccessToken, Strings.Format(System.DateTime.Now, "yyyyMMdd"));
                RegKey.SetValue("RR", sValue);

            }
            else
            {
                // A cancelled sign-in fires MustEnd to its subscribers, and b returns without
                // writing anything to the registry.
                RaiseMustEnd();
            }

            AzureAuthentication = null;
        }
    }
}
