/*
 * Groups the resources for two tools, code interpreter and file search, as JSON-bound properties
 * named after their types. Each is nullable, so a payload may carry either, both or neither.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class ToolResources
{
    #region Fields

    #nullable enable
    private CodeInterpreter? _codeInterpreter;
    private FileSearch? _fileSearch;
    #nullable disable

    #endregion

    #region Properties

    #nullable enable
    [JsonPropertyName("code_interpreter")]
    public CodeInterpreter? CodeInterpreter
    {
        get => _codeInterpreter;
        set => _codeInterpreter = value;
    }
    
    [JsonPropertyName("file_search")]
    public FileSearch? FileSearch
    {
        get => _fileSearch;
        set => _fileSearch = value;
    }
    #nullable disable

    #endregion
}
