/*
 * Request body for changing an existing vector store's name, expiry rule or metadata, each under a
 * snake_case JSON key. All three are nullable, so a request can carry only the fields being
 * changed.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class VectorStoreModifyRequest 
{
    #region Fields

    #nullable enable
    private string? _name;
    private ExpiresAfter? _expiresAfter;
    private Dictionary<string, string>? _metadata;
    #nullable disable

    #endregion

    #region Properties

    #nullable enable
    [JsonPropertyName("name")]
    public string? Name
    {
        get => _name;
        set => _name = value;
    }
    
    [JsonPropertyName("expires_after")]
    public ExpiresAfter? ExpiresAfter
    {
        get => _expiresAfter;
        set => _expiresAfter = value;
    }
    
    /// <summary>
    /// Only string keys and string values are accepted.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string>? Metadata
    {
        get => _metadata;
        set => _metadata = value;
    }
    #nullable disable

    #endregion
}
