using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents an image with its descriptions
    /// </summary>
    public class ImageDescription
    {
        /// <summary>
        /// Nothing here validates these fields, so any of them may be null or zero until whoever
        /// builds the description fills them in.
        /// </summary>
        private string _name;
        private int _pageNumber;
        private byte[] _imageBytes;
        private string _description;
        private Rectangle _rectangle;
        private CopilotResponse _copilotResponse;

        /// <summary>
        /// Name of the image
        /// </summary>
        public string Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Image page number in the source file
        /// </summary>
        public int PageNumber { get { return _pageNumber; } set { _pageNumber = value; } }

        /// <summary>
        /// Image bytes
        /// </summary>
        public byte[] ImageBytes { get { return _imageBytes; } set { _imageBytes = value; } }

        /// <summary>
        /// Image description
        /// </summary>
        public string Description { get { return _description; } set { _description = value; } }

        /// <summary>
        /// Rectangle coordinates in PDF document
        /// </summary>
        public Rectangle Rectangle { get { return _rectangle; } set { _rectangle = value; } }

        internal CopilotResponse GetCopilotResponse()
        {
            return _copilotResponse;
        }

        internal void SetCopilotResponse(CopilotResponse response)
        {
            _copilotResponse = response;
        }

        /// <summary>
        /// Returns the server file id only after an upload that reported success. A missing
        /// response, a missing file response or a failed upload all throw, so this never returns a
        /// null id.
        /// </summary>
        internal string GetResultId()
        {
            if (GetCopilotResponse() != null && GetCopilotResponse().GetFileResponse() != null && GetCopilotResponse().GetFileResponse().IsSuccessful)
            {
                return GetCopilotResponse().GetFileResponse().Id;
            }

            throw new AICopilotException("Image file is not uploaded to the LLM server.");
        }
    }
}
