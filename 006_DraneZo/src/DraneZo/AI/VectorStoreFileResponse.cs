/*
 * Deserialized description of one file inside a vector store, implementing IStatus: its id, object
 * kind, byte usage, creation time, owning store, status and last error. The string and error
 * fields are nullable, while usage bytes and creation time are value types that read as zero when
 * the JSON omits them.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class VectorStoreFileResponse : BaseResponse, IStatus
{
    #region Fields

    #nullable enable
    private string? _id;
    private string? _object;
    /// <summary>
    /// Stored as int, so it holds at most 2,147,483,647 bytes.
    /// </summary>
    private int _usageBytes;
    private long _createdAt;
    private string? _vectorStoreId;
    private string? _status;
    private LastError? _lastError;
    #nullable disable

    #endregion

    #region Properties

    #nullable enable
    [JsonPropertyName("id")]
    public string? Id
    {
        get => _id;
        set => _id = value;
    }
    
    [JsonPropertyName("object")]
    public string? Object
    {
        get => _object;
        set => _object = value;
    }
    
    [JsonPropertyName("usage_bytes")]
    public int UsageBytes
    {
        get => _usageBytes;
        set => _usageBytes = value;
    }
    
    [JsonPropertyName("created_at")]
    public long CreatedAt
    {
        get => _createdAt;
        set => _createdAt = value;
    }
    
    [JsonPropertyName("vector_store_id")]
    public string? VectorStoreId
    {
        get => _vectorStoreId;
        set => _vectorStoreId = value;
    }
    
    [JsonPropertyName("status")]
    public string? Status
    {
        get => _status;
        set => _status = value;
    }
    
    [JsonPropertyName("last_error")]
    public LastError? LastError
    {
        get => _lastError;
        set => _lastError = value;
    }
    #nullable disable

    #endregion
}
