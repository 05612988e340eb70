/*
 * Builds endpoint URLs by filling format strings, decoded from fixed ids, with the base URL given
 * at construction and with up to two ids. Overloads that take query parameters build the same path
 * and pass it to AppendQuery, which appends the parameters' query string only when it is not
 * blank. Only FileUrl URL-encodes its argument and other ids are inserted as given. FileUrl also
 * falls back to the files collection URL when its value is blank.
 */
using System.Web;
using DraneZo.AI;

/// <summary>
/// Factory methods for typed Assistants endpoint paths.
/// </summary>
internal sealed class ResourceUrlBuilder : ResourceUrlBase
{
	/// <summary>
	/// Set once in the constructor and passed as the first format argument by every builder method.
	/// </summary>
	private readonly string baseUrl;

	internal ResourceUrlBuilder(string url ) : base()
	{
		this.baseUrl = url;
	}

	internal string AssistantUrl()
	{
		return (string.Format(StringDecoder2.GetString(1581214942), this.baseUrl));
	}

	internal string AssistantListUrl()
	{
		return (string.Format(StringDecoder2.GetString(1581214947), this.baseUrl));
	}

	internal string AssistantListUrl(AssistantListQueryParameters query )
	{
		// This uses the same format id as the parameterless overload, so the path is the same and
		// only the optional query is added.
		string url = string.Format(StringDecoder2.GetString(1581214947), this.baseUrl);
		return AppendQuery(query, url);
	}

	internal string ThreadUrl(string id )
	{
		// The id is inserted unencoded as the second format argument.
		return (string.Format(StringDecoder2.GetString(1581214862), this.baseUrl, id));
	}

	internal string RunsUrl()
	{
		return (string.Format(StringDecoder2.GetString(1581214865), this.baseUrl));
	}

	internal string MessageUrl(string id )
	{
		return (string.Format(StringDecoder2.GetString(1581214883), this.baseUrl, id));
	}

	internal string RunUrl(string id )
	{
		return (string.Format(StringDecoder2.GetString(1581215561), this.baseUrl, id));
	}

	internal string MessageListUrl(string id, ThreadMessageListQueryParameters query )
	{
		// This uses the same format id as RunUrl, so before the query the path equals RunUrl(id).
		string url = string.Format(StringDecoder2.GetString(1581215561), this.baseUrl, id);
		return AppendQuery(query, url);
	}

	internal string RunStepUrl(string id, string childId )
	{
		// The parent id and child id fill the second and third format arguments.
		return (string.Format(StringDecoder2.GetString(1581215598), this.baseUrl, id, childId));
	}

	internal string RunListUrl(string id )
	{
		return (string.Format(StringDecoder2.GetString(1581215499), this.baseUrl, id));
	}

	internal string RunListUrl(string id, RunListQueryParameters query )
	{
		// The path matches RunListUrl(id), and a query is appended only if the parameters yield
		// one.
		string url = string.Format(StringDecoder2.GetString(1581215499), this.baseUrl, id);
		return AppendQuery(query, url);
	}

	internal string RunStepDetailUrl(string id, string childId )
	{
		return (string.Format(StringDecoder2.GetString(1581215532), this.baseUrl, id, childId));
	}

	internal string RunStepItemUrl(string id, string childId )
	{
		return (string.Format(StringDecoder2.GetString(1581215693), this.baseUrl, id, childId));
	}

	internal string RunStepListUrl(string id, string childId, RunStepListQueryParameters query )
	{
		// This format id is used by no other method here, so the path need not match
		// RunStepItemUrl or RunStepDetailUrl.
		string url = string.Format(StringDecoder2.GetString(1581215723), this.baseUrl, id, childId);
		return AppendQuery(query, url);
	}

	internal string VectorStoreUrl()
	{
		return (string.Format(StringDecoder2.GetString(1581215673), this.baseUrl));
	}

	internal string VectorStoreListUrl()
	{
		return (string.Format(StringDecoder2.GetString(1581215297), this.baseUrl));
	}

	internal string VectorStoreListUrl(VectorStoreListQueryParameters query )
	{
		string url = string.Format(StringDecoder2.GetString(1581215297), this.baseUrl);
		return AppendQuery(query, url);
	}

	internal string VectorStoreFileUrl(string id )
	{
		return (string.Format(StringDecoder2.GetString(1581215337), this.baseUrl, id));
	}

	internal string VectorStoreFilesUrl(string id )
	{
		return (string.Format(StringDecoder2.GetString(1581215245), this.baseUrl, id));
	}

	internal string VectorStoreFilesUrl(string id, VectorStoreFileListQueryParameters query )
	{
		string url = string.Format(StringDecoder2.GetString(1581215245), this.baseUrl, id);
		return AppendQuery(query, url);
	}

	internal string VectorStoreFileItemUrl(string id, string childId )
	{
		return (string.Format(StringDecoder2.GetString(1581215279), this.baseUrl, id, childId));
	}

	internal string VectorStoreFileBatchUrl(string id )
	{
		return (string.Format(StringDecoder2.GetString(1581215429), this.baseUrl, id));
	}

	internal string VectorStoreFileBatchItemUrl(string id, string childId )
	{
		return (string.Format(StringDecoder2.GetString(1581215484), this.baseUrl, id, childId));
	}

	internal string VectorStoreFileBatchFilesUrl(string id, string childId )
	{
		return (string.Format(StringDecoder2.GetString(1581215379), this.baseUrl, id, childId));
	}

	internal string VectorStoreFileBatchFileListUrl(string id, string childId, VectorStoreFileBatchFileListQueryParameters query )
	{
		// This list overload uses a different format id from VectorStoreFileBatchFilesUrl, so its
		// path need not match that method's result.
		string url = string.Format(StringDecoder2.GetString(1581214047), this.baseUrl, id, childId);
		return AppendQuery(query, url);
	}

	internal string FilesUrl()
	{
		return (string.Format(StringDecoder2.GetString(1581213960), this.baseUrl));
	}

	internal string FileUrl(string value )
	{
		// Blank means null, empty or whitespace only, and then the collection URL from FilesUrl is
		// returned instead of an item URL.
		if (!string.IsNullOrWhiteSpace(value))
		{
			// WebUtility.UrlEncode escapes reserved characters, so for example a space becomes
			// '+'.
			return (string.Format(StringDecoder2.GetString(1581213976), this.baseUrl, System.Net.WebUtility.UrlEncode(value)));
		}

		return (FilesUrl());
	}

	internal string FileContentUrl(string id )
	{
		return (string.Format(StringDecoder2.GetString(1581214012), this.baseUrl, id));
	}

	internal string FileInfoUrl(string id )
	{
		return (string.Format(StringDecoder2.GetString(1581214152), this.baseUrl, id));
	}

	/// <summary>
	/// Returns url unchanged when parameters is null or its query string is blank. Otherwise it
	/// combines url and query through a decoded format, with url as the first argument and query as
	/// the second.
	/// </summary>
	private static string AppendQuery(IQueryParameters parameters, string url )
	{
		if (parameters == null)
		{
			return url;
		}

		string query = parameters.GetQueryParameters();

		if (!string.IsNullOrWhiteSpace(query))
		{
			return string.Format(StringDecoder2.GetString(1581214188), url, query);
		}

		return url;
	}
}
