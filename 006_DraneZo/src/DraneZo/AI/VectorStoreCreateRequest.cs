/*
 * Request body for creating a vector store: optional file ids, a name, an expiry rule and
 * metadata, each bound to a snake_case JSON key. Every property is nullable, so callers set only
 * the ones they need before serializing.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class VectorStoreCreateRequest
{
    #region Fields

    #nullable enable
    private List<string>? _fileIds;
    private string? _name;
    private ExpiresAfter? _expiresAfter;
    /// <summary>
    /// Keys and values are both strings, so any other value type must be converted before it is
    /// added.
    /// </summary>
    private Dictionary<string, string>? _metadata;
    #nullable disable

    #endregion

    #region Properties

    #nullable enable
    [JsonPropertyName("file_ids")]
    public List<string>? FileIds
    {
        get => _fileIds;
        set => _fileIds = value;
    }
    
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
    
    [JsonPropertyName("metadata")]
    public Dictionary<string, string>? Metadata
    {
        get => _metadata;
        set => _metadata = value;
    }
    #nullable disable

    #endregion
}
