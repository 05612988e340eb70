namespace DraneZo.AI;

using System.Text.Json.Serialization;

/// <summary>
/// Request message content in the format expected by OpenAI Assistant API
/// </summary>
public class MessageContentRequest : MessageContentBase
{
    /// <summary>
    /// Reference images and text in an Assistant thread. Agents can now process images using Vision and Specify a detail parameter.
    /// </summary>
    [JsonPropertyName("text")]
    public string Text { get; set; }

    /// <summary>
    /// Creates a new image file content
    /// </summary>
    public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto")
    {
        // Only the type and image file are filled in, so Text and ImageUrl stay null. Detail
        // defaults to "auto" and is passed on unchecked.
        return new MessageContentRequest
        {
            MessageContentType = "image_file",
            ImageFile = new ImageFile
            {
                FileId = fileId,
                Detail = detail
            }
        };
    }

    /// <summary>
    /// Creates a new image URL content
    /// </summary>
    public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto")
    {
        // Only the type and image link are filled in. The link and detail are stored as given,
        // without validation.
        return new MessageContentRequest
        {
            MessageContentType = "image_url",
            ImageUrl = new ImageUrl
            {
                Url = imageUrl,
                Detail = detail
            }
        };
    }

    /// <summary>
    /// Creates a new text content
    /// </summary>
    public static MessageContentRequest CreateTextContent(string text)
    {
        // Text is stored as given, so null or empty text still produces a "text" part.
        return new MessageContentRequest
        {
            MessageContentType = "text",
            Text = text
        };
    }
}
