/*
 * Defines the serializable payloads for returning a user's details and for a password change. Each
 * property carries both an XmlSerializer name and a DataContractSerializer name, so either
 * serializer can exchange the same snake_case elements. UserInfoResponse wraps a UserInfoResult,
 * which holds one UserInfo. UserInfo extends UserIdentity with profile fields, branding and UI
 * toggles, signature and form settings, and sign-in statistics; nearly all of them are nullable
 * and optional, so a payload may carry any subset. Sign-up and sign-in times are stored as
 * DateTime? but exchanged as millisecond counts from DateTimeConstants.Epoch through wrapper
 * properties.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Class used to return Userinfo details (GET request from API)
    /// </summary>
    [XmlRoot("userinfo_response", Namespace = "")]
    [DataContract(Name = "userinfo_response")]
    public class UserInfoResponse : Response<UserInfoResult>
    {
    }

    /// <summary>
    /// Class used to return Userinfo details (GET request from API).
    /// </summary>
    [DataContract]
    public class UserInfoResult : IResult
    {
        /// <summary>
        /// Carried as a single user element under both serializers, which matches the data-contract
        /// name given to the UserInfo type itself.
        /// </summary>
        [XmlElement("user")]
        [DataMember(Name = "user")]
        public UserInfo User { get; set; }

        /// <summary>
        /// Builds a display name from the wrapped User, so User has to be set before this is
        /// called; it uses the same rule as UserInfo.ToString, e.g. FirstName Ann and LastName Lee
        /// give Ann Lee.
        /// </summary>
        public override string ToString()
        {
            // The primary email is returned only when both name parts are null or empty. If just
            // one part is set, Concat treats the missing one as empty, so FirstName Ann with no
            // last name gives Ann followed by a trailing space.
            return string.IsNullOrEmpty(User.FirstName) && string.IsNullOrEmpty(User.LastName)
                       ? User.PrimaryEmail : string.Concat(User.FirstName, " ", User.LastName);
        }
    }


    /// <summary>
    /// The full user record sent inside a userinfo response. Members not declared here, such as
    /// PrimaryEmail used by ToString, are inherited from UserIdentity. Every XmlElement name is
    /// repeated in its DataMember attribute. If one is renamed without the other, the XML output
    /// and the data-contract output stop using the same element name.
    /// </summary>
    [DataContract(Name = "user")]
    public class UserInfo : UserIdentity
    {
        /// <summary>
        /// NickName plays no part in ToString; only FirstName and LastName do.
        /// </summary>
        [XmlElement("nickname")]
        [DataMember(Name = "nickname")]
        public string NickName { get; set; }

        [XmlElement("firstname")]
        [DataMember(Name = "firstname")]
        public string FirstName { get; set; }

        [XmlElement("lastname")]
        [DataMember(Name = "lastname")]
        public string LastName { get; set; }

        /// <summary>
        /// The key and salt travel as plain strings marked IsRequired false, so a payload may omit
        /// them, and data-contract deserialization then leaves them null.
        /// </summary>
        [XmlElement("pkey")]
        [DataMember(IsRequired = false, Name = "pkey")]
        public string PrivateKey { get; set; }

        [XmlElement("pswd_salt")]
        [DataMember(IsRequired = false, Name = "pswd_salt")]
        public string PasswordSalt { get; set; }

        /// <summary>
        /// ClaimedId and VerificationToken are exchanged under their wire names, claimed_id and
        /// token, not under their property names.
        /// </summary>
        [XmlElement("claimed_id")]
        [DataMember(IsRequired = false, Name = "claimed_id")]
        public string ClaimedId { get; set; }

        [XmlElement("token")]
        [DataMember(IsRequired = false, Name = "token")]
        public string VerificationToken { get; set; }

        /// <summary>
        /// StorageProvider is a nullable byte, so an omitted value stays null and can be told apart
        /// from an explicit 0.
        /// </summary>
        [XmlElement("storage")]
        [DataMember(IsRequired = false, Name = "storage")]
        public byte? StorageProvider { get; set; }

        /// <summary>
        /// Byte-array members such as Photo are written as base64 text by both XmlSerializer and
        /// DataContractSerializer, so the image data is embedded in the same document.
        /// </summary>
        [XmlElement("photo")]
        [DataMember(IsRequired = false, Name = "photo")]
        public byte[] Photo { get; set; }

        /// <summary>
        /// The bool? flags in this class use null to mean no value was supplied. Code reading them
        /// needs to handle null separately from false.
        /// </summary>
        [XmlElement("active")]
        [DataMember(IsRequired = false, Name = "active")]
        public bool? IsActivated { get; set; }

        [XmlElement("trial")]
        [DataMember(IsRequired = false, Name = "trial")]
        public bool? IsOnTrial { get; set; }

        /// <summary>
        /// These three wire names are spelled news_eanbled, alerts_eanbled and support_eanbled.
        /// Both serializers match elements by these exact strings, so clients must send them as
        /// written.
        /// </summary>
        [XmlElement("news_eanbled")]
        [DataMember(IsRequired = false, Name = "news_eanbled")]
        public bool? NewsletterEnabled { get; set; }

        [XmlElement("alerts_eanbled")]
        [DataMember(IsRequired = false, Name = "alerts_eanbled")]
        public bool? AlertsEnabled { get; set; }

        [XmlElement("support_eanbled")]
        [DataMember(IsRequired = false, Name = "support_eanbled")]
        public bool? SupportEnabled { get; set; }

        /// <summary>
        /// SupportEmail is an independent optional string; nothing in this class ties it to
        /// SupportEnabled.
        /// </summary>
        [XmlElement("support_email")]
        [DataMember(IsRequired = false, Name = "support_email")]
        public string SupportEmail { get; set; }

        /// <summary>
        /// AllowedApps is serialized as one apps element holding an Applications value.
        /// </summary>
        [XmlElement("apps")]
        [DataMember(IsRequired = false, Name = "apps")]
        public Applications AllowedApps { get; set; }

        [XmlElement("annotation_branded")]
        [DataMember(IsRequired = false, Name = "annotation_branded")]
        public bool? AnnotationBranded { get; set; }

        [XmlElement("viewer_branded")]
        [DataMember(IsRequired = false, Name = "viewer_branded")]
        public bool? ViewerBranded { get; set; }

        /// <summary>
        /// The three broadcast flags are separate optional values, and nothing in this class makes
        /// one depend on another.
        /// </summary>
        [XmlElement("is_real_time_broadcast_enabled")]
        [DataMember(IsRequired = false, Name = "is_real_time_broadcast_enabled")]
        public bool? IsRealTimeBroadcastEnabled { get; set; }

        [XmlElement("is_scroll_broadcast_enabled")]
        [DataMember(IsRequired = false, Name = "is_scroll_broadcast_enabled")]
        public bool? IsScrollBroadcastEnabled { get; set; }

        [XmlElement("is_zoom_broadcast_enabled")]
        [DataMember(IsRequired = false, Name = "is_zoom_broadcast_enabled")]
        public bool? IsZoomBroadcastEnabled { get; set; }

        /// <summary>
        /// The annotation logo and pointer cursor are raw byte arrays, serialized as base64 like
        /// Photo.
        /// </summary>
        [XmlElement("annotation_logo")]
        [DataMember(IsRequired = false, Name = "annotation_logo")]
        public byte[] AnnotationLogo { get; set; }

        [XmlElement("pointer_tool_cursor")]
        [DataMember(IsRequired = false, Name = "pointer_tool_cursor")]
        public byte[] PointerToolCursor { get; set; }

        /// <summary>
        /// AnnotationHeaderOptions and ViewerOptions are unsigned and are only stored and
        /// serialized here; this class does not interpret them.
        /// </summary>
        [XmlElement("annotation_header_options")]
        [DataMember(IsRequired = false, Name = "annotation_header_options")]
        public uint? AnnotationHeaderOptions { get; set; }

        /// <summary>
        /// Each widget, panel and header toggle for the annotation UI is its own optional flag with
        /// its own wire name.
        /// </summary>
        [XmlElement("is_annotation_navigation_widget_enabled")]
        [DataMember(IsRequired = false, Name = "is_annotation_navigation_widget_enabled")]
        public bool? IsAnnotationNavigationWidgetEnabled { get; set; }

        [XmlElement("is_annotation_zoom_widget_enabled")]
        [DataMember(IsRequired = false, Name = "is_annotation_zoom_widget_enabled")]
        public bool? IsAnnotationZoomWidgetEnabled { get; set; }

        [XmlElement("is_annotation_download_widget_enabled")]
        [DataMember(IsRequired = false, Name = "is_annotation_download_widget_enabled")]
        public bool? IsAnnotationDownloadWidgetEnabled { get; set; }

        [XmlElement("is_annotation_print_widget_enabled")]
        [DataMember(IsRequired = false, Name = "is_annotation_print_widget_enabled")]
        public bool? IsAnnotationPrintWidgetEnabled { get; set; }

        [XmlElement("is_annotation_help_widget_enabled")]
        [DataMember(IsRequired = false, Name = "is_annotation_help_widget_enabled")]
        public bool? IsAnnotationHelpWidgetEnabled { get; set; }

        [XmlElement("is_right_panel_enabled")]
        [DataMember(IsRequired = false, Name = "is_right_panel_enabled")]
        public bool? IsRightPanelEnabled { get; set; }

        [XmlElement("is_thumbnails_panel_enabled")]
        [DataMember(IsRequired = false, Name = "is_thumbnails_panel_enabled")]
        public bool? IsThumbnailsPanelEnabled { get; set; }

        [XmlElement("is_standard_header_always_shown")]
        [DataMember(IsRequired = false, Name = "is_standard_header_always_shown")]
        public bool? IsStandardHeaderAlwaysShown { get; set; }

        [XmlElement("is_toolbar_enabled")]
        [DataMember(IsRequired = false, Name = "is_toolbar_enabled")]
        public bool? IsToolbarEnabled { get; set; }

        /// <summary>
        /// There is one flag per annotation tool button. A null for any of them means that button's
        /// setting was absent from the payload.
        /// </summary>
        [XmlElement("is_text_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_text_annotation_button_enabled")]
        public bool? IsTextAnnotationButtonEnabled { get; set; }

        [XmlElement("is_rectangle_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_rectangle_annotation_button_enabled")]
        public bool? IsRectangleAnnotationButtonEnabled { get; set; }

        [XmlElement("is_point_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_point_annotation_button_enabled")]
        public bool? IsPointAnnotationButtonEnabled { get; set; }

        [XmlElement("is_strikeout_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_strikeout_annotation_button_enabled")]
        public bool? IsStrikeoutAnnotationButtonEnabled { get; set; }

        [XmlElement("is_polyline_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_polyline_annotation_button_enabled")]
        public bool? IsPolylineAnnotationButtonEnabled { get; set; }

        [XmlElement("is_typewriter_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_typewriter_annotation_button_enabled")]
        public bool? IsTypewriterAnnotationButtonEnabled { get; set; }

        [XmlElement("is_watermark_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_watermark_annotation_button_enabled")]
        public bool? IsWatermarkAnnotationButtonEnabled { get; set; }

        [XmlElement("is_text_replacement_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_text_replacement_annotation_button_enabled")]
        public bool? IsTextReplacementAnnotationButtonEnabled { get; set; }

        [XmlElement("is_arrow_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_arrow_annotation_button_enabled")]
        public bool? IsArrowAnnotationButtonEnabled { get; set; }

        [XmlElement("is_text_redaction_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_text_redaction_annotation_button_enabled")]
        public bool? IsTextRedactionAnnotationButtonEnabled { get; set; }

        [XmlElement("is_resource_redaction_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_resource_redaction_annotation_button_enabled")]
        public bool? IsResourceRedactionAnnotationButtonEnabled { get; set; }

        [XmlElement("is_text_underline_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_text_underline_annotation_button_enabled")]
        public bool? IsTextUnderlineAnnotationButtonEnabled { get; set; }

        [XmlElement("is_distance_annotation_button_enabled")]
        [DataMember(IsRequired = false, Name = "is_distance_annotation_button_enabled")]
        public bool? IsDistanceAnnotationButtonEnabled { get; set; }

        [XmlElement("is_annotation_document_name_shown")]
        [DataMember(IsRequired = false, Name = "is_annotation_document_name_shown")]
        public bool? IsAnnotationDocumentNameShown { get; set; }

        /// <summary>
        /// Navigation and tool icon sets are opaque byte arrays that are passed through as base64.
        /// </summary>
        [XmlElement("annotation_navigation_icons")]
        [DataMember(IsRequired = false, Name = "annotation_navigation_icons")]
        public byte[] AnnotationNavigationIcons { get; set; }

        [XmlElement("annotation_tool_icons")]
        [DataMember(IsRequired = false, Name = "annotation_tool_icons")]
        public byte[] AnnotationToolIcons { get; set; }

        /// <summary>
        /// The background colour is carried as a nullable int and is stored without conversion.
        /// </summary>
        [XmlElement("annotation_background_color")]
        [DataMember(IsRequired = false, Name = "annotation_background_color")]
        public int? AnnotationBackgroundColor { get; set; }

        [XmlElement("viewer_logo")]
        [DataMember(IsRequired = false, Name = "viewer_logo")]
        public byte[] ViewerLogo { get; set; }

        [XmlElement("viewer_options")]
        [DataMember(IsRequired = false, Name = "viewer_options")]
        public uint? ViewerOptions { get; set; }

        /// <summary>
        /// The viewer toggles mirror the annotation ones and use an is_viewer_ prefix in their wire
        /// names.
        /// </summary>
        [XmlElement("is_viewer_navigation_widget_enabled")]
        [DataMember(IsRequired = false, Name = "is_viewer_navigation_widget_enabled")]
        public bool? IsViewerNavigationWidgetEnabled { get; set; }

        [XmlElement("is_viewer_zoom_widget_enabled")]
        [DataMember(IsRequired = false, Name = "is_viewer_zoom_widget_enabled")]
        public bool? IsViewerZoomWidgetEnabled { get; set; }

        [XmlElement("is_viewer_download_widget_enabled")]
        [DataMember(IsRequired = false, Name = "is_viewer_download_widget_enabled")]
        public bool? IsViewerDownloadWidgetEnabled { get; set; }

        [XmlElement("is_viewer_print_widget_enabled")]
        [DataMember(IsRequired = false, Name = "is_viewer_print_widget_enabled")]
        public bool? IsViewerPrintWidgetEnabled { get; set; }

        [XmlElement("is_viewer_help_widget_enabled")]
        [DataMember(IsRequired = false, Name = "is_viewer_help_widget_enabled")]
        public bool? IsViewerHelpWidgetEnabled { get; set; }

        [XmlElement("is_viewer_document_name_shown")]
        [DataMember(IsRequired = false, Name = "is_viewer_document_name_shown")]
        public bool? IsViewerDocumentNameShown { get; set; }

        /// <summary>
        /// This wire name is isviewer_right_mouse_button_menu_enabled, with no underscore after is,
        /// and it has to be matched exactly.
        /// </summary>
        [XmlElement("isviewer_right_mouse_button_menu_enabled")]
        [DataMember(IsRequired = false, Name = "isviewer_right_mouse_button_menu_enabled")]
        public bool? IsViewerRightMouseButtonMenuEnabled { get; set; }

        /// <summary>
        /// This property is the serialized form of SignedupOn: a millisecond count from
        /// DateTimeConstants.Epoch, so JSON and XML clients exchange a number instead of a date.
        /// </summary>
        [XmlElement("signedupOn")]
        [DataMember(IsRequired = false, Name = "signedupOn")]
        public long? SignedupOnJS
        {
            get
            {
                // A null SignedupOn falls back to Epoch and gives 0, so this getter never returns
                // null. A time 1.5 seconds after Epoch gives 1500. The cast truncates, so 1500.7
                // ms becomes 1500.
                return (long)(SignedupOn.GetValueOrDefault(DateTimeConstants.Epoch) - DateTimeConstants.Epoch).TotalMilliseconds;
            }
            set
            {
                // A null incoming value is treated as 0 ms, so SignedupOn becomes Epoch itself
                // rather than null. For example, 1500 sets SignedupOn to Epoch plus 1.5 seconds.
                SignedupOn = DateTimeConstants.Epoch.AddMilliseconds(value.GetValueOrDefault(0));
            }
        }

        /// <summary>
        /// Same scheme as SignedupOnJS, applied to SignedinOn: 0 in the getter when SignedinOn is
        /// null, and Epoch in the setter when the value is null.
        /// </summary>
        [XmlElement("signedinOn")]
        [DataMember(IsRequired = false, Name = "signedinOn")]
        public long? SignedinOnJS
        {
            get
            {
                return (long)(SignedinOn.GetValueOrDefault(DateTimeConstants.Epoch) - DateTimeConstants.Epoch).TotalMilliseconds;
            }
            set
            {
                SignedinOn = DateTimeConstants.Epoch.AddMilliseconds(value.GetValueOrDefault(0));
            }
        }

        /// <summary>
        /// These two have no DataMember attribute, so data-contract serialization carries them only
        /// through the JS wrappers above. Sub-millisecond precision is lost on that round trip.
        /// </summary>
        public DateTime? SignedupOn { get; set; }
        public DateTime? SignedinOn { get; set; }

        /// <summary>
        /// SigninCount is a plain optional counter; nothing here updates it when SignedinOn
        /// changes.
        /// </summary>
        [XmlElement("signin_count")]
        [DataMember(IsRequired = false, Name = "signin_count")]
        public int? SigninCount { get; set; }


        /// <summary>
        /// In XML the roles appear as a roles element with one role child per RoleInfo. This
        /// DataMember omits IsRequired, but the default is false, so roles may also be absent.
        /// </summary>
        [XmlArray("roles")]
        [XmlArrayItem("role")]
        [DataMember(Name = "roles")]
        public RoleInfo[] Roles { get; set; }


        /// <summary>
        /// The signature settings that follow are independent optional values with snake_case wire
        /// names prefixed signature_.
        /// </summary>
        [XmlElement("signature_watermark_enabled")]
        [DataMember(IsRequired = false, Name = "signature_watermark_enabled")]
        public bool? SignatureWatermarkEnabled { get; set; }

        [XmlElement("signature_desktop_notifications")]
        [DataMember(IsRequired = false, Name = "signature_desktop_notifications")]
        public bool? SignatureDesktopNotifications { get; set; }

        /// <summary>
        /// WebhookNotificationRetries is an optional int that is stored and serialized as is.
        /// </summary>
        [XmlElement("webhook_notification_retries")]
        [DataMember(IsRequired = false, Name = "webhook_notification_retries")]
        public int? WebhookNotificationRetries { get; set; }

        /// <summary>
        /// The failed-recipient list is carried as one string, and this class does not split it.
        /// </summary>
        [XmlElement("webhook_notification_failed_recipients")]
        [DataMember(IsRequired = false, Name = "webhook_notification_failed_recipients")]
        public string WebhookNotificationFailedRecipients { get; set; }
        [XmlElement("signature_color")]
        [DataMember(IsRequired = false, Name = "signature_color")]
        public string SignatureColor { get; set; }

        [XmlElement("signature_save_field_changes_automatically")]
        [DataMember(IsRequired = false, Name = "signature_save_field_changes_automatically")]
        public bool? SignatureSaveFieldChangesAutomatically { get; set; }

        /// <summary>
        /// SignatureUseCustomEmailTemplates and the template strings below are separate properties.
        /// Setting the flag does not fill or clear the templates here.
        /// </summary>
        [XmlElement("signature_use_custom_email_templates")]
        [DataMember(IsRequired = false, Name = "signature_use_custom_email_templates")]
        public bool? SignatureUseCustomEmailTemplates { get; set; }

        /// <summary>
        /// Each envelope event has its own template string, sent under a matching
        /// signature_envelope_ wire name.
        /// </summary>
        [XmlElement("signature_envelope_sent_owner_template")]
        [DataMember(IsRequired = false, Name = "signature_envelope_sent_owner_template")]
        public string SignatureEnvelopeSentOwnerTemplate { get; set; }

        [XmlElement("signature_envelope_sent_other_template")]
        [DataMember(IsRequired = false, Name = "signature_envelope_sent_other_template")]
        public string SignatureEnvelopeSentOtherTemplate { get; set; }


        [XmlElement("signature_envelope_completed_template")]
        [DataMember(IsRequired = false, Name = "signature_envelope_completed_template")]
        public string SignatureEnvelopeCompletedTemplate { get; set; }

        [XmlElement("signature_envelope_signed_template")]
        [DataMember(IsRequired = false, Name = "signature_envelope_signed_template")]
        public string SignatureEnvelopeSignedTemplate { get; set; }

        [XmlElement("signature_envelope_declined_template")]
        [DataMember(IsRequired = false, Name = "signature_envelope_declined_template")]
        public string SignatureEnvelopeDeclinedTemplate { get; set; }
        [XmlElement("signature_envelope_failed_template")]
        [DataMember(IsRequired = false, Name = "signature_envelope_failed_template")]
        public string SignatureEnvelopeFailedTemplate { get; set; }

        [XmlElement("signature_envelope_cancelled_template")]
        [DataMember(IsRequired = false, Name = "signature_envelope_cancelled_template")]
        public string SignatureEnvelopeCancelledTemplate { get; set; }

        [XmlElement("signature_envelope_expired_template")]
        [DataMember(IsRequired = false, Name = "signature_envelope_expired_template")]
        public string SignatureEnvelopeExpiredTemplate { get; set; }

        [XmlElement("signature_envelope_step_expired_template")]
        [DataMember(IsRequired = false, Name = "signature_envelope_step_expired_template")]
        public string SignatureEnvelopeStepExpiredTemplate { get; set; }


        [XmlElement("signature_envelope_recipient_reminder_template")]
        [DataMember(IsRequired = false, Name = "signature_envelope_recipient_reminder_template")]
        public string SignatureEnvelopeRecipientReminderTemplate { get; set; }

        /// <summary>
        /// The form-signed template is the only form-level template; the rest belong to envelope
        /// events.
        /// </summary>
        [XmlElement("signature_form_signed_template")]
        [DataMember(IsRequired = false, Name = "signature_form_signed_template")]
        public string SignatureFormSignedTemplate { get; set; }

        /// <summary>
        /// The authentication requirements for forms and for envelopes are set separately, and each
        /// can be absent.
        /// </summary>
        [XmlElement("signature_form_require_user_auth_for_sign")]
        [DataMember(IsRequired = false, Name = "signature_form_require_user_auth_for_sign")]
        public bool? SignatureFormRequireUserAuthForSign { get; set; }

        [XmlElement("signature_form_request_user_auth_by_photo")]
        [DataMember(IsRequired = false, Name = "signature_form_request_user_auth_by_photo")]
        public bool? SignatureFormRequestUserAuthByPhoto { get; set; }

        [XmlElement("signature_form_require_user_identity_validation")]
        [DataMember(IsRequired = false, Name = "signature_form_require_user_identity_validation")]
        public bool? SignatureFormRequireUserIdentityValidation { get; set; }

        [XmlElement("signature_envelope_require_user_auth_for_sign")]
        [DataMember(IsRequired = false, Name = "signature_envelope_require_user_auth_for_sign")]
        public bool? SignatureEnvelopeRequireUserAuthForSign { get; set; }

        [XmlElement("signature_envelope_request_user_auth_by_photo")]
        [DataMember(IsRequired = false, Name = "signature_envelope_request_user_auth_by_photo")]
        public bool? SignatureEnvelopeRequestUserAuthByPhoto { get; set; }

        /// <summary>
        /// The uploaded, typed and comment options are each individually optional booleans.
        /// </summary>
        [XmlElement("signature_enable_uploaded_signature")]
        [DataMember(IsRequired = false, Name = "signature_enable_uploaded_signature")]
        public bool? SignatureEnableUploadedSignature { get; set; }

        [XmlElement("signature_enable_typed_signature")]
        [DataMember(IsRequired = false, Name = "signature_enable_typed_signature")]
        public bool? SignatureEnableTypedSignature { get; set; }

        [XmlElement("signature_enable_envelope_comment")]
        [DataMember(IsRequired = false, Name = "signature_enable_envelope_comment")]
        public bool? SignatureEnableEnvelopeComment { get; set; }

        [XmlElement("signature_enable_form_comment")]
        [DataMember(IsRequired = false, Name = "signature_enable_form_comment")]
        public bool? SignatureEnableFormComment { get; set; }

        /// <summary>
        /// This wire name is can_participan_download_form, which differs from the property name, so
        /// clients must use it as written.
        /// </summary>
        [XmlElement("can_participan_download_form")]
        [DataMember(IsRequired = false, Name = "can_participan_download_form")]
        public bool? CanParticipantDownloadForm { get; set; }

        [XmlElement("can_participant_print_form")]
        [DataMember(IsRequired = false, Name = "can_participant_print_form")]
        public bool? CanParticipantPrintForm { get; set; }

        [XmlElement("notify_form_owner_on_sign")]
        [DataMember(IsRequired = false, Name = "notify_form_owner_on_sign")]
        public bool? NotifyFormOwnerOnSign { get; set; }

        [XmlElement("attach_signed_form_document")]
        [DataMember(IsRequired = false, Name = "attach_signed_form_document")]
        public bool? AttachSignedFormDocument { get; set; }

        [XmlElement("show_participant_comment_in_signed_document")]
        [DataMember(IsRequired = false, Name = "show_participant_comment_in_signed_document")]
        public bool? ShowParticipantCommentInSignedDocument { get; set; }

        /// <summary>
        /// Unlike its boolean neighbours, FormsNotifyOtherOnSign is a string, so it carries text
        /// rather than an on/off value.
        /// </summary>
        [XmlElement("forms_notify_other_on_sign")]
        [DataMember(IsRequired = false, Name = "forms_notify_other_on_sign")]
        public string FormsNotifyOtherOnSign { get; set; }

        [XmlElement("form_document_parse_fields")]
        [DataMember(IsRequired = false, Name = "form_document_parse_fields")]
        public bool? FormDocumentParseFields { get; set; }

        /// <summary>
        /// The record's display name: the full name when either part is set, otherwise the
        /// inherited PrimaryEmail.
        /// </summary>
        public override string ToString()
        {
            // The + operator treats a null part as empty. FirstName Ann with LastName null gives
            // Ann followed by a space, and LastName Lee alone gives a leading space before Lee.
            return string.IsNullOrEmpty(FirstName) && string.IsNullOrEmpty(LastName)
                       ? PrimaryEmail : FirstName + " " + LastName;
        }
    }

    /// <summary>
    /// This is the password-change payload, with the data-contract name password. None of its
    /// members sets IsRequired, so each defaults to optional.
    /// </summary>
    [DataContract(Name = "password")]
    public class UserPasswordInfo
    {
        /// <summary>
        /// The old and new salts are separate elements, so a request can carry both values at once.
        /// </summary>
        [XmlElement("old_pswd_salt")]
        [DataMember(Name = "old_pswd_salt")]
        public string OldPasswordSalt { get; set; }

        /// <summary>
        /// NewPasswordSalt is exchanged as new_pswd_salt, alongside old_pswd_salt above and
        /// reset_token below.
        /// </summary>
        [XmlElement("new_pswd_salt")]
        [DataMember(Name = "new_pswd_salt")]
        public string NewPasswordSalt { get; set; }

        /// <summary>
        /// Gets or sets the reset token.
        /// </summary>
        /// <value>The reset token.</value>
        [XmlElement("reset_token")]
        [DataMember(Name = "reset_token")]
        public string ResetToken { get; set; }
    }
}
