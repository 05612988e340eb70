/*
 * Request body that attaches one existing file to a vector store by its id, sent under the JSON
 * key "file_id".
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class VectorStoreFileCreateRequest
{
    #region Fields

    #nullable enable
    private string? _fileId;
    #nullable disable

    #endregion

    #region Properties

    #nullable enable
    [JsonPropertyName("file_id")]
    public string? FileId
    {
        get => _fileId;
        set => _fileId = value;
    }
    #nullable disable

    #endregion
}
