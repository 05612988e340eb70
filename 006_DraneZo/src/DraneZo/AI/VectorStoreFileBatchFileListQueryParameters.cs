/*
 * Builds the query string for listing the files in a vector store file batch. It adds an optional
 * filter on top of the base list parameters.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class VectorStoreFileBatchFileListQueryParameters : BaseListQueryParameters, IQueryParameters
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
        List<String> queryParts = new List<String>();

        // A null filter adds nothing, but an empty string still adds "filter=" with no value.
        if (Filter != null)
        {
            // UrlEncode turns spaces into '+' and escapes reserved characters, so "in progress"
            // becomes "filter=in+progress".
            queryParts.Add(string.Format("filter={0}", System.Net.WebUtility.UrlEncode(Filter)));
        }

        return base.BuildQuery(queryParts);
    }
    #nullable disable

    #endregion
}
