/*
 * Fetches one page of workspace search results from a REST endpoint and holds them with a total
 * count and an error state. It also provides three comparers for ordering workspaces by edit date
 * or document number. GetWorkspaces builds the query URL from the current authentication's base
 * URL and sends a GET with the token header. It reads the JSON body, renames two keys and
 * deserializes the result into a cIM2WorkSpaces. When the request itself fails, it returns an
 * empty result carrying error text, which callers read through GetErrorText; CanSort says whether
 * the loaded page holds every match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web;
using Microsoft.VisualBasic.CompilerServices;

namespace PeldeLin
{
    /// <summary>
    /// Puts the newest edits first: when x has the later edit_date the result is -1, so x sorts
    /// ahead of y.
    /// </summary>
    public class cIM2WorkspaceCompareeditdesc : IComparer<cIM2WorkSpace>
    {

        public cIM2WorkspaceCompareeditdesc()
        {
        }

        public int Compare(cIM2WorkSpace x, cIM2WorkSpace y)
        {
            var result = default(int);
            if (DateTime.Compare(x.edit_date, y.edit_date) < 0)
            {
                result = 1;
            }
            else if (DateTime.Compare(x.edit_date, y.edit_date) > 0)
            {
                result = -1;
            }
            else
            {
                // same dates
                result = 0;
            }

            return result;
        }
    }

    /// <summary>
    /// Orders by document_number ascending, so 5 comes before 12; equal numbers give 0, and
    /// List.Sort is unstable, so ties may come out in any order.
    /// </summary>
    public class cIM2WorkspaceComparedocasc : IComparer<cIM2WorkSpace>
    {

        public cIM2WorkspaceComparedocasc()
        {
        }

        public int Compare(cIM2WorkSpace x, cIM2WorkSpace y)
        {
            var result = default(int);
            if (x.document_number < y.document_number)
            {
                result = -1;
            }
            else if (x.document_number > y.document_number)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }

            return result;
        }
    }

    /// <summary>
    /// Mirror of the ascending comparer, so higher document numbers come first: x = 12 and y = 5
    /// gives -1.
    /// </summary>
    public class cIM2WorkspaceComparedocdesc : IComparer<cIM2WorkSpace>
    {

        public cIM2WorkspaceComparedocdesc()
        {
        }

        public int Compare(cIM2WorkSpace x, cIM2WorkSpace y)
        {
            var result = default(int);
            if (x.document_number < y.document_number)
            {
                result = 1;
            }
            else if (x.document_number > y.document_number)
            {
                result = -1;
            }
            else
            {
                result = 0;
            }

            return result;
        }
    }

    public class cIM2WorkSpaces
    {
        private List<cIM2WorkSpace> _data;
        /// <summary>
        /// Filled by JavaScriptSerializer in GetWorkspaces from the JSON key of the same name;
        /// stays null if the body lacks it.
        /// </summary>
        public List<cIM2WorkSpace> data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        private int _total_count;
        /// <summary>
        /// The request asks for total=true, and CanSort compares this count with data.Count to tell
        /// a partial page from the full set.
        /// </summary>
        public int total_count
        {
            get
            {
                return _total_count;
            }
            set
            {
                _total_count = value;
            }
        }

        /// <summary>
        /// Set only through SetErrorText; a deserialized instance is built with the parameterless
        /// constructor, so it starts with no error.
        /// </summary>
        private bool mbError;
        private string msErrorText;

        public cIM2WorkSpaces()
        {
            mbError = false;
        }
        /// <summary>
        /// Returns an empty string when no error has been recorded, so callers can test the result
        /// with IsNullOrEmpty. If the error flag is set but the text is empty, it falls back to
        /// "unknown error".
        /// </summary>
        public string GetErrorText()
        {
            string result;
            if (mbError)
            {
                if (string.IsNullOrEmpty(msErrorText))
                {
                    result = "unknown error";
                }
                else
                {
                    result = msErrorText;
                }
            }
            else
            {
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Flags the error and replaces null or empty text, so GetErrorText never returns an empty
        /// string once an error has been recorded.
        /// </summary>
        internal void SetErrorText(string sValue)
        {
            mbError = true;
            if (string.IsNullOrEmpty(sValue))
            {
                msErrorText = "unknown error";
            }
            else
            {
                msErrorText = sValue;
            }
        }
        /// <summary>
        /// Local sorting only reorders what was downloaded. With total_count 57 and a page of 10
        /// items this returns false; with all 57 loaded it returns true.
        /// </summary>
        public bool CanSort()
        {
            bool result;
            if ((data == null))
            {
                result = false;
            }
            else if ((data.Count < total_count))
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }
        public enum lvWorkspaceSort
        {
            None = 0,
            idAsc = 1,
            idDesc = 2,
            nameAsc = 3,
            nameDesc = 4,
            editAsc = 5,
            editDesc = 6
        }



        /// <summary>
        /// Out-of-range paging values are corrected rather than rejected. For example, ("tax", "",
        /// "", 0, -5) yields limit=10&amp;offset=0&amp;total=true&amp;anywhere=tax.
        /// </summary>
        public static cIM2WorkSpaces GetWorkspaces(string sSearch, string sClient, string sMatterNumber, int nPageSize, int nFromItem)
        {
            cIM2WorkSpaces returnValue;
            HttpWebRequest oRequest;
            HttpWebResponse oResponse = null;
            cIM2WorkSpaces oIMWorkspaces = null;

            try
            {

                if (nPageSize < 1)
                {
                    nPageSize = 10;
                }

                if (nFromItem < 0)
                {
                    nFromItem = 0;
                }

                // Only the request and its response handling sit inside the inner catch. An
                // exception while building this URL therefore propagates to the caller.
                string sSearchURL = cIM2Login.CurrentAuthentication.BaseURL() + "/workspaces/search" + "?limit=" + nPageSize + "&offset=" + nFromItem + "&total=true";

                // Each filter is appended only when non-empty and is URL-encoded, so spaces or
                // ampersands in user text stay inside their parameter.
                if (!string.IsNullOrEmpty(sSearch))
                {
                    sSearchURL = sSearchURL + "&anywhere=" + HttpUtility.UrlEncode(sSearch);
                }

                if (!(string.IsNullOrEmpty(sClient)))
                {
                    sSearchURL = sSearchURL + "&custom1=" + HttpUtility.UrlEncode(sClient);
                }

                if (!(string.IsNullOrEmpty(sMatterNumber)))
                {
                    sSearchURL = sSearchURL + "&custom2=" + HttpUtility.UrlEncode(sMatterNumber);
                }


                oRequest = (HttpWebRequest)WebRequest.Create(sSearchURL);
                oRequest.Headers.Add("X-Auth-Token", cIM2Login.CurrentAuthentication.XAuthToken);
                oRequest.Method = "GET";

                try
                {
                    // GetResponse throws a WebException for HTTP error statuses as well as network
                    // failures.
                    oResponse = (HttpWebResponse)oRequest.GetResponse();
                }
                catch (Exception ex)
                {
                    // An error status still carries a response object, and it is closed here so
                    // its connection is released. The early return passes through the finally with
                    // oResponse still null, so no further cleanup runs.
                    WebException wex = ex as WebException;
                    if (wex != null && wex.Response != null)
                    {
                        wex.Response.Close();
                    }
                    oIMWorkspaces = new cIM2WorkSpaces();
                    oIMWorkspaces.data = new List<cIM2WorkSpace>();
                    oIMWorkspaces.total_count = 0;
                    oIMWorkspaces.SetErrorText("Error performing request: " + ex.Message);
                    return oIMWorkspaces;
                }


                if (oResponse != null)
                {
                    // Disposing the reader also closes the underlying response stream.
                    StreamReader sr = new StreamReader(oResponse.GetResponseStream());
                    string json_text = sr.ReadToEnd();
                    sr.Dispose();

                    System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                    // some workspace fields are named class and operator, which are reserved words in .NET, so the names need to be modified.
                    json_text = json_text.Replace("\"class\":", "\"workspaceclass\":");
                    json_text = json_text.Replace("\"operator\":", "\"workspaceoperator\":");



                    // Deserialize maps data and total_count onto the properties. A malformed body
                    // throws, and that exception reaches the caller after the finally block runs.
                    oIMWorkspaces = js.Deserialize<cIM2WorkSpaces>(json_text);
                }
            }
            finally
            {
                // Each cleanup call has its own empty catch, so a failure in one step does not
                // skip the rest or replace the result or the pending exception.
                if ((oResponse != null))
                {
                    try
                    {
                        oResponse.Close();
                    }
                    catch (Exception ex2)
                    {
                    }

                    try
                    {
                        if ((oResponse.GetResponseStream() != null))
                        {
                            try
                            {
                                oResponse.GetResponseStream().Close();
                            }
                            catch (Exception ex2)
                            {
                            }

                            try
                            {
                                oResponse.GetResponseStream().Dispose();
                            }
                            catch (Exception ex2)
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        object tmp0 = oResponse;

                        try
                        {
                            // Invokes Dispose by name through the Visual Basic late-binding
                            // runtime on the response.
                            NewLateBinding.LateCall(tmp0, null, "Dispose", new object[] { }, null, null, null, true);
                        }
                        catch (Exception ex2)
                        {
                        }

                        tmp0 = null;
                    }
                    catch (Exception ex)
                    {
                    }

                    oResponse = null;
                }
            }

            // Either the deserialized result or the error object created in the catch.
            returnValue = oIMWorkspaces;
            return returnValue;
        }

        /// <summary>
        /// Convenience overload that passes no client or matter filter.
        /// </summary>
        public static cIM2WorkSpaces GetWorkspaces(string sSearch, int nPageSize, int nFromItem)
        {
            return GetWorkspaces(sSearch, string.Empty, string.Empty, nPageSize, nFromItem);
        }

    }


}
