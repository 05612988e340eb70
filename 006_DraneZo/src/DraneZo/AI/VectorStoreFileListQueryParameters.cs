/*
 * Builds the query string for listing the files of a vector store. It adds an optional URL-encoded
 * filter to the base list parameters.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class VectorStoreFileListQueryParameters : BaseListQueryParameters, IQueryParameters
{
    #region Fields

    #nullable enable
    private string? _filter;
    #nullable disable

    #endregion

    #region Properties

    #nullable enable  
    [JsonPropertyName("filter")]
    public string? Filter
    {
        get => _filter;
        set => _filter = value;
    }
    #nullable disable

    #endregion

    #region Methods

    #nullable enable
    public string GetQueryParameters()
    {
        List<string> queryParts = new List<string>();

        // A null filter skips this part entirely, so the base builder receives an empty list.
        if (Filter != null)
        {
            // Encoding keeps characters such as '&' or '=' in the filter from splitting it into
            // extra query pairs.
            queryParts.Add(string.Format("filter={0}", System.Net.WebUtility.UrlEncode(Filter)));
        }

        return base.BuildQuery(queryParts);
    }
    #nullable disable

    #endregion
}
