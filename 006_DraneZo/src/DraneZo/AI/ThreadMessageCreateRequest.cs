using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represent object that contains request parameters for thread message creation.
    /// </summary>
    public class ThreadMessageCreateRequest
    {
        /// <summary>
        /// The factories set the role from StringTable2 entries. Direct assignment accepts any
        /// string without checking it.
        /// </summary>
        private string role;

        private List<MessageContentRequest> content;

        private List<Attachment> attachments;

        private Dictionary<string, string> metadata;

        /// <summary>
        /// Gets or sets the role. Allowed values: user, assistant.
        /// </summary>
        [JsonPropertyName("role")]
        public string Role
        {
            get
            {
                return role;
            }
            set
            {
                role = value;
            }
        }

        /// <summary>
        /// Gets or sets the content of the message.
        /// </summary>
        [JsonPropertyName("content")]
        public List<MessageContentRequest> Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of attachments, is used to add files to specific tools.
        /// </summary>
        [JsonPropertyName("attachments")]
        public List<Attachment> Attachments
        {
            get
            {
                return attachments;
            }
            set
            {
                attachments = value;
            }
        }

        /// <summary>
        /// Gets or sets the metadata. Keys are a maximum of 64 characters long and values are a maximum of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata
        {
            get
            {
                return metadata;
            }
            set
            {
                metadata = value;
            }
        }

        /// <summary>
        /// Initialize new instance of <see cref="DraneZo.AI.ThreadMessageCreateRequest" /> class with user role.
        /// </summary>
        public static ThreadMessageCreateRequest FromUser()
        {
            // Only the role is set. Content, attachments and metadata stay null until the With
            // methods fill them.
            return new ThreadMessageCreateRequest
            {
                Role = StringTable2.eqpa(734280564)
            };
        }

        /// <summary>
        /// Initialize new instance of <see cref="DraneZo.AI.ThreadMessageCreateRequest" /> class with assistant role.
        /// </summary>
        public static ThreadMessageCreateRequest FromAssistant()
        {
            // Same shape as FromUser; only the StringTable2 key differs.
            return new ThreadMessageCreateRequest
            {
                Role = StringTable2.eqpa(734280556)
            };
        }

        /// <summary>
        /// Add message content to message.
        /// </summary>
        /// <param name="content">Represent message content.</param>
        /// <returns>Current instance of <see cref="DraneZo.AI.ThreadMessageCreateRequest" />.</returns>
        public ThreadMessageCreateRequest WithContent(MessageContentRequest content)
        {
            // Creates the list on first use so WithContent works on a fresh request. Later calls
            // append in call order.
            if (Content == null)
            {
                Content = new List<MessageContentRequest>();
            }

            // A null argument is added as a null entry, not skipped.
            Content.Add(content);

            return this;
        }

        /// <summary>
        /// Add message contents to message.
        /// </summary>
        /// <param name="content">Represent message content.</param>
        /// <returns>Current instance of <see cref="DraneZo.AI.ThreadMessageCreateRequest" />.</returns>
        public ThreadMessageCreateRequest WithContents(List<MessageContentRequest> content)
        {
            // Replaces the whole list by reference and drops anything added earlier through
            // WithContent. A later WithContent appends to the caller's list, or creates a new one
            // if null was passed.
            Content = content;

            return this;
        }

        /// <summary>
        /// Add attachment to message.
        /// </summary>
        /// <param name="attachments">Represent message attachment.</param>
        /// <returns>Current instance of <see cref="DraneZo.AI.ThreadMessageCreateRequest" />.</returns>
        public ThreadMessageCreateRequest WithAttachments(List<Attachment> attachments)
        {
            // Replaces rather than appends, so passing null clears the attachments.
            Attachments = attachments;

            return this;
        }

        /// <summary>
        /// Set metatdata for message.
        /// </summary>
        /// <param name="metadata">Dictionary of metadata.</param>
        /// <returns>Current instance of <see cref="DraneZo.AI.ThreadMessageCreateRequest" />.</returns>
        public ThreadMessageCreateRequest WithMetadata(Dictionary<string, string> metadata)
        {
            // Stored by reference, so later changes to the caller's dictionary show in this
            // request.
            this.Metadata = metadata;

            return this;
        }
    }
}
