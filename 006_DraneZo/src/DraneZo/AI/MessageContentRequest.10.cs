/*
 * Outgoing content part whose factory methods each set the "type" tag and fill only the matching
 * payload, leaving the other payload properties null.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class MessageContentRequest : MessageContentBase
{
    [JsonPropertyName("text")]
    public string Text { get; set; }

    /// <summary>
    /// The detail argument defaults to "auto" and is copied into the payload as given, without
    /// checks.
    /// </summary>
    public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto")
    {
        var messageContent = new MessageContentRequest { MessageContentType = "image_file" };
        messageContent.ImageFile = new ImageFile
        {
            FileId = fileId,
            Detail = detail
        };
        return messageContent;
    }

    public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto")
    {
        var messageContent = new MessageContentRequest { MessageContentType = "image_url" };
        messageContent.ImageUrl = new ImageUrl
        {
            Url = imageUrl,
            Detail = detail
        };
        return messageContent;
    }

    /// <summary>
    /// Here text is a plain string, unlike the response side, where the "text" key maps to a
    /// TextResponse object.
    /// </summary>
    public static MessageContentRequest CreateTextContent(string text)
    {
        var messageContent = new MessageContentRequest { MessageContentType = "text" };
        messageContent.Text = text;
        return messageContent;
    }
}
