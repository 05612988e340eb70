using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents an annotation of a text.
/// </summary>
public class Annotation
{
    /// <summary>
    /// Gets or sets the annotation type.
    /// </summary>
    [JsonPropertyName("type")]
    public string AnnotationType { get; set; }

    /// <summary>
    /// Gets or sets the description of an annotation.
    /// </summary>
    [JsonPropertyName("text")]
    public string Text { get; set; }

    /// <summary>
    /// Gets or sets the details regarding a file associated with an annotation.
    /// </summary>
    [JsonPropertyName("file_citation")]
    public FileCitation FileCitation { get; set; }

    /// <summary>
    /// Gets or sets the start index of an annotation.
    /// </summary>
    [JsonPropertyName("start_index")]
    public int StartIndex { get; set; }

    /// <summary>
    /// Gets or sets the end index of an annotation.
    /// </summary>
    [JsonPropertyName("end_index")]
    public int EndIndex { get; set; }
}
