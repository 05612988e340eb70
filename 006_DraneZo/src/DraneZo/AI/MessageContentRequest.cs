/*
 * Builds outgoing content parts through static factories, each setting the "type" discriminator
 * and filling only the matching payload.
 */
using DraneZo.AI;
using DraneZo.Text;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class MessageContentRequest : MessageContentBase
    {
        [JsonPropertyName("text")]
		public string Text { get; set; }

        /// <summary>
        /// Sets type "image_file" and wraps the file id with a detail level defaulting to "auto";
        /// ImageUrl and Text stay null.
        /// </summary>
        public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto")
        {
			MessageContentRequest messageContentRequest = new MessageContentRequest
			{
				MessageContentType = "image_file"
			};
			messageContentRequest.ImageFile = new ImageFile
			{
				FileId = fileId,
				Detail = detail
			};
			return messageContentRequest;
		}

		/// <summary>
		/// Same pattern as the file variant, but fills ImageUrl under type "image_url".
		/// </summary>
		public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto")
        {
            MessageContentRequest messageContentRequest = new MessageContentRequest
            {
                MessageContentType = "image_url"
            };
            messageContentRequest.ImageUrl = new ImageUrl
            {
                Url = imageUrl,
                Detail = detail
            };
            return messageContentRequest;
        }

        /// <summary>
        /// Request text is a plain string, unlike the response side's structured text object.
        /// </summary>
        public static MessageContentRequest CreateTextContent(string text)
        {
            MessageContentRequest messageContentRequest = new MessageContentRequest
            {
                MessageContentType = "text"
            };
            messageContentRequest.Text = text;
            return messageContentRequest;
        }
	}
}
