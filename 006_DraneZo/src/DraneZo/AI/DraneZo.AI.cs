/*
 * Defines JSON-serializable message content parts for requests and responses, an OCR page result
 * and a shared base of assistant options. Request parts come from static factories, each of which
 * sets the type tag and one payload. Response parts reuse the base shape but carry a structured
 * text object. OCR results order by page number, so a list of them can be sorted back into page
 * order. The options base falls back to a default system instruction and to a document collection
 * created on first use.
 */
using System;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public abstract class MessageContentBase
    {
        [JsonPropertyName("type")]
        public string MessageContentType { get; set; }

        [JsonPropertyName("image_file")]
        public ImageFile ImageFile { get; set; }

        [JsonPropertyName("image_url")]
        public ImageUrl ImageUrl { get; set; }
    }
    public class MessageContentRequest : MessageContentBase
    {
        [JsonPropertyName("text")]
        public string Text { get; set; }
        /// <summary>
        /// Both image factories default detail to "auto"; each type tag comes from StringTable
        /// rather than a literal.
        /// </summary>
        public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto")
        {
            return new MessageContentRequest
            {
                MessageContentType = StringTable.GetString(1487544871),
                ImageFile = new ImageFile
                {
                    FileId = fileId,
                    Detail = detail
                }
            };
        }
        
        public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto")
        {
            return new MessageContentRequest
            {
                MessageContentType = StringTable.GetString(1487544840),
                ImageUrl = new ImageUrl
                {
                    Url = imageUrl,
                    Detail = detail
                }
            };
        }

        public static MessageContentRequest CreateTextContent(string text)
        {
            return new MessageContentRequest { MessageContentType = StringTable.GetString(1487026267), Text = text };
        }        
    }
    
    public class MessageContentResponse : MessageContentBase
    {        
        /// <summary>
        /// This text is an object, unlike the request's plain string, which is why Text is declared
        /// in each subclass and not in the base.
        /// </summary>
        [JsonPropertyName("text")]
        public TextResponse Text { get; set; }
    }        
    
    public class MessageCreation
    {
        [JsonPropertyName("message_id")]
        public string MessageId { get; set; }
    }    

    public class OcrDetail : IComparable<OcrDetail>
    {
        public int PageNumber { get; set; }
        public bool Success { get; set; }
        public string ExtractedText { get; set; }
        public string ErrorMessage { get; set; }
        public Usage Usage { get; set; }
        /// <summary>
        /// A null other sorts first because this returns 1; for example, page 3 against page 5
        /// gives a negative result.
        /// </summary>
        public int CompareTo(OcrDetail other)
        {
            if (other == null)
                return 1;
            return this.PageNumber.CompareTo(other.PageNumber);
        }
    }

    public abstract class OpenAIAssistantCopilotOptionsBase : OpenAICopilotOptionsBase
    {
        private DocumentCollection _documentCollection;
        private string _systemInstructions;
        public double? Temperature { get; set; }
        public double? TopP { get; set; }
        public int? MaxCompletionTokens { get; set; }
        /// <summary>
        /// An empty string falls back to the default just as null does, so setting "" cannot clear
        /// the instructions.
        /// </summary>
        public string SystemInstructions { get => string.IsNullOrEmpty(_systemInstructions) ? OpenAICommon.DEFAULT_SYSTEM_INSTRUCTIONS : _systemInstructions; set => _systemInstructions = value; }
        public DocumentCollection DocumentCollection
        {
            // Setting null only resets the collection; the next get creates and caches a fresh
            // empty one.
            get => _documentCollection ?? (_documentCollection = new DocumentCollection());
            set => _documentCollection = value;
        }
    }
}
