/*
 * Request body for adding a batch of files to a vector store, carrying only a nullable list of
 * file ids under "file_ids".
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class VectorStoreFileBatchCreateRequest
{
    #region Fields

    #nullable enable
    private List<string>? _fileIds;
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
    #nullable disable

    #endregion
}
