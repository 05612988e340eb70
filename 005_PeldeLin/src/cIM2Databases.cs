/*
 * Fetches the database list from a REST service with an HTTP GET, using the current login's base
 * URL and X-Auth-Token, and parses the JSON reply into an instance whose data property holds the
 * list. A failed request does not throw; it returns an instance with an empty list and error text.
 * Callers read that text through GetErrorText, where an empty string means success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;

namespace PeldeLin
{
	public class cIM2Databases
	{
		/// <summary>
		/// Filled by the serializer from the JSON "data" key through the public property, or set to
		/// an empty list when the request fails.
		/// </summary>
		private List<cIM2Database> _data;
		private bool mbError;
		private string msErrorText;

		public cIM2Databases()
		{
			mbError = false;
		}

		public List<cIM2Database> data
		{
			get
			{
				return this._data;
			}
			set
			{
				this._data = value;
			}
		}

		/// <summary>
		/// Returns an empty string when no error was recorded; otherwise returns the stored text,
		/// falling back to "unknown error".
		/// </summary>
		public string GetErrorText()
		{
			string name;
			if (mbError)
			{
				if (string.IsNullOrEmpty(msErrorText))
				{
					name = "unknown error";
				}
				else
				{
					name = this.msErrorText;
				}
			}
			else
			{
				name = string.Empty;
			}
			return name;
		}

		/// <summary>
		/// Null or empty input is stored as "unknown error", so a failed instance never reports
		/// empty error text.
		/// </summary>
		internal void SetErrorText(string sValue)
		{
			mbError = true;
			if (string.IsNullOrEmpty(sValue))
			{
				msErrorText = "unknown error";
				return;
			}
			msErrorText = sValue;
		}

		public static cIM2Databases GetDatabases()
		{
			HttpWebResponse httpWebResponse = null;
			StreamReader streamReader;
			cIM2Databases cIM2Database = null;
			try
			{
				HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(string.Concat(cIM2Login.CurrentAuthentication.BaseURL(), "/databases"));
				httpWebRequest.Headers.Add("X-Auth-Token", cIM2Login.CurrentAuthentication.XAuthToken);
				httpWebRequest.Method =  "GET";
				try
				{
					httpWebResponse = (HttpWebResponse) httpWebRequest.GetResponse();
				}
				catch (Exception exception)
				{
					// For HTTP error statuses, GetResponse throws a WebException that carries the
					// response, which is closed here to release the connection.
					WebException wex = exception as WebException;
					if (wex != null && wex.Response != null)
					{
						wex.Response.Close();
					}
					cIM2Database = new cIM2Databases();
					cIM2Database.data = new List<cIM2Database>();
					cIM2Database.SetErrorText(string.Concat("Error performing request: ", exception.Message));
					return cIM2Database;
				}
				if (httpWebResponse != null)
				{
					streamReader = new StreamReader(httpWebResponse.GetResponseStream());
					string sResponse = streamReader.ReadToEnd();
					streamReader.Dispose();
					JavaScriptSerializer javaScriptSerializer1 = new JavaScriptSerializer();
					// The serializer builds the object through the parameterless constructor, so a
					// parsed reply has its error flag unset.
					cIM2Database = javaScriptSerializer1.Deserialize<cIM2Databases>(sResponse);
				}
			}
			finally
			{
				// Each cleanup step has its own catch, so one failing step does not stop the rest.
				if (httpWebResponse != null)
				{
					try
					{
						httpWebResponse.Close();
					}
					catch (Exception)
					{
					}
					try
					{
						if (httpWebResponse.GetResponseStream() != null)
						{
							try
							{
								httpWebResponse.GetResponseStream().Close();
							}
							catch (Exception)
							{
							}
							try
							{
								httpWebResponse.GetResponseStream().Dispose();
							}
							catch (Exception)
							{
							}
						}
					}
					catch (Exception)
					{
					}
					try
					{
						((IDisposable) httpWebResponse).Dispose();
					}
					catch (Exception)
					{
					}
					httpWebResponse = null;
				}
			}

			return cIM2Database;
		}
	}
}
