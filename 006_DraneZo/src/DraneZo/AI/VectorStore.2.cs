/*
 * Holds the file id list and string-to-string metadata of a vector store, bound to "file_ids" and
 * "metadata". Both are nullable references, so a store with no files or metadata can leave them
 * null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class VectorStore
{
    #region Fields

    #nullable enable
    private List<string>? _fileIds;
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
    
    [JsonPropertyName("metadata")]
    public Dictionary<string, string>? Metadata
    {
        get => _metadata;
        set => _metadata = value;
    }
    #nullable disable

    #endregion
}
