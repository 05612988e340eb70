using System.Collections.Generic;

namespace DraneZo.AI;

/// <summary>
/// Represents OpenAI context for storing assistant, thread, file, and vector store references.
/// </summary>
public class OpenAIContext
{
    /// <summary>
    /// Gets or sets the assistant ID.
    /// </summary>
    public string? AssistantId 
    { 
        // A plain holder with no checks; null means no assistant has been recorded yet.
        get => _assistantId; 
        set => _assistantId = value; 
    }
    private string? _assistantId;

    /// <summary>
    /// Gets or sets the thread ID.
    /// </summary>
    public string? ThreadId 
    { 
        // Null means no thread has been recorded; nothing here ties this id to AssistantId.
        get => _threadId;  
        set => _threadId = value;
    }
    private string? _threadId;

    /// <summary>
    /// Gets or sets the list of file IDs.
    /// </summary>
    public List<string>? FileIds 
    { 
        // The list is stored by reference, so changes the caller makes after assigning it are seen
        // through this property.
        get => _fileIds;   
        set => _fileIds = value;
    }
    private List<string>? _fileIds;

    /// <summary>
    /// Gets or sets the vector store ID.
    /// </summary>
    public string? VectorStoreId 
    { 
        // A plain stored id; null means no vector store has been recorded.
        get => _vectorStoreId; 
        set => _vectorStoreId = value;
    }
    private string? _vectorStoreId;
}
