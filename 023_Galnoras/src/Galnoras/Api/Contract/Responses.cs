/*
 * Defines the contract types that API responses are serialized as, with paired attributes so both
 * DataContractSerializer and XmlSerializer can write them. Each Response-suffixed class closes the
 * generic Response envelope over one result type. The result type carries the payload, and the
 * envelope adds a status string, an error message and a timestamp for when the envelope was
 * composed. Result types either derive from the empty Result base or implement IResult directly,
 * which meets the envelope's IResult and new() constraints. On the wire, DateTime values travel as
 * millisecond counts through JS-suffixed twin properties, which read and write the DateTime
 * properties beside them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Galnoras.Common;
using Galnoras.Payments;
using Galnoras.Swagger.Attributes;

namespace Galnoras.Api.Contract
{
	[DataContract]
	public class GetUrlResult : Result
	{
		[DataMember(Name = "url")]
		[XmlElement("url")]
		public string Url { get; set; }
	}

	/// <summary>
	/// XmlRoot and DataContract give the same root name under both serializers, and the empty
	/// namespace keeps the XML root element unqualified; the other response envelopes follow the
	/// same pattern.
	/// </summary>
	[XmlRoot("user_embed_key_response", Namespace = "")]
	[DataContract(Name = "user_embed_key_response")]
	public class GetUserEmbedKeyResponse : Response<GetUserEmbedKeyResult>
	{
	}

	[DataContract]
	public class GetUserEmbedKeyResult : Result
	{
		[XmlElement("key")]
		[DataMember(Name = "key")]
		public UserEmbedKeyInfo Key { get; set; }
	}

	[XmlRoot("userInfoSubscription_response", Namespace = "")]
	[DataContract(Name = "userInfoSubscription_response")]
	public class GetUserInfoSubscriptionResponse : Response<GetUserInfoSubscriptionResult>
	{
	}

	/// <summary>
	/// Name has no XmlElement attribute, so XmlSerializer writes it under the element name Name.
	/// The plans array is written as one plans element holding one plan element per entry.
	/// </summary>
	public class GetUserInfoSubscriptionResult : Result
	{
		[DataMember(Name = "name")]
		public string Name { get; set; }

		[XmlArray("plans")]
		[XmlArrayItem("plan")]
		[DataMember(Name = "plans")]
		public ProductMetrics[] SubscriptionPlans { get; set; }
	}

	/// <summary>
	/// Users uses XmlElement rather than XmlArray, so XmlSerializer writes each entry as a repeated
	/// users element with no wrapping element around them.
	/// </summary>
	public class GetUsersReportResult : Result
	{
		[DataMember(Name = "users")]
		[XmlElement("users")] 
		public UserReportInfo[] Users { get; set; }
	}

	[XmlRoot("users_response", Namespace = "")]
	[DataContract(Name = "users_response")]
	public class GetUsersResponse : Response<GetUsersResult>
	{
	}

	[DataContract]
	public class GetUsersResult : Result
	{
		/// <summary>
		/// XmlArray plus XmlArrayItem nests the entries: one users element contains one user
		/// element per UserInfo.
		/// </summary>
		[XmlArray("users")]
		[XmlArrayItem("user")]
		[DataMember(Name = "users")]
		public UserInfo[] Users { get; set; }

		/// <summary>
		/// Count is a separate value that nothing here ties to Users.Length. It has only a
		/// DataMember name, so under XmlSerializer it appears as Count.
		/// </summary>
		[DataMember(Name = "count")]
		public int Count { get; set; }
	}

	[XmlRoot("product_response", Namespace = "")]
	[DataContract(Name = "product_response")]
	public class GetUserSubscriptionPlanResponse : Response<GetUserSubscriptionPlanResult>
	{
	}

	[DataContract]
	public class GetUserSubscriptionPlanResult : Result
	{
		[DataMember(Name = "id")]
		[XmlElement("id")] 
		public int Id { get; set; }

		[DataMember(Name = "name")]
		[XmlElement("name")] 
		public string Name { get; set; }

		[DataMember(Name = "billing_address")]
		[XmlElement("billing_address")] 
		public BillingAddressInfo BillingAddress { get; set; }
	}

	/// <summary>
	/// Both arrays use the item name document, so only the inputs or outputs wrapper decides
	/// whether an entry is read as a JobInputDocument or a JobOutputDocument.
	/// </summary>
	[DataContract(Name = "job_documents")]
	public class JobDocumentsEntry
	{
		[XmlArray("inputs")]
		[XmlArrayItem("document")]
		[DataMember(Name = "inputs")]
		public JobInputDocument[] Inputs { get; set; }

		[XmlArray("outputs")]
		[XmlArrayItem("document")]
		[DataMember(Name = "outputs")]
		public JobOutputDocument[] Outputs { get; set; }
	}

	[DataContract(Name = "job_error_info")]
	public class JobErrorInfo
	{
		[XmlElement("job_id")]
		[DataMember(Name = "job_id")] 
		public decimal JobId { get; set; }

		[XmlElement("original_document_id")]
		[DataMember(Name = "original_document_id")] 
		public decimal OriginalDocumentId { get; set; }

		[XmlElement("error_code")]
		[DataMember(Name = "error_code")] 
		public int ErrorCode { get; set; }

		[XmlElement("expected_format")]
		[DataMember(Name = "expected_format")] 
		public string ExpectedFormat { get; set; }
	}

	/// <summary>
	/// Nullable members let a job leave values unset, while the JS twins below report a missing
	/// time as 0 instead of leaving it out.
	/// </summary>
	[DataContract(Name = "job")]
	public class JobInfo
	{
		#region Properties

		[XmlElement("id")]
		[DataMember(Name = "id")] 
		public decimal Id { get; set; }

		[XmlElement("out_formats")]
		[DataMember(Name = "out_formats")] 
		public FileType[] OutputFormats { get; set; }

		[XmlElement("actions")]
		[DataMember(Name = "actions")] 
		public JobActions? Actions { get; set; }

		[XmlElement("status")]
		[DataMember(Name = "status")] 
		public JobStatus? Status { get; set; }

		[XmlElement("email_results")]
		[DataMember(Name = "email_results")]
		public bool? EmailResults { get; set; }

		[XmlElement("priority")]
		[DataMember(Name = "priority")] 
		public decimal? Priority { get; set; }

		[XmlElement("url_only")]
		[DataMember(Name = "url_only")] 
		public bool? UrlOnly { get; set; }

		[XmlElement("documents")]
		[DataMember(Name = "documents")]
		public JobDocumentsEntry Documents { get; set; }

		/// <summary>
		/// Reports RequestedTime as whole milliseconds after DateTimeConstants.Epoch. A null time
		/// reports 0, and the cast to long drops any sub-millisecond part; for example, 1.5 seconds
		/// after the epoch yields 1500.
		/// </summary>
		[XmlElement("requested_time")]
		[DataMember(Name = "requested_time")] 
		public long RequestedTimeJS
		{
			get { return (long)((RequestedTime ?? DateTimeConstants.Epoch) - DateTimeConstants.Epoch).TotalMilliseconds; }
			// Writing 0 sets RequestedTime to the epoch itself rather than back to null, so a null
			// time comes back as the epoch after a round trip through this property.
			set { RequestedTime = DateTimeConstants.Epoch.AddMilliseconds(value); }
		}
		/// <summary>
		/// Holds the value that RequestedTimeJS converts. It has no DataMember, so the data
		/// contract carries only the millisecond form.
		/// </summary>
		public DateTime? RequestedTime { get; set; }

		/// <summary>
		/// Uses the same conversion as RequestedTimeJS: a null ScheduledTime reads as 0, and a
		/// written 0 becomes the epoch, never null.
		/// </summary>
		[XmlElement("scheduled_time")]
		[DataMember(Name = "scheduled_time")]
		public long ScheduledTimeJS
		{
			get { return (long)((ScheduledTime ?? DateTimeConstants.Epoch) - DateTimeConstants.Epoch).TotalMilliseconds; }
			set { ScheduledTime = DateTimeConstants.Epoch.AddMilliseconds(value); }
		}
		public DateTime? ScheduledTime { get; set; }

		[XmlElement("guid")]
		[DataMember(Name = "guid")] 
		public string Guid { get; set; }

		[XmlElement("name")]
		[DataMember(Name = "name")] 
		public string Name { get; set; }

		[XmlElement("callback_url")]
		[DataMember(Name = "callback_url")] 
		public string CallbackUrl { get; set; }

		[XmlElement("type")]
		[DataMember(Name = "type")] 
		public JobType Type { get; set; }

		#endregion
	}

	[DataContract(Name = "input")]
	public class JobInputDocument : DocumentInfo
	{
		#region Properties

		[XmlElement("status")]
		[DataMember(Name = "status")] 
		public DocumentStatus Status { get; set; }

		/// <summary>
		/// Uses the same millisecond conversion for ProcessingDate: null reads as 0, and 0 written
		/// back gives the epoch.
		/// </summary>
		[XmlElement("proc_date")]
		[DataMember(Name = "proc_date")] 
		public long ProcessingDateJS
		{
			get { return (long)((ProcessingDate ?? DateTimeConstants.Epoch) - DateTimeConstants.Epoch).TotalMilliseconds; }
			set { ProcessingDate = DateTimeConstants.Epoch.AddMilliseconds(value); }
		}
		public DateTime? ProcessingDate { get; set; }

		[XmlElement("output_formats")]
		[DataMember(Name = "output_formats")] 
		public string OutputFormats { get; set; }

		[XmlArray("outputs")]
		[XmlArrayItem("output")]
		[DataMember(Name = "outputs")]
		public JobOutputDocument[] Outputs { get; set; }

		[XmlArray("job_errors")]
		[XmlArrayItem("job_error")]
		[DataMember(Name = "job_errors")]
		public JobErrorInfo[] JobErrors { get; set; }

		[XmlElement("actions")]
		[DataMember(Name = "actions")] 
		public JobActions Actions { get; set; }

		/// <summary>
		/// The data contract uses this list form, and it is annotated for Swagger as a string
		/// array. XmlIgnore hides it from XmlSerializer, which reads and writes the string-array
		/// twin below instead.
		/// </summary>
		[XmlIgnore]
		[DataMember(Name = "supported_output_file_types")]
		[SwaggerApiProperty( Type="string", IsArray=true)]
		public IList<string> SupportedOutputFileTypes { get; set; }

		[XmlElement("supported_output_file_types")]
		public string[] SupportedOutputFileTypesXml
		{
			// Returns a new array copied from the list, so changes made to the returned array do
			// not reach SupportedOutputFileTypes; null stays null.
			get { return SupportedOutputFileTypes == null ? null : new List<string>(SupportedOutputFileTypes).ToArray(); }
			// Copies an incoming array into a new list, keeping null as null, so the list and the
			// array are not shared afterwards.
			set { SupportedOutputFileTypes = value == null ? null : new List<string>(value); }
		}

		#endregion
	}

	[DataContract(Name = "output")]
	public class JobOutputDocument : DocumentInfo
	{
		#region Properties

		[XmlElement("error")]
		[DataMember(Name = "error")] 
		public JobDocumentError? Error { get; set; }

		#endregion
	}

	[XmlRoot("listentities_response", Namespace = "")]
	[DataContract(Name = "listentities_response")]
	public class ListEntitiesResponse : Response<ListEntitiesResult>
	{
	}

	[DataContract]
	public class ListEntitiesResult : Result
	{
		[DataMember(Name = "path")]
		[XmlElement("path")]
		public string Path { get; set; }

		[XmlElement("count")]
		[DataMember(Name="count")]
		public int Count { get; set; }

		/// <summary>
		/// Folders and Files use XmlElement, so XmlSerializer writes one repeated folders or files
		/// element per entry with no wrapper, unlike the XmlArray members elsewhere in this file.
		/// </summary>
		[DataMember(Name = "folders")]
		[XmlElement("folders")]
		public FileSystemFolder[] Folders { get; set; }

		[XmlElement("files")]
		[DataMember(Name = "files")]
		public FileSystemDocument[] Files { get; set; }
	}

	[XmlRoot("mergetemplate_response", Namespace = "")]
	[DataContract(Name = "mergetemplate_response")]
	public class MergeTemplateResponse : Response<MergeTemplateResult>
	{
	}

	[DataContract]
	public class MergeTemplateResult : Result
	{
		[DataMember(Name = "job_id")]
		[XmlElement("job_id")] 
		public decimal JobId { get; set; }

		[XmlElement("document_id")]
		[DataMember(Name = "document_id")]
		public decimal DocumentId { get; set; }

		[DataMember(Name = "datasource_id")]
		[XmlElement("datasource_id")]
		public decimal DataSourceId { get; set; }
	}

	[DataContract(Name = "monthly")]
	public class MonthlyStatistics : SystemMetrics
	{
		public MonthlyStatistics(int month)
		{
			Month = month;
		}

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor; this one leaves Month at 0.
		/// </summary>
		public MonthlyStatistics()
		{
		}

		[DataMember(Name = "month")]
		[XmlElement("month")]
		public int Month { get; set; }
	}

	[DataContract]
	public class MultipartUploadRequestResult: IResult
	{
		/// <summary>
		/// This is a public field rather than a property, and both serializers pick it up through
		/// its attributes. The class implements IResult directly instead of deriving from Result.
		/// </summary>
		[DataMember(Name = "upload_Request_Results")]
		[XmlElement("upload_Request_Results")] 
		public UploadRequestResult[] UploadRequestResults;
	}

	[XmlRoot("multipart_upload_response", Namespace = "")]
	[DataContract(Name = "multipart_upload_response")]
	public class MultipartUploadResponse : Response<MultipartUploadRequestResult>
	{
	}

	[DataContract(Name = "range")]
	public struct Range
	{
		/// <summary>
		/// Chaining to this() zero-initializes the struct first, which meets the struct's
		/// definite-assignment rule before the auto-property setters run.
		/// </summary>
		public Range(int position, int length) : this()
		{
			Position = position;
			Length = length;
		}

		[DataMember(Name = "position")]
		[XmlElement("position")]
		public int Position { get; set; }

		[DataMember(Name = "length")]
		[XmlElement("length")]
		public int Length { get; set; }
	}

	[XmlRoot("reassignjob_response", Namespace = "")]
	[DataContract(Name = "reassignjob_response")]
	public class ReassignJobResponse : Response<ReassignJobResult>
	{
	}

	[DataContract]
	public class ReassignJobResult : Result
	{
	}

	[DataContract(Name = "rect")]
	public struct Rectangle
	{
		/// <summary>
		/// Chains to this() for the same reason as Range: the struct must be zero-initialized
		/// before its auto-property setters run.
		/// </summary>
		public Rectangle(float x, float y, float width, float height) : this()
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		[DataMember(Name = "x")]
		[XmlElement("x")]
		public float X { get; set; }

		[DataMember(Name = "y")]
		[XmlElement("y")]
		public float Y { get; set; }

		[DataMember(Name = "width")]
		[XmlElement("width")]
		public float Width { get; set; }

		[DataMember(Name = "height")]
		[XmlElement("height")]
		public float Height { get; set; }
	}

	[DataContract(Name = "referer")]
	public class RefererInfo
	{
		[DataMember(Name = "name")]
		[XmlElement("name")]
		public string Name { get; set; }

		[DataMember(Name = "version")]
		[XmlElement("version")]
		public string Version { get; set; }

		[DataMember(Name = "used_count")]
		[XmlElement("used_count")]
		public int UsedCount { get; set; }
	}

	[XmlRoot("addlock_response", Namespace = "")]
	[DataContract(Name = "addlock_response")]
	public class RemoveEditLockResponse : Response<RemoveEditLockResult>
	{
	}

	[DataContract]
	public class RemoveEditLockResult : Result
	{
		[DataMember(Name = "doc_version")]
		[XmlElement("doc_version")] 
		public int DocumentVersion { get; set; }
	}

	[XmlRoot("deltags_response", Namespace="")]
	[DataContract(Name="deltags_response")]
	public class RemoveTagsResponse: Response<RemoveTagsResult>
	{
	}

	[DataContract]
	public class RemoveTagsResult: Result
	{
		[DataMember(Name="document_id")]
		[XmlElement("document_id")]
		public decimal DocumentId { get; set; }
	}

	[XmlRoot("rename_response", Namespace="")]
	[DataContract(Name="rename_response")]
	public class RenameResponse: Response<RenameResult>
	{
	}

	[DataContract]
	public class RenameResult: Result
	{
	}

	[XmlRoot("resetpswd_response", Namespace = "")]
	[DataContract(Name = "resetpswd_response")]
	public class ResetPasswordResponse : Response<ResetPasswordResult>
	{
	}

	[DataContract]
	public class ResetPasswordResult : Result
	{
		[DataMember(Name = "user_name")]
		[XmlElement("user_name")] 
		public string UserName { get; set; }
	}

	[XmlRoot("reset_subscription_response", Namespace = "")]
	[DataContract(Name = "reset_subscription_response")]
	public class ResetSubscriptionResponse : Response<ResetSubscriptionResult>
	{
	}

	[DataContract]
	public class ResetSubscriptionResult : Result
	{
	}

	/// <summary>
	/// Generic envelope around one result. The IResult and new() constraints let the constructor
	/// always create an empty result of the right type.
	/// </summary>
	[DataContract]
	[XmlRoot(Namespace = "")]
	public class Response<TResult>
		where TResult: IResult, new()
	{
		public static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		public Response()
		{
			// For a reference type default(TResult) is null, so a new instance is created; for a
			// value type the default is already a usable instance and is kept. Either way, Result
			// is non-null once construction ends.
			Result = (default(TResult) != null) ? (TResult)(object)default(TResult) : new TResult();
			// Stamps the envelope with the current UTC time. When a payload is deserialized and
			// carries composedOn, ComposedOnJS overwrites this value.
			ComposedOn = DateTime.UtcNow;
		}

		public ResponseCode Code { get; set; }

		[DataMember(Name = "result")]
		[XmlElement("result")]
		public TResult Result { get; set; }

		[DataMember(Name = "status")]
		[XmlElement("status")] 
		public string Status
		{
			// Code has no serialization attributes, so this string is its only wire form. Enum
			// ToString writes the member name, or the number when the value matches no named
			// member.
			get { return Code.ToString(); }
			set
			{
				try
				{
					// Enum.Parse is case-sensitive here and also accepts numeric strings. A null
					// or unknown value throws, and the empty catch then leaves Code as it was,
					// which for a new envelope is the default ResponseCode.
					Code = (ResponseCode)Enum.Parse(typeof(ResponseCode), value);
				}
				catch{}
			}
		}

		[DataMember(Name = "error_message")]
		[XmlElement("error_message", IsNullable=false)]
		public string ErrorMessage { get; set; }

		[DataMember(Name = "composedOn")]
		[XmlElement("composedOn")]
		public long ComposedOnJS
		{
			// Counts truncated milliseconds from the Epoch field. For example, a ComposedOn 2.5
			// seconds after Epoch gives 2500.
			get { return (long)(ComposedOn - Epoch).TotalMilliseconds; }
			// This is the only way to set ComposedOn from outside the class, since its own setter
			// is private. A deserialized composedOn therefore replaces the timestamp set at
			// construction.
			set { ComposedOn = Epoch.AddMilliseconds(value); }
		}
		public DateTime ComposedOn { get; private set; }
	}

	/// <summary>
	/// Empty base that meets the envelope's IResult constraint; payload classes derive from it and
	/// add their own members.
	/// </summary>
	[DataContract]
	public class Result : IResult
	{
	}

	[XmlRoot("revoke_response", Namespace = "")]
	[DataContract(Name = "revoke_response")]
	public class RevokeResponse : Response<RevokeResult>
	{
	}

	/// <summary>
	/// Implements IResult directly rather than deriving from Result, which the envelope's
	/// constraint allows.
	/// </summary>
	[DataContract]
	public class RevokeResult: IResult
	{
		[DataMember(Name = "user_guid")]
		[XmlElement("user_guid")] 
		public string UserGuid { get; set; }

		[DataMember(Name = "user_privatekey")]
		[XmlElement("user_privatekey")] 
		public string PrivateKey { get; set; }
	}

	[DataContract(Name = "role")]
	public class RoleInfo
	{
		[DataMember(Name = "id")]
		[XmlElement("id")]
		public decimal Id { get; set; }

		[DataMember(Name = "name")]
		[XmlElement("name")]
		public string Name { get; set; }
	}

	/// <summary>
	/// Derives from DocumentInfo so that every document member becomes the result payload. It adds
	/// IResult because C# single inheritance rules out also deriving from Result.
	/// </summary>
	[DataContract]
	public class SetDocumentPasswordResult : DocumentInfo, IResult
	{
	}

	[XmlRoot("setpassword_response", Namespace = "")]
	[DataContract(Name = "setpassword_response")]
	public class SetDocumentPasswordResponse: Response<SetDocumentPasswordResult>
	{
	}

	[XmlRoot("addtags_response", Namespace="")]
	[DataContract(Name="addtags_response")]
	public class SetTagsResponse: Response<SetTagsResult>
	{
	}

	[DataContract]
	public class SetTagsResult: Result
	{
		[DataMember(Name = "document_id")]
		[XmlElement("document_id")] 
		public decimal DocumentId { get; set; }
	}

	[XmlRoot("setroles_response", Namespace="")]
	[DataContract(Name="setroles_response")]
	public class SetUserRolesResponse: Response<SetUserRolesResult>
	{
	}

	[DataContract]
	public class SetUserRolesResult: Result
	{
	}

	[XmlRoot("setuserstatus_response", Namespace="")]
	[DataContract(Name="setuserstatus_response")]
	public class SetUserStatusResponse: Response<SetUserStatusResult>
	{
	}

	[DataContract]
	public class SetUserStatusResult : Result
	{
	}

	[XmlRoot("setusersubscriptionplan_response", Namespace = "")]
	[DataContract(Name = "setusersubscriptionplan_response")]
	public class SetUserSubscriptionPlanResponse : Response<SetUserSubscriptionPlanResult>
	{
	}

	[DataContract]
	public class SetUserSubscriptionPlanResult : Result
	{
	}

	[DataContract(Name = "document")]
	public class SharedDocumentInfo : DocumentInfo
	{
		[DataMember(Name = "status")]
		[XmlElement("status")]
		public DocumentUserStatus Status { get; set; }

		[DataMember(Name = "owner")]
		[XmlElement("owner")]
		public UserInfo Owner { get; set; }

		/// <summary>
		/// Sharers is nested as one sharers element holding one sharer element per user, while
		/// Owner is written as a single owner element.
		/// </summary>
		[XmlArray("sharers")]
		[XmlArrayItem("sharer")]
		[DataMember(Name = "sharers")]
		public UserInfo[] Sharers { get; set; }

		/// <summary>
		/// Uses the same millisecond conversion for SharedOn: null reads as 0, and 0 written back
		/// gives the epoch rather than null.
		/// </summary>
		[XmlElement("shared_on")]
		[DataMember(Name = "shared_on")]
		public long SharedOnJS
		{
			get { return (long)((SharedOn ?? DateTimeConstants.Epoch) - DateTimeConstants.Epoch).TotalMilliseconds; }
			set { SharedOn = DateTimeConstants.Epoch.AddMilliseconds(value); }
		}
		public DateTime? SharedOn { get; set; }
	}

	[XmlRoot("shared_documents_response", Namespace = "")]
	[DataContract(Name = "shared_documents_response")]
	public class SharedDocumentsResponse : Response<SharedDocumentsResult>
	{
	}

	[DataContract]
	public class SharedDocumentsResult : Result
	{
		[XmlElement("count")]
		[DataMember(Name = "count")]
		public int Count { get; set; }

		/// <summary>
		/// Count is a separate value from Documents.Length, and nothing here keeps the two in step.
		/// </summary>
		[XmlArray("documents")]
		[DataMember(Name = "documents")]
		[XmlArrayItem("document")]
		public SharedDocumentInfo[] Documents { get; set; }
	}

	/// <summary>
	/// Envelope for share responses; its result type must meet the same IResult and
	/// parameterless-constructor constraints as the others.
	/// </summary>
	[XmlRoot("share_response", Namespace="")]
	[DataContract(Name="share_response")]
	public class SharedUsersResponse: Response<SharedUsersResult>
	{
	}
}
