using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents an uploaded image file and detail settings.
    /// </summary>
    public class ImageFile
    {
        /// <summary>
        /// Serialized with snake_case names. file_id refers to an already uploaded file, and detail
        /// is sent as the raw string given.
        /// </summary>
        private string _fileId;
        private string _detail;

        /// <summary>
        /// Gets or sets the identifier of the uploaded image file.
        /// </summary>
        [JsonPropertyName("file_id")]
        public string FileId { get { return _fileId; } set { _fileId = value; } }

        /// <summary>
        /// Gets or sets the detail level for the image.
        /// </summary>
        [JsonPropertyName("detail")]
        public string Detail { get { return _detail; } set { _detail = value; } }
    }
}
