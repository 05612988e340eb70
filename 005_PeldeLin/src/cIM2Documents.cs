/*
 * Reads document listings from a REST service, optionally filters and sorts them in memory, and
 * uploads a local file into a folder as a multipart POST. The two listing methods page through
 * "/documents/search", optionally scoped to a workspace or folder id, and add each page's JSON
 * into one cIM2Documents result. When a search text or a sort order is given, they first fetch the
 * full set, then filter it, then sort it with one of the comparer classes below. Each result also
 * carries an error flag and message, which callers read through GetErrorText. All calls take the
 * base URL and the X-Auth-Token header from cIM2Login.CurrentAuthentication.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Web;

namespace PeldeLin
{
    /// <summary>
    /// Orders documents ascending by a key built from the lower-cased wstype, with the lower-cased
    /// type appended when extension is non-empty; lvDocumentSort.typeAsc selects it.
    /// </summary>
    internal class cIM2DocumentComparewstypeasc : IComparer<cIM2Document>
    {
        public cIM2DocumentComparewstypeasc()
        {
        }

        /// <summary>
        /// Builds one key string for each side and compares the two keys ordinally, returning
        /// exactly -1, 0 or 1. Example: wstype "Doc", extension "pdf" and type "ACROBAT" give the
        /// key "docacrobat", which sorts before the key "email" from wstype "Email" with no
        /// extension.
        /// </summary>
        public int Compare(cIM2Document x, cIM2Document y)
        {
            int returnValue;
            string xStr;
            // A null or empty wstype becomes an empty key, so such documents sort first in
            // ascending order.
            if (string.IsNullOrEmpty(x.wstype))
            {
                xStr = string.Empty;
            }
            else
            {
                xStr = x.wstype.ToLower();
            }
            // The check is on extension, but the value appended is type. A document with an empty
            // extension is keyed on wstype alone.
            if (!string.IsNullOrEmpty(x.extension))
            {
                xStr += x.type.ToLower();
            }
            string yStr;
            if (string.IsNullOrEmpty(y.wstype))
            {
                yStr = string.Empty;
            }
            else
            {
                yStr = y.wstype.ToLower();
            }
            if (!string.IsNullOrEmpty(y.extension))
            {
                yStr += y.type.ToLower();
            }
            // The keys are lower-cased before CompareOrdinal, so case does not affect the order,
            // and characters are then compared by code value with no culture rules.
            if (string.CompareOrdinal(xStr, yStr) < 0)
            {
                returnValue = -1;
            }
            else if (string.CompareOrdinal(xStr, yStr) > 0)
            {
                returnValue = 1;
            }
            else
            {
                returnValue = 0;
            }
            return returnValue;
        }
    }

    /// <summary>
    /// Descending twin of cIM2DocumentComparewstypeasc. It builds the same keys and only flips the
    /// sign of the result. lvDocumentSort.typeDesc selects it.
    /// </summary>
    internal class cIM2DocumentComparewstypedesc : IComparer<cIM2Document>
    {
        public cIM2DocumentComparewstypedesc()
        {
        }

        /// <summary>
        /// Same key building as the ascending version. Returns 1 when x's key is ordinally smaller,
        /// so empty keys end up last.
        /// </summary>
        public int Compare(cIM2Document x, cIM2Document y)
        {
            int returnValue;
            string xStr;
            if (string.IsNullOrEmpty(x.wstype))
            {
                xStr = string.Empty;
            }
            else
            {
                xStr = x.wstype.ToLower();
            }
            if (!string.IsNullOrEmpty(x.extension))
            {
                xStr += x.type.ToLower();
            }
            string yStr;
            if (string.IsNullOrEmpty(y.wstype))
            {
                yStr = string.Empty;
            }
            else
            {
                yStr = y.wstype.ToLower();
            }
            if (!string.IsNullOrEmpty(y.extension))
            {
                yStr += y.type.ToLower();
            }
            if (string.CompareOrdinal(xStr, yStr) < 0)
            {
                returnValue = 1;
            }
            else if (string.CompareOrdinal(xStr, yStr) > 0)
            {
                returnValue = -1;
            }
            else
            {
                returnValue = 0;
            }
            return returnValue;
        }
    }

    /// <summary>
    /// Orders documents ascending by lower-cased id compared ordinally; lvDocumentSort.idAsc
    /// selects it.
    /// </summary>
    internal class cIM2DocumentCompareidasc : IComparer<cIM2Document>
    {
        public cIM2DocumentCompareidasc()
        {
        }

        /// <summary>
        /// A null or empty id is treated as an empty string, which sorts before any non-empty id.
        /// Example: ids "B7" and "a3" become "b7" and "a3", and "a3" comes first.
        /// </summary>
        public int Compare(cIM2Document x, cIM2Document y)
        {
            int returnValue;
            string xStr;
            if (string.IsNullOrEmpty(x.id))
            {
                xStr = string.Empty;
            }
            else
            {
                xStr = x.id.ToLower();
            }
            string yStr;
            if (string.IsNullOrEmpty(y.id))
            {
                yStr = string.Empty;
            }
            else
            {
                yStr = y.id.ToLower();
            }
            // CompareOrdinal runs twice on the same keys; the result is still only -1, 0 or 1.
            if (string.CompareOrdinal(xStr, yStr) < 0)
            {
                returnValue = -1;
            }
            else if (string.CompareOrdinal(xStr, yStr) > 0)
            {
                returnValue = 1;
            }
            else
            {
                returnValue = 0;
            }
            return returnValue;
        }
    }

    /// <summary>
    /// Descending twin of cIM2DocumentCompareidasc, selected by lvDocumentSort.idDesc. The keys are
    /// identical and only the sign is flipped.
    /// </summary>
    internal class cIM2DocumentCompareiddesc : IComparer<cIM2Document>
    {
        public cIM2DocumentCompareiddesc()
        {
        }

        /// <summary>
        /// Documents with no id get an empty key and come last in this order.
        /// </summary>
        public int Compare(cIM2Document x, cIM2Document y)
        {
            int returnValue;
            string xStr;
            if (string.IsNullOrEmpty(x.id))
            {
                xStr = string.Empty;
            }
            else
            {
                xStr = x.id.ToLower();
            }
            string yStr;
            if (string.IsNullOrEmpty(y.id))
            {
                yStr = string.Empty;
            }
            else
            {
                yStr = y.id.ToLower();
            }
            if (string.CompareOrdinal(xStr, yStr) < 0)
            {
                returnValue = 1;
            }
            else if (string.CompareOrdinal(xStr, yStr) > 0)
            {
                returnValue = -1;
            }
            else
            {
                returnValue = 0;
            }
            return returnValue;
        }
    }

    /// <summary>
    /// Orders documents ascending by lower-cased name compared ordinally; lvDocumentSort.nameAsc
    /// selects it.
    /// </summary>
    internal class cIM2DocumentComparenameasc : IComparer<cIM2Document>
    {
        public cIM2DocumentComparenameasc()
        {
        }

        /// <summary>
        /// A null or empty name maps to an empty key. Example: "Zeta" and "alpha" become "zeta" and
        /// "alpha", so "alpha" sorts first even though uppercase letters have lower code values.
        /// </summary>
        public int Compare(cIM2Document x, cIM2Document y)
        {
            int returnValue;
            string xStr;
            if (string.IsNullOrEmpty(x.name))
            {
                xStr = string.Empty;
            }
            else
            {
                xStr = x.name.ToLower();
            }
            string yStr;
            if (string.IsNullOrEmpty(y.name))
            {
                yStr = string.Empty;
            }
            else
            {
                yStr = y.name.ToLower();
            }
            if (string.CompareOrdinal(xStr, yStr) < 0)
            {
                returnValue = -1;
            }
            else if (string.CompareOrdinal(xStr, yStr) > 0)
            {
                returnValue = 1;
            }
            else
            {
                returnValue = 0;
            }
            return returnValue;
        }
    }

    /// <summary>
    /// Descending twin of cIM2DocumentComparenameasc, selected by lvDocumentSort.nameDesc. Unnamed
    /// documents end up last.
    /// </summary>
    internal class cIM2DocumentComparenamedesc : IComparer<cIM2Document>
    {
        public cIM2DocumentComparenamedesc()
        {
        }

        /// <summary>
        /// Same lower-cased keys as the ascending version, with the returned sign reversed.
        /// </summary>
        public int Compare(cIM2Document x, cIM2Document y)
        {
            int returnValue;
            string xStr;
            if (string.IsNullOrEmpty(x.name))
            {
                xStr = string.Empty;
            }
            else
            {
                xStr = x.name.ToLower();
            }
            string yStr;
            if (string.IsNullOrEmpty(y.name))
            {
                yStr = string.Empty;
            }
            else
            {
                yStr = y.name.ToLower();
            }
            if (string.CompareOrdinal(xStr, yStr) < 0)
            {
                returnValue = 1;
            }
            else if (string.CompareOrdinal(xStr, yStr) > 0)
            {
                returnValue = -1;
            }
            else
            {
                returnValue = 0;
            }
            return returnValue;
        }
    }

    /// <summary>
    /// Orders documents from the oldest edit_date to the newest; lvDocumentSort.editAsc selects it.
    /// </summary>
    internal class cIM2DocumentCompareeditasc : IComparer<cIM2Document>
    {
        public cIM2DocumentCompareeditasc()
        {
        }

        /// <summary>
        /// DateTime.Compare looks only at the tick values and ignores DateTime.Kind, so a local and
        /// a UTC value with the same ticks compare as equal.
        /// </summary>
        public int Compare(cIM2Document x, cIM2Document y)
        {
            int returnValue;
            if (DateTime.Compare(x.edit_date, y.edit_date) < 0)
            {
                returnValue = -1;
            }
            else if (DateTime.Compare(x.edit_date, y.edit_date) > 0)
            {
                returnValue = 1;
            }
            else
            {
                returnValue = 0;
            }
            return returnValue;
        }
    }

    /// <summary>
    /// Orders documents from the newest edit_date to the oldest; lvDocumentSort.editDesc selects
    /// it.
    /// </summary>
    internal class cIM2DocumentCompareeditdesc : IComparer<cIM2Document>
    {
        public cIM2DocumentCompareeditdesc()
        {
        }

        /// <summary>
        /// Returns the opposite sign of DateTime.Compare, and 0 for equal timestamps.
        /// </summary>
        public int Compare(cIM2Document x, cIM2Document y)
        {
            int returnValue;
            if (DateTime.Compare(x.edit_date, y.edit_date) < 0)
            {
                returnValue = 1;
            }
            else if (DateTime.Compare(x.edit_date, y.edit_date) > 0)
            {
                returnValue = -1;
            }
            else
            {
                returnValue = 0;
            }
            return returnValue;
        }
    }

    /// <summary>
    /// Result container that is both the deserialization target for search responses and the value
    /// returned to callers. It holds the document list, the count reported by the server, and an
    /// error state that the static methods set.
    /// </summary>
    public class cIM2Documents
    {
        /// <summary>
        /// Stays null until it is assigned, either by the deserializer or by the static methods,
        /// which always assign a new list before adding to it.
        /// </summary>
        private List<cIM2Document> _data;
        /// <summary>
        /// The server's total for the query. After a search or sort it is replaced by the number of
        /// documents actually kept.
        /// </summary>
        private int _total_count;
        /// <summary>
        /// True once SetErrorText has been called. Only ClearError resets it, so GetErrorText
        /// reports an error until then.
        /// </summary>
        private bool mbError;
        private string msErrorText;

        /// <summary>
        /// Starts with no error and a zero total. data is not created here and stays null until it
        /// is assigned.
        /// </summary>
        public cIM2Documents()
        {
            this.total_count = 0;
            this.mbError = false;
        }

        public List<cIM2Document> data
        {
            get { return this._data; }
            set { this._data = value; }
        }

        public int total_count
        {
            get { return this._total_count; }
            set { this._total_count = value; }
        }

        /// <summary>
        /// Returns an empty string when no error is flagged. When an error is flagged but its text
        /// is empty, returns the default "unknown error".
        /// </summary>
        public string GetErrorText()
        {
            string returnValue;
            if (this.mbError)
            {
                if (string.IsNullOrEmpty(this.msErrorText))
                {
                    returnValue = "unknown error";
                }
                else
                {
                    returnValue = this.msErrorText;
                }
            }
            else
            {
                returnValue = string.Empty;
            }
            return returnValue;
        }

        /// <summary>
        /// Always raises the error flag, even for an empty message; UploadDocument relies on this
        /// by calling it with string.Empty to start in a failed state.
        /// </summary>
        internal void SetErrorText(string sValue)
        {
            this.mbError = true;
            if (string.IsNullOrEmpty(sValue))
            {
                this.msErrorText = "unknown error";
            }
            else
            {
                this.msErrorText = sValue;
            }
        }

        /// <summary>
        /// The only place the error flag is lowered. UploadDocument calls it only after at least
        /// one document came back.
        /// </summary>
        internal void ClearError()
        {
            this.mbError = false;
            this.msErrorText = string.Empty;
        }

        /// <summary>
        /// Returns true only when the whole result set is in memory. Example: with 50 documents
        /// loaded and total_count 200 it returns false, and with 200 of 200 it returns true. A null
        /// list also returns false.
        /// </summary>
        public bool CanSort()
        {
            bool returnValue;
            if (this.data == null)
            {
                returnValue = false;
            }
            else if (this.data.Count < this.total_count)
            {
                returnValue = false;
            }
            else
            {
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Sort choices for the listing methods. Any value other than None forces them to fetch the
        /// complete result set before sorting.
        /// </summary>
        public enum lvDocumentSort
        {
            /// <summary>
            /// Keeps whatever order the server returned, and allows the caller's page size and
            /// offset to be used as given.
            /// </summary>
            None,
            idAsc,
            idDesc,
            nameAsc,
            nameDesc,
            editAsc,
            editDesc,
            typeAsc,
            typeDesc
        }

        /// <summary>
        /// Returns one page of documents, or all of them when sSearch is set or nSortby is not
        /// None. A failed HTTP request returns a fresh object with an empty list, a total of 0 and
        /// error text. A null oWorkspace sends no scope parameter.
        /// </summary>
        public static cIM2Documents GetWorkspaceDocuments(cIM2WorkSpace oWorkspace, string sSearch, lvDocumentSort nSortby, int nPageSize, int nFromItem)
        {
            cIM2Documents oReturn;
            HttpWebRequest oRequest;
            HttpWebResponse oResponse = null;
            cIM2Documents oQueryResults = null;
            cIM2Documents oAllResults = new cIM2Documents();
            oAllResults.data = new List<cIM2Document>();

            try
            {
                // Page sizes below 1 are sent as limit=0.
                if (nPageSize < 1)
                {
                    nPageSize = 0;
                }
                // A negative offset is sent as 0.
                if (nFromItem < 0)
                {
                    nFromItem = 0;
                }
                // Filtering and sorting are done locally, so they need every document. The method
                // switches to pages of 9999 starting at offset 0 and ignores the caller's paging.
                if (!string.IsNullOrEmpty(sSearch) | nSortby != lvDocumentSort.None)
                {
                    //We have to get all workspace docs so we can search and/or sort the docs later
                    nPageSize = 9999;
                    nFromItem = 0;
                }

                // Requests pages until a break. With the 9999 page size and a total of 25000, and
                // each page coming back full, the offsets are 0, 9999 and 19998, and the loop
                // stops once 25000 documents are held.
                while (true)
                {
                    // The URL is rebuilt on every pass so that it picks up the new offset;
                    // total=true asks the server for the overall count alongside the page.
                    string sRequest = cIM2Login.CurrentAuthentication.BaseURL() + "/documents/search?total=true";
                    sRequest += "&limit=" + nPageSize.ToString();
                    sRequest += "&offset=" + nFromItem.ToString();
                    if (oWorkspace != null)
                    {
                        // The scope id is URL-encoded so that characters such as '!' or '&' in it
                        // cannot break the query string.
                        sRequest = sRequest + "&scope=" + HttpUtility.UrlEncode(oWorkspace.id);
                    }
                    oRequest = (HttpWebRequest)WebRequest.Create(sRequest);
                    // The session token from the current login goes into the X-Auth-Token header
                    // of each page request.
                    oRequest.Headers.Add("X-Auth-Token", cIM2Login.CurrentAuthentication.XAuthToken);
                    oRequest.Method = "GET";
                    try
                    {
                        oResponse = (HttpWebResponse)oRequest.GetResponse();
                    }
                    catch (Exception ex)
                    {
                        // When the server replies with an error status, the WebException carries a
                        // response that is closed here before returning. The documents gathered
                        // from earlier pages are discarded.
                        WebException wex = ex as WebException;
                        if (wex != null && wex.Response != null)
                        {
                            wex.Response.Close();
                        }
                        // Callers get a non-null object with an empty list on failure, so they can
                        // check GetErrorText instead of testing for null.
                        oQueryResults = new cIM2Documents();
                        oQueryResults.data = new List<cIM2Document>();
                        oQueryResults.total_count = 0;
                        oQueryResults.SetErrorText("Error performing request: " + ex.Message);
                        oReturn = oQueryResults;
                        return oReturn;
                    }
                    if (oResponse != null)
                    {
                        // The body is read fully into a string, because the key renaming below
                        // works on the raw text before deserializing.
                        System.IO.StreamReader sreader = new System.IO.StreamReader(oResponse.GetResponseStream());
                        string sResults = sreader.ReadToEnd();
                        sreader.Dispose();
                        System.Web.Script.Serialization.JavaScriptSerializer oJSON = new System.Web.Script.Serialization.JavaScriptSerializer();
                        // JSON keys "class", "operator" and "to" are rewritten as "documentclass",
                        // "documentoperator" and "sentto" before deserializing. The replacement
                        // matches the quoted key followed by a colon anywhere in the text.
                        sResults = sResults.Replace("\"class\":", "\"documentclass\":");
                        sResults = sResults.Replace("\"operator\":", "\"documentoperator\":");
                        sResults = sResults.Replace("\"to\":", "\"sentto\":");
                        //' Increases the max length of serialized string
                        oJSON.MaxJsonLength = 1000000000;
                        // The page is deserialized into a new cIM2Documents, whose data and
                        // total_count are then added into the running result.
                        oQueryResults = oJSON.Deserialize<cIM2Documents>(sResults);
                        // Each page overwrites the total with the server's latest count, which the
                        // loop's exit test compares against.
                        oAllResults.total_count = oQueryResults.total_count;
                        oAllResults.data.AddRange(oQueryResults.data);
                    }
                    // A caller page size below 9999 means a single request. Otherwise the loop
                    // stops once the collected count reaches the server total; a total of 0 stops
                    // after the first page.
                    if (nPageSize < 9999 || oAllResults.data.Count >= oAllResults.total_count)
                    {
                        break;
                    }
                    // checked turns an int overflow of the offset into an OverflowException; the
                    // exception leaves the method after the finally block runs.
                    nFromItem = checked(nFromItem + nPageSize);
                }

                // The filter runs before sorting, so the comparers only see the matching
                // documents.
                if (!string.IsNullOrEmpty(sSearch))
                {
                    // SearchValue is a static on cIM2Document. It is assigned just before the
                    // FindAll call that uses cIM2Document.Search, and that order is kept here.
                    cIM2Document.SearchValue = sSearch;
                    oAllResults.data = oAllResults.data.FindAll(cIM2Document.Search);
                }

                // The comparer is picked by the sort value. Any value not listed here, including
                // None, leaves the list in the order it was built. List.Sort is not stable, so
                // documents with equal keys may come back in any order.
                IComparer<cIM2Document> documentsorter;
                switch (nSortby)
                {
                    case lvDocumentSort.typeAsc:
                        documentsorter = new cIM2DocumentComparewstypeasc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.typeDesc:
                        documentsorter = new cIM2DocumentComparewstypedesc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.idAsc:
                        documentsorter = new cIM2DocumentCompareidasc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.idDesc:
                        documentsorter = new cIM2DocumentCompareiddesc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.nameAsc:
                        documentsorter = new cIM2DocumentComparenameasc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.nameDesc:
                        documentsorter = new cIM2DocumentComparenamedesc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.editAsc:
                        documentsorter = new cIM2DocumentCompareeditasc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.editDesc:
                        documentsorter = new cIM2DocumentCompareeditdesc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                }

                // After a search or sort the total becomes the number of documents kept. For
                // example, 25000 fetched with 120 matching gives total_count 120, so CanSort
                // reports true for the result.
                if (!string.IsNullOrEmpty(sSearch) | nSortby != lvDocumentSort.None)
                {
                    oAllResults.total_count = oAllResults.data.Count;
                }
            }
            finally
            {
                // Cleans up the response held in oResponse whether the method returns normally or
                // throws. Each step has its own try so that a failure in one step does not skip
                // the next.
                if (null != oResponse)
                {
                    try
                    {
                        oResponse.Close();
                    }
                    catch (Exception ex)
                    {
                    }

                    // The response stream is fetched again and closed, then disposed. Exceptions
                    // from these calls are ignored, including any raised because the response is
                    // already closed.
                    try
                    {
                        if (null != oResponse.GetResponseStream())
                        {
                            try
                            {
                                oResponse.GetResponseStream().Close();
                            }
                            catch (Exception ex)
                            {
                            }
                            try
                            {
                                oResponse.GetResponseStream().Dispose();
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    // Dispose is called through reflection by name. Any exception from the call,
                    // including a missing member, is swallowed by the empty catch.
                    try
                    {
                        oResponse.GetType().InvokeMember("Dispose",
                            System.Reflection.BindingFlags.InvokeMethod, null,
                            oResponse, new object[] { });
                    }
                    catch (Exception ex)
                    {
                    }
                    // oResponse is set to null once cleanup ends; the finally block checks it for
                    // null before doing anything.
                    oResponse = null;
                }
            }
            // Returns the gathered result. The error state stays as the constructor left it,
            // unless a request failed earlier, in which case that error object was returned
            // instead.
            oReturn = oAllResults;
            return oReturn;
        }

        /// <summary>
        /// Same paging, filtering, sorting, error and cleanup flow as GetWorkspaceDocuments, except
        /// that the scope parameter comes from the folder id. A null oFolder sends no scope.
        /// </summary>
        public static cIM2Documents GetFolderDocuments(cIM2Folder oFolder, string sSearch, lvDocumentSort nSortby, int nPageSize, int nFromItem)
        {
            cIM2Documents oReturn;
            HttpWebRequest oRequest;
            HttpWebResponse oResponse = null;
            cIM2Documents oQueryResults = null;
            cIM2Documents oAllResults = new cIM2Documents();
            oAllResults.data = new List<cIM2Document>();

            try
            {
                if (nPageSize < 1)
                {
                    nPageSize = 0;
                }
                if (nFromItem < 0)
                {
                    nFromItem = 0;
                }
                // Any search text or sort order switches to fetching everything in pages of 9999
                // from offset 0, since filtering and sorting happen locally.
                if (!string.IsNullOrEmpty(sSearch) | nSortby != lvDocumentSort.None)
                {
                    //We have to get all docs so we can search and/or sort the docs later
                    nPageSize = 9999;
                    nFromItem = 0;
                }

                while (true)
                {
                    string sRequest = cIM2Login.CurrentAuthentication.BaseURL() + "/documents/search?total=true";
                    sRequest += "&limit=" + nPageSize.ToString();
                    sRequest += "&offset=" + nFromItem.ToString();

                    // The folder id is URL-encoded before it is added as the scope query
                    // parameter.
                    if (oFolder != null)
                    {
                        sRequest = sRequest + "&scope=" + HttpUtility.UrlEncode(oFolder.id);
                    }

                    oRequest = (HttpWebRequest)WebRequest.Create(sRequest);
                    oRequest.Headers.Add("X-Auth-Token", cIM2Login.CurrentAuthentication.XAuthToken);
                    oRequest.Method = "GET";
                    try
                    {
                        oResponse = (HttpWebResponse)oRequest.GetResponse();
                    }
                    catch (Exception ex)
                    {
                        // Closes the error response, if there is one, and returns a new empty
                        // result flagged with the exception message. Pages already collected are
                        // dropped.
                        WebException wex = ex as WebException;
                        if (wex != null && wex.Response != null)
                        {
                            wex.Response.Close();
                        }
                        oQueryResults = new cIM2Documents();
                        oQueryResults.data = new List<cIM2Document>();
                        oQueryResults.total_count = 0;
                        oQueryResults.SetErrorText("Error performing request: " + ex.Message);
                        oReturn = oQueryResults;
                        return oReturn;
                    }
                    if (oResponse != null)
                    {
                        System.IO.StreamReader sreader = new System.IO.StreamReader(oResponse.GetResponseStream());
                        string sResults = sreader.ReadToEnd();
                        sreader.Dispose();
                        System.Web.Script.Serialization.JavaScriptSerializer oJSON = new System.Web.Script.Serialization.JavaScriptSerializer();
                        // These are the same key renames as in the workspace listing, so both
                        // methods fill the same cIM2Documents shape.
                        sResults = sResults.Replace("\"class\":", "\"documentclass\":");
                        sResults = sResults.Replace("\"operator\":", "\"documentoperator\":");
                        sResults = sResults.Replace("\"to\":", "\"sentto\":");
                        //' Increases the max length of serialized string
                        oJSON.MaxJsonLength = 1000000000;
                        oQueryResults = oJSON.Deserialize<cIM2Documents>(sResults);
                        oAllResults.total_count = oQueryResults.total_count;
                        oAllResults.data.AddRange(oQueryResults.data);
                    }
                    // A single request is made unless the page size was forced to 9999; in that
                    // case requests continue until the collected count reaches the server total.
                    if (nPageSize < 9999 || oAllResults.data.Count >= oAllResults.total_count)
                    {
                        break;
                    }
                    nFromItem = checked(nFromItem + nPageSize);
                }

                // Only documents accepted by cIM2Document.Search are kept, using the static
                // SearchValue set on the next line.
                if (!string.IsNullOrEmpty(sSearch))
                {
                    cIM2Document.SearchValue = sSearch;
                    oAllResults.data = oAllResults.data.FindAll(cIM2Document.Search);
                }

                IComparer<cIM2Document> documentsorter;
                switch (nSortby)
                {
                    case lvDocumentSort.typeAsc:
                        documentsorter = new cIM2DocumentComparewstypeasc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.typeDesc:
                        documentsorter = new cIM2DocumentComparewstypedesc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.idAsc:
                        documentsorter = new cIM2DocumentCompareidasc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.idDesc:
                        documentsorter = new cIM2DocumentCompareiddesc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.nameAsc:
                        documentsorter = new cIM2DocumentComparenameasc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.nameDesc:
                        documentsorter = new cIM2DocumentComparenamedesc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.editAsc:
                        documentsorter = new cIM2DocumentCompareeditasc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                    case lvDocumentSort.editDesc:
                        documentsorter = new cIM2DocumentCompareeditdesc();
                        oAllResults.data.Sort(0, oAllResults.data.Count, documentsorter);
                        break;
                }

                // When the list was filtered or sorted, the total is reset to the number of
                // documents kept. A plain page keeps the server's total, which lets callers tell
                // through CanSort that more pages exist.
                if (!string.IsNullOrEmpty(sSearch) | nSortby != lvDocumentSort.None)
                {
                    oAllResults.total_count = oAllResults.data.Count;
                }
            }
            finally
            {
                // The same defensive cleanup as in GetWorkspaceDocuments, with every step wrapped
                // so that none can throw out of the finally block.
                if (null != oResponse)
                {
                    try
                    {
                        oResponse.Close();
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        if (null != oResponse.GetResponseStream())
                        {
                            try
                            {
                                oResponse.GetResponseStream().Close();
                            }
                            catch (Exception ex)
                            {
                            }
                            try
                            {
                                oResponse.GetResponseStream().Dispose();
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        oResponse.GetType().InvokeMember("Dispose",
                            System.Reflection.BindingFlags.InvokeMethod, null,
                            oResponse, new object[] { });
                    }
                    catch (Exception ex)
                    {
                    }
                    oResponse = null;
                }
            }
            oReturn = oAllResults;
            return oReturn;
        }

        /// <summary>
        /// Posts a local file and its profile to "/folders/{id}/documents". Returns null when the
        /// file does not exist. Otherwise returns a result that is either flagged with an error or
        /// holds the created document, with the error cleared.
        /// </summary>
        public static cIM2Documents UploadDocument(cIM2Folder oFolder, string sDocumentPath)
        {
            cIM2Documents oReturn;
            System.IO.FileInfo oDocument;
            cIM2Documents oUploadResults = new cIM2Documents();
            // The result starts flagged with the default "unknown error" text, and only a
            // successful parse of a returned document clears it.
            oUploadResults.SetErrorText(string.Empty);

            oDocument = new System.IO.FileInfo(sDocumentPath);
            // A missing file yields null rather than an error object, so callers must check for
            // null before calling GetErrorText.
            if (!oDocument.Exists)
            {
                oReturn = null;
                return oReturn;
            }

            // The MIME type is worked out from the file extension, but the multipart part written
            // below always declares application/octet-stream.
            string sMimeType = System.Web.MimeMapping.GetMimeMapping(sDocumentPath);
            // Opens the file for reading; it is disposed after its bytes are copied into the
            // upload buffer.
            System.IO.FileStream oBinaryFile = new System.IO.FileStream(sDocumentPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

            cIM2DocumentUploadProfile oUploadData = new cIM2DocumentUploadProfile();
            cIM2DocumentUploadDocProfile oProfile = oUploadData.doc_profile;
            oProfile.name = "minimal";
            // checked makes files of 2 GB or more throw OverflowException here instead of wrapping
            // to a negative size.
            oProfile.size = checked((int)oDocument.Length);
            // The profile always sends type "ACROBAT" and extension "pdf", whatever file is
            // uploaded.
            oProfile.type = "ACROBAT";
            oProfile.docclass = "DOC";
            // Author, operator and last user all come from the logged-in user's id.
            oProfile.author = cIM2Login.CurrentAuthentication.user.user_id;
            oProfile.docoperator = cIM2Login.CurrentAuthentication.user.user_id;
            // The database is taken from the target folder, and the dates from the file's last
            // write and creation times.
            oProfile.database = oFolder.database;
            oProfile.edit_date = oDocument.LastWriteTime;
            oProfile.create_date = oDocument.CreationTime;
            oProfile.default_security = "private";
            oProfile.last_user = cIM2Login.CurrentAuthentication.user.user_id;
            oProfile.in_use = false;
            oProfile.is_checked_out = false;
            oProfile.extension = "pdf";
            oProfile.has_attachment = false;
            oProfile.is_hipaa = false;
            // The current user is added as the only trustee, with "full_access".
            cIM2DocumentUploadTrustee oTrustee = new cIM2DocumentUploadTrustee();
            oTrustee.name = cIM2Login.CurrentAuthentication.user.full_name;
            oTrustee.id = cIM2Login.CurrentAuthentication.user.user_id;
            oTrustee.access = "full_access";
            oUploadData.user_trustees.Add(oTrustee);
            cIM2DocumentUpload oProfileData = new cIM2DocumentUpload();
            oProfileData.profile = oUploadData;
            // (Length - 1) + 1 is simply Length; for example, a 2048-byte file gets a 2048-byte
            // buffer.
            oProfileData.file = new byte[checked((int)(oDocument.Length - 1) + 1)];
            // A single Read call fills the buffer, and its return value is not checked against the
            // file length.
            oBinaryFile.Read(oProfileData.file, 0, checked((int)oDocument.Length));
            oBinaryFile.Dispose();

            System.Web.Script.Serialization.JavaScriptSerializer oJSONSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // Only the profile part is serialized to JSON; the file bytes go into a separate
            // multipart part.
            string sProfile = oJSONSerializer.Serialize(oUploadData);
            // The upload profile uses the property names docclass and docoperator. They are
            // renamed in the JSON text to the "class" and "operator" keys sent to the server, the
            // reverse of the renaming done on responses.
            sProfile = sProfile.Replace("\"docclass\":", "\"class\":");
            sProfile = sProfile.Replace("\"docoperator\":", "\"operator\":");

            HttpWebRequest oRequest;
            HttpWebResponse oResponse = null;
            // The boundary is ten dashes followed by the current tick count in hex, so each call
            // gets a different separator.
            string boundary = String.Format("----------{0:N}", DateTime.Now.Ticks.ToString("x"));
            // The folder id goes into the URL path without encoding, unlike the query-string scope
            // in the listing methods.
            oRequest = (HttpWebRequest)WebRequest.Create(cIM2Login.CurrentAuthentication.BaseURL() + "/folders/" + oFolder.id + "/documents");
            oRequest.Headers.Add("X-Auth-Token", cIM2Login.CurrentAuthentication.XAuthToken);
            oRequest.Method = "POST";

            oRequest.Accept = "application/json";
            oRequest.KeepAlive = true;
            // The boundary given in Content-Type must match the separators written into the body
            // below.
            oRequest.ContentType = "multipart/form-data; boundary=" + boundary;

            // The whole body is built in memory first, so that ContentLength can be set before the
            // request stream is opened.
            System.IO.MemoryStream oMemoryStream = new System.IO.MemoryStream();
            System.IO.StreamWriter oStreamWriter = new System.IO.StreamWriter(oMemoryStream);
            //' The first boundary
            oStreamWriter.Write("\r\n");
            oStreamWriter.Write("--");
            oStreamWriter.Write(boundary);
            oStreamWriter.Write("\r\n");
            //' the Metadata form data
            oStreamWriter.Write("Content-Disposition: form-data; name=\"profile\"; Content-Type=\"application/json\"");
            oStreamWriter.Write("\r\n");
            oStreamWriter.Write("charset=utf-8");
            oStreamWriter.Write("\r\n");
            oStreamWriter.Write("Content-Transfer-Encoding: 8bit");
            oStreamWriter.Write("\r\n");
            oStreamWriter.Write("\r\n");
            // The JSON profile is the content of the "profile" part and is followed by the
            // boundary that opens the file part.
            oStreamWriter.Write(sProfile);
            oStreamWriter.Write("\r\n");
            oStreamWriter.Write("--");
            oStreamWriter.Write(boundary);
            oStreamWriter.Write("\r\n");
            //' the file upload form data
            string template = "Content-Disposition: form-data; name=\"myFile\"; filename=\"{0}\"\r\nContent-Type: application/octet-stream; charset=ISO-8859-1\r\n\r\n";
            oStreamWriter.Write(template, System.IO.Path.GetFileName(sDocumentPath));
            // StreamWriter buffers text, so it must be flushed before raw bytes go into the
            // MemoryStream; otherwise the part headers would land after the file content.
            oStreamWriter.Flush();
            //' write the file's bytes
            oMemoryStream.Write(oProfileData.file, 0, oProfileData.file.Count());
            //' the closing boundary
            oStreamWriter.Write("\r\n");
            // "--boundary--" closes the multipart body, and a final CRLF follows it.
            oStreamWriter.Write("--");
            oStreamWriter.Write(boundary);
            oStreamWriter.Write("--");
            //' extra newline for safety sake
            oStreamWriter.Write("\r\n");
            // This second flush pushes the closing boundary into the MemoryStream before its
            // length is read for ContentLength.
            oStreamWriter.Flush();
            // ContentLength has to match the buffered body exactly, so it is taken from the
            // MemoryStream after the last flush.
            oRequest.ContentLength = oMemoryStream.Length;

            // Copies the buffered body to the request and closes the stream. This must happen
            // before GetResponse sends the request.
            System.IO.Stream oRequestStream = oRequest.GetRequestStream();
            oMemoryStream.WriteTo(oRequestStream);
            oRequestStream.Close();

            // Any failure from here becomes an error result, not an exception to the caller.
            try
            {
                oResponse = (HttpWebResponse)oRequest.GetResponse();
            }
            catch (Exception ex)
            {
                if (oRequestStream != null)
                {
                    oRequestStream.Dispose();
                }
                try
                {
                    // When the failure is a WebException with a response, the server's error reply
                    // is kept. For other exception types the cast throws, the exception is
                    // swallowed, and oResponse stays null.
                    oResponse = ((WebException)ex).Response as HttpWebResponse;
                }
                catch (Exception e)
                {
                }
                // Falls back to the exception message when there is no response body to read.
                string sError = ex.Message;
                if (oResponse != null)
                {
                    System.IO.StreamReader sreader = new System.IO.StreamReader(oResponse.GetResponseStream());
                    sError = sreader.ReadToEnd();
                    sreader.Dispose();
                    System.Web.Script.Serialization.JavaScriptSerializer oErrorSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    // Tries to pull error.message out of a JSON error body. Example:
                    // {"error":{"message":"Access denied"}} becomes "Error performing request:
                    // Access denied". If the body has another shape, a cast throws and the raw
                    // body text is used instead.
                    object oError = oErrorSerializer.Deserialize<Object>(sError);
                    try
                    {
                        sError = Convert.ToString(((Dictionary<string, object>)((Dictionary<string, object>)oError)["error"])["message"]);
                    }
                    catch (Exception e)
                    {
                    }
                }
                // The upload failure is recorded on the pre-flagged result object, which is
                // returned with no document list.
                oUploadResults.SetErrorText("Error performing request: " + sError);
                oReturn = oUploadResults;
                return oReturn;
            }

            // The request stream was already closed after writing; disposing it again is wrapped
            // so that any exception is ignored.
            if (oRequestStream != null)
            {
                try
                {
                    oRequestStream.Dispose();
                }
                catch (Exception ex)
                {
                }
            }

            // A successful upload reply is parsed as an object whose "data" key holds the created
            // document.
            if (oResponse != null)
            {
                System.IO.StreamReader sreader = new System.IO.StreamReader(oResponse.GetResponseStream());
                string sResults = sreader.ReadToEnd();
                sreader.Dispose();
                System.Web.Script.Serialization.JavaScriptSerializer oJSON = new System.Web.Script.Serialization.JavaScriptSerializer();
                // These are the same key renames as in the listing methods, so the returned
                // document fits cIM2Document.
                sResults = sResults.Replace("\"class\":", "\"documentclass\":");
                sResults = sResults.Replace("\"operator\":", "\"documentoperator\":");
                sResults = sResults.Replace("\"to\":", "\"sentto\":");
                //' Increases the max length of serialized string
                oJSON.MaxJsonLength = 1000000000;
                // An empty reply body returns the result still flagged with "unknown error".
                if (string.IsNullOrEmpty(sResults))
                {
                    oReturn = oUploadResults;
                    return oReturn;
                }

                try
                {
                    cIM2Document oDocument2 = null;
                    // The reply is deserialized as a dictionary keyed by name, and its "data"
                    // entry is read. A missing key or a parse error falls into the catch, which
                    // returns the still-flagged result.
                    oDocument2 = (oJSON.Deserialize<Dictionary<string, cIM2Document>>(sResults))["data"];
                    if (oDocument2 != null)
                    {
                        oUploadResults.data = new List<cIM2Document>();
                        oUploadResults.data.Add(oDocument2);
                    }
                }
                catch (Exception ex)
                {
                    oReturn = oUploadResults;
                    return oReturn;
                }

                // total_count becomes the number of returned documents, 1 on success, and the
                // error is cleared only when that count is above 0.
                oUploadResults.total_count = oUploadResults.data.Count;
                if (oUploadResults.total_count > 0)
                {
                    oUploadResults.ClearError();
                }
            }
            oReturn = oUploadResults;
            return oReturn;
        }
    }

    /// <summary>
    /// Pairs the upload profile with the file bytes. UploadDocument fills both, but sends only the
    /// profile as JSON and writes the bytes as a separate part.
    /// </summary>
    internal class cIM2DocumentUpload
    {
        private cIM2DocumentUploadProfile _profile;
        private byte[] _file;

        /// <summary>
        /// Only profile is set, to null here; file stays null until UploadDocument assigns the
        /// buffer.
        /// </summary>
        public cIM2DocumentUpload()
        {
            this.profile = null;
        }

        public cIM2DocumentUploadProfile profile
        {
            get { return this._profile; }
            set { this._profile = value; }
        }

        public byte[] file
        {
            get { return this._file; }
            set { this._file = value; }
        }
    }

    /// <summary>
    /// The profile object that is serialized to JSON on upload; its doc_profile and user_trustees
    /// properties become the keys of that JSON.
    /// </summary>
    internal class cIM2DocumentUploadProfile
    {
        private cIM2DocumentUploadDocProfile _doc_profile;
        private List<cIM2DocumentUploadTrustee> _user_trustees;

        /// <summary>
        /// Both members are created here, so UploadDocument can set fields on doc_profile and add
        /// trustees without any null checks.
        /// </summary>
        public cIM2DocumentUploadProfile()
        {
            this.doc_profile = new cIM2DocumentUploadDocProfile();
            this.user_trustees = new List<cIM2DocumentUploadTrustee>();
        }

        public cIM2DocumentUploadDocProfile doc_profile
        {
            get { return this._doc_profile; }
            set { this._doc_profile = value; }
        }

        public List<cIM2DocumentUploadTrustee> user_trustees
        {
            get { return this._user_trustees; }
            set { this._user_trustees = value; }
        }
    }
}
