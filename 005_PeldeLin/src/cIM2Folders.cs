/*
 * Models one folder listing as the service returns it in JSON, a data list plus a total_count, and
 * provides two static loaders. GetFolders lists a workspace's children and GetSubFolders lists a
 * folder's subfolders. Both build a GET URL from cIM2Login.CurrentAuthentication, send its token,
 * read the whole body as text, deserialize it into a temporary cIM2Folders and copy its count and
 * list into a fresh result. A request that fails does not throw; it returns an empty result with
 * error text that callers read through GetErrorText.
 */
using System;
using System.Collections.Generic;

namespace PeldeLin
{
	public class cIM2Folders
	{

		public enum lvFolderSort
		{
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

		private List<cIM2Folder> _data;
		/// <summary>
		/// Total reported by the server, which can be larger than data.Count; CanSort compares the
		/// two.
		/// </summary>
		private int _total_count;

		private bool mbError;
		private string msErrorText;

		public cIM2Folders()
		{
			mbError = false;
		}

		public List<cIM2Folder> data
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
		/// Returns an empty string when no error was recorded, and "unknown error" when the error
		/// flag is set but no text was kept.
		/// </summary>
		public string GetErrorText()
		{
			if (mbError) {
				if (string.IsNullOrEmpty(msErrorText)) {
					return "unknown error";
				}
				return msErrorText;
			}
			return string.Empty;
		}

		/// <summary>
		/// Sets the error flag; a null or empty message is stored as "unknown error", so
		/// GetErrorText never returns empty after this call.
		/// </summary>
		internal void SetErrorText(string sValue)
		{
			mbError = true;
			if (string.IsNullOrEmpty(sValue)) {
				msErrorText = "unknown error";
			} else {
				msErrorText = sValue;
			}
		}

		/// <summary>
		/// Allows sorting only when the whole listing is loaded. Example: total_count 120 with 100
		/// items in data returns false, and a null data list also returns false.
		/// </summary>
		public bool CanSort()
		{
			if (data == null) {
				return false;
			}
			if (data.Count < total_count) {
				return false;
			}
			return true;
		}

		public static cIM2Folders GetFolders(cIM2WorkSpace oWorkspace)
		{

			System.Net.HttpWebRequest httpRequest;
			System.Net.HttpWebResponse httpResponse = null;
			System.Web.Script.Serialization.JavaScriptSerializer jsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();

			cIM2Folders oTemp = null;
			cIM2Folders oReturn = new cIM2Folders();
			oReturn.data = new List<cIM2Folder>();

			try {

				// Requests one page of up to 9999 children from offset 0 with total=true; the
				// total_count read back from the response is what CanSort checks.
				httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(cIM2Login.CurrentAuthentication.BaseURL() + "/workspaces/" + oWorkspace.id + "/children?total=true" + "&limit=9999&offset=0");
				httpRequest.Headers.Add("X-Auth-Token", cIM2Login.CurrentAuthentication.XAuthToken);
				httpRequest.Method = "GET";
				try {
					// HttpWebRequest throws WebException for HTTP error statuses as well as for
					// network failures, so both cases take the catch below.
					httpResponse = (System.Net.HttpWebResponse)httpRequest.GetResponse();
				} catch (Exception ex) {
					System.Net.WebException wex = ex as System.Net.WebException;
					if (wex != null && wex.Response != null) {
						// Closes the response attached to the exception so that its connection is
						// released before returning.
						wex.Response.Close();
					}
					oTemp = new cIM2Folders();
					oTemp.data = new List<cIM2Folder>();
					oTemp.total_count = 0;
					oTemp.SetErrorText("Error performing request: " + ex.Message);
					// Returns early while httpResponse is still null, so the finally block has
					// nothing to close.
					return oTemp;
				}

				if (httpResponse != null) {

					System.IO.StreamReader responseReader = new System.IO.StreamReader(httpResponse.GetResponseStream());
					string responseData = responseReader.ReadToEnd();
					// Disposing the reader also closes the response stream, which is why the later
					// Close and Dispose calls each sit in their own try/catch.
					responseReader.Dispose();

					// The serializer matches the JSON field names to data and total_count; an
					// exception from parsing here is not caught and leaves the method after the
					// finally block runs.
					oTemp = jsSerializer.Deserialize<cIM2Folders>(responseData);

					oReturn.total_count = oTemp.total_count;
					oReturn.data.AddRange(oTemp.data);

				}

			} finally {

				// Each cleanup step is wrapped separately, so a failure in one step does not skip
				// the steps after it.
				if (httpResponse != null) {

					try {
						httpResponse.Close();
					} catch (Exception) {
					}

					try {
						if (httpResponse.GetResponseStream() != null) {
							try {
								httpResponse.GetResponseStream().Close();
							} catch (Exception) {
							}
							try {
								httpResponse.GetResponseStream().Dispose();
							} catch (Exception) {
							}
						}
					} catch (Exception ex) {
					}

					try {
						httpResponse.Dispose();
					} catch (Exception ex) {
					}
					httpResponse = null;

				}

			}

			return oReturn;

		}

		public static cIM2Folders GetSubFolders(cIM2Folder oFolder)
		{

			System.Net.HttpWebRequest httpRequest;
			System.Net.HttpWebResponse httpResponse = null;
			System.Web.Script.Serialization.JavaScriptSerializer jsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();

			cIM2Folders oTemp = null;
			cIM2Folders oReturn = new cIM2Folders();
			oReturn.data = new List<cIM2Folder>();

			try {

				// Same request shape as GetFolders, but it targets one folder's subfolders by id.
				httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(cIM2Login.CurrentAuthentication.BaseURL() + "/folders/" + oFolder.id + "/subfolders?total=true" + "&limit=9999&offset=0");
				httpRequest.Headers.Add("X-Auth-Token", cIM2Login.CurrentAuthentication.XAuthToken);
				httpRequest.Method = "GET";
				try {
					httpResponse = (System.Net.HttpWebResponse)httpRequest.GetResponse();
				} catch (Exception ex) {
					System.Net.WebException wex = ex as System.Net.WebException;
					if (wex != null && wex.Response != null) {
						wex.Response.Close();
					}
					oTemp = new cIM2Folders();
					oTemp.data = new List<cIM2Folder>();
					oTemp.total_count = 0;
					oTemp.SetErrorText("Error performing request: " + ex.Message);
					return oTemp;
				}

				if (httpResponse != null) {

					System.IO.StreamReader responseReader = new System.IO.StreamReader(httpResponse.GetResponseStream());
					string responseData = responseReader.ReadToEnd();
					responseReader.Dispose();

					oTemp = jsSerializer.Deserialize<cIM2Folders>(responseData);

					oReturn.total_count = oTemp.total_count;
					oReturn.data.AddRange(oTemp.data);

				}

			} finally {

				if (httpResponse != null) {

					try {
						httpResponse.Close();
					} catch (Exception) {
					}

					try {
						if (httpResponse.GetResponseStream() != null) {
							try {
								httpResponse.GetResponseStream().Close();
							} catch (Exception) {
							}
							try {
								httpResponse.GetResponseStream().Dispose();
							} catch (Exception) {
							}
						}
					} catch (Exception ex) {
					}

					try {
						httpResponse.Dispose();
					} catch (Exception ex) {
					}
					httpResponse = null;

				}

			}

			// Runs only after a successful response; it gives each child the parent's plain name,
			// so a child named "B" under "A" gets the QualifiedName "A\B".
			foreach (cIM2Folder f in oReturn.data) {
				f.SetQualifiedParentName(oFolder.name);
			}

			return oReturn;

		}

	}
}
