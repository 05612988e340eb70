using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a vector store.
    /// </summary>
    public class VectorStore
    {
        private System.Collections.Generic.List<string> fileIds;
        /// <summary>
        /// The files included in the vector store.
        /// </summary>
        [JsonPropertyName("file_ids")]
        public System.Collections.Generic.List<string> FileIds { get => fileIds; set => fileIds = value; }

        private System.Collections.Generic.Dictionary<string, string> metadata;
        /// <summary>
        /// Set of 16 key-value pairs that can be attached to an object.
        /// This can be useful for storing   additional information about the object in a structured format.
        /// Keys can be a maximum of 64 characters long and values can be a maxium of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public System.Collections.Generic.Dictionary<string, string> Metadata { get => metadata; set => metadata = value; }
    }

    /// <summary>
    /// Represents a vector store create request.
    /// </summary>
    public class VectorStoreCreateRequest
    {
        private System.Collections.Generic.List<string> fileIds;
        /// <summary>
        /// A list of File IDs that the vector store should use. 
        /// Useful for tools like file_search that can access files.
        /// </summary>
        [JsonPropertyName("file_ids")]
        public System.Collections.Generic.List<string> FileIds { get => fileIds; set => fileIds = value; }

        private string name;
        /// <summary>
        /// The name of the vector store.
        /// </summary>
        [JsonPropertyName("name")]
        public string Name { get => name; set => name = value; }

        private DraneZo.AI.ExpiresAfter expiresAfter;
        /// <summary>
        /// The expiration policy for a vector store.
        /// </summary>
        [JsonPropertyName("expires_after")]
        public DraneZo.AI.ExpiresAfter ExpiresAfter { get => expiresAfter; set => expiresAfter = value; }

        private System.Collections.Generic.Dictionary<string, string> metadata;
        /// <summary>
        /// Set of 16 key-value pairs that can be attached to an object. 
        /// This can be useful for storing additional information about the object in a structured format. 
        /// Keys can be a maximum of 64 characters long and values can be a maxium of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public System.Collections.Generic.Dictionary<string, string> Metadata { get => metadata; set => metadata = value; }
    }

    /// <summary>
    /// Represents a vector store file batch create request.
    /// </summary>
    public class VectorStoreFileBatchCreateRequest
    {
        private System.Collections.Generic.List<string> fileIds;
        /// <summary>
        /// A list of File IDs that the vector store should use.
        /// </summary>
        [JsonPropertyName("file_ids")]
        public System.Collections.Generic.List<string> FileIds { get => fileIds; set => fileIds = value; }
    }

    /// <summary>
    /// Represents a vector store file batch file list query parameters.
    /// </summary>
    public class VectorStoreFileBatchFileListQueryParameters : BaseListQueryParameters, IQueryParameters
    {
        private string filter;
        /// <summary>
        /// Filter by file status. 
        /// One of in_progress, completed, failed, cancelled.
        /// </summary>
        [JsonPropertyName("filter")]
        public string Filter { get => filter; set => filter = value; }

        public string GetQueryParameters()
        {
            var parameters = new List<string>();

            if (Filter != null)
            {
                parameters.Add(string.Format("filter={0}", System.Net.WebUtility.UrlEncode(Filter)));
            }

            return BuildQueryString(parameters);
        }
    }

    /// <summary>
    /// Represents a vector store file batch response.
    /// </summary>
    public class VectorStoreFileBatchResponse : BaseResponse
    {
        private string id;
        /// <summary>
        /// The identifier, which can be referenced in API endpoints.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get => id; set => id = value; }

        private string @object;
        /// <summary>
        /// The object type.
        /// </summary>
        [JsonPropertyName("object")]
        public string Object { get => @object; set => @object = value; }

        private int? createdAt;
        /// <summary>
        /// The Unix timestamp (in seconds) for when the vector store files batch was created.
        /// </summary>
        [JsonPropertyName("created_at")]
        public int? CreatedAt { get => createdAt; set => createdAt = value; }

        private string vectorStoreId;
        /// <summary>
        /// The ID of the vector store that the File is attached to.
        /// </summary>
        [JsonPropertyName("vector_store_id")]
        public string VectorStoreId { get => vectorStoreId; set => vectorStoreId = value; }

        private string status;
        /// <summary>
        /// The status of the vector store files batch, 
        /// which can be either in_progress, completed, cancelled or failed.
        /// </summary>
        [JsonPropertyName("status")]
        public string Status { get => status; set => status = value; }

        private DraneZo.AI.FileCounts fileCounts;
        /// <summary>
        /// The counts of the files in the vector store files batch.
        /// </summary>
        [JsonPropertyName("file_counts")]
        public DraneZo.AI.FileCounts FileCounts { get => fileCounts; set => fileCounts = value; }
    }

    /// <summary>
    /// Represents a vector store file create request.
    /// </summary>
    public class VectorStoreFileCreateRequest
    {
        private string fileId;
        /// <summary>
        /// A File ID that the vector store should use.
        /// </summary>
        [JsonPropertyName("file_id")]
        public string FileId { get => fileId; set => fileId = value; }
    }

    /// <summary>
    /// Represents a vector store file list query parameters.
    /// </summary>
    public class VectorStoreFileListQueryParameters : BaseListQueryParameters, IQueryParameters
    {
        private string filter;
        /// <summary>
        /// Filter by file status. 
        /// One of in_progress, completed, failed, cancelled.
        /// </summary>
        [JsonPropertyName("filter")]
        public string Filter { get => filter; set => filter = value; }

        public string GetQueryParameters()
        {
            var parameters = new List<string>();

            if (Filter != null)
            {
                parameters.Add(string.Format("filter={0}", System.Net.WebUtility.UrlEncode(Filter)));
            }

            return BuildQueryString(parameters);
        }
    }

    /// <summary>
    /// Represents a vector store file list response.
    /// </summary>
    public class VectorStoreFileListResponse : ListDataResponse<System.Collections.Generic.List<VectorStoreFileResponse>>
    {
        /// <summary>
        /// Gets the list of file id.
        /// </summary>
        /// <returns>Returns a list of string.</returns>
        public System.Collections.Generic.List<string> GetFileIdList()
        {
            var tmpList = new System.Collections.Generic.List<string>();

            foreach (VectorStoreFileResponse item in Data)
            {
                tmpList.Add(item.Id);
            }

            return tmpList;
        }
    }

    /// <summary>
    /// Represents a vector store file response.
    /// </summary>
    public class VectorStoreFileResponse : BaseResponse, IStatus
    {
        private string id;
        /// <summary>
        /// The identifier, which can be referenced in API endpoints.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get => id; set => id = value; }

        private string @object;
        /// <summary>
        /// The object type.
        /// </summary>
        [JsonPropertyName("object")]
        public string Object { get => @object; set => @object = value; }

        private int usageBytes;
        /// <summary>
        /// The vector store usage in bytes. Note that this may be different from the original file size.
        /// </summary>
        [JsonPropertyName("usage_bytes")]
        public int UsageBytes { get => usageBytes; set => usageBytes = value; }

        private long createdAt;
        /// <summary>
        /// The Unix timestamp (in seconds) for when the vector store file was created.
        /// </summary>
        [JsonPropertyName("created_at")]
        public long CreatedAt { get => createdAt; set => createdAt = value; }

        private string vectorStoreId;
        /// <summary>
        /// The ID of the vector store that the file is attached to.
        /// </summary>
        [JsonPropertyName("vector_store_id")]
        public string VectorStoreId { get => vectorStoreId; set => vectorStoreId = value; }

        private string status;
        /// <summary>
        /// The status of the vector store file, which can be either in_progress, completed, cancelled, or failed.
        /// </summary>
        [JsonPropertyName("status")]
        public string Status { get => status; set => status = value; }

        private DraneZo.AI.LastError lastError;
        /// <summary>
        /// The last error associated with this vector store file. Will be null if there are no errors.
        /// </summary>
        [JsonPropertyName("last_error")]
        public DraneZo.AI.LastError LastError { get => lastError; set => lastError = value; }
    }

    /// <summary>
    /// Represents a vector store list query parameters.
    /// </summary>
    public class VectorStoreListQueryParameters : BaseListQueryParameters, IQueryParameters
    {
        public string GetQueryParameters()
        {
            return BuildQueryString(null);
        }
    }

    /// <summary>
    /// Represents a vector store modify request.
    /// </summary>
    public class VectorStoreModifyRequest
    {
        private string name;
        /// <summary>
        /// The name of the vector store.
        /// </summary>
        [JsonPropertyName("name")]
        public string Name { get => name; set => name = value; }

        private DraneZo.AI.ExpiresAfter expiresAfter;
        /// <summary>
        /// The expiration policy for a vector store.
        /// </summary>
        [JsonPropertyName("expires_after")]
        public DraneZo.AI.ExpiresAfter ExpiresAfter { get => expiresAfter; set => expiresAfter = value; }

        private System.Collections.Generic.Dictionary<string, string> metadata;
        /// <summary>
        /// Set of 16 key-value pairs that can be attached to an object. 
        /// This can be useful for storing additional information about the object in a structured format. 
        /// Keys can be a maximum of 64 characters long and values can be a maxium of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public System.Collections.Generic.Dictionary<string, string> Metadata { get => metadata; set => metadata = value; }
    }
}
