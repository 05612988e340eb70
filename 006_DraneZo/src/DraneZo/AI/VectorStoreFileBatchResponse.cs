/*
 * Deserialized response describing a vector store file batch: its id, object kind, creation time,
 * owning store, status and per-state file counts, on top of what BaseResponse carries. Every value
 * is nullable, so fields missing from the JSON stay null rather than reading as zero.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class VectorStoreFileBatchResponse : BaseResponse
{
    #region Fields

    #nullable enable
    private string? _id;
    private string? _object;
    private int? _createdAt;
    private string? _vectorStoreId;
    private string? _status;
    private FileCounts? _fileCounts;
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
    
    /// <summary>
    /// Nullable int here, whereas VectorStoreFileResponse stores created_at as a non-null long.
    /// </summary>
    [JsonPropertyName("created_at")]
    public int? CreatedAt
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
    
    [JsonPropertyName("file_counts")]
    public FileCounts? FileCounts
    {
        get => _fileCounts;
        set => _fileCounts = value;
    }
    #nullable disable

    #endregion
}
