/*
 * Builds request paths from encoded format strings plus the account id read once from the client
 * credentials, and passes them to ServiceClient fetch or post calls. ExecuteQuery may replace the
 * style argument based on a prefix of the lowercased font name. It joins the languages with an
 * encoded separator before formatting seven values into the path.
 */
using System.Collections.Generic;

internal sealed class QueryBuilder
{
private readonly ServiceClient client;

		private readonly string accountId;

		public QueryBuilder(ServiceClient serviceClient)
		{
			client = serviceClient;
			// Read once here, so every path this instance builds uses the account id as it was at
			// construction.
			accountId = serviceClient.GetCredentials().ezs();
		}

		public TableRecord SelectRecord(long id)
		{
return client.FetchAds(string.Format(StringDecoder.GetString(1905219157), accountId, id));		}

		public InputRecord ExecuteQuery(string style, List<string> languages, int? region, int? bold, string fontName, string extra)
		{
			string text = JoinItems(languages);
			// A null fontName throws NullReferenceException here.
			string text2 = fontName.ToLower();
			// The prefixes are tested in order and the first match wins; if none matches, the
			// caller's style is kept.
			if (text2.StartsWith(StringDecoder.GetString(1905219180)))
			{
				style = StringDecoder.GetString(1905219180);
			}
			else if (text2.StartsWith(StringDecoder.GetString(1905219201)))
			{
				style = StringDecoder.GetString(1905219201);
			}
			else if (text2.StartsWith(StringDecoder.GetString(1905219230)))
			{
				style = StringDecoder.GetString(1905219230);
			}
			else if (text2.StartsWith(StringDecoder.GetString(1905219255)))
			{
				style = StringDecoder.GetString(1905219255);
			}
			// A null region or bold is formatted as an empty string by string.Format.
			return client.FetchList(string.Format(StringDecoder.GetString(1905219268), new object[7]
			{
				accountId,
				style,
				text,
				region,
				bold,
				fontName,
				extra
			}));
		}

		private string JoinItems(List<string> items)
		{
			StringJoiner joiner = new StringJoiner();
			joiner.Joined = string.Empty;
			// A null list leaves the result as the empty string.
			items?.ForEach(joiner.AppendItem);
			return joiner.Joined;
		}

		public void UpdateRecord(long id, RecordCollection records)
		{
// Uses the same format string as FindRecord, so updating and reading a record address the same
// path.
client.PostData(string.Format(StringDecoder.GetString(1905219379), accountId, id), records);		}

		public RecordCollection FindRecord(long id)
		{
return client.FetchRecords(string.Format(StringDecoder.GetString(1905219379), accountId, id));		}
private sealed class StringJoiner
{
public string Joined;

			internal void AppendItem(string item)
			{
				// The separator goes only between items, e.g. ["a","b"] gives "a", separator, "b".
				// An empty first item leaves Joined empty, so ["", "x"] gives just "x".
				if (!string.IsNullOrEmpty(Joined))
				{
					Joined += StringDecoder.GetString(1905219149);
				}
				Joined += item;
			}
		}
}
