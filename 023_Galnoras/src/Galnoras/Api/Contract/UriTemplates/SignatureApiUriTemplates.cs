/*
 * Route templates for the signature endpoint, covering envelopes, templates, forms, signatures,
 * contacts, fields, lists and email templates, grouped into regions by HTTP verb. Every constant
 * whose name starts with Public omits the {userId} segment, and every other constant starts with
 * it. BuildUriTemplate and BuildPublicUriTemplate differ only in the numeric key used to fetch
 * their format string. Both pass the slash-trimmed EndpointAddress as argument 0 and the
 * slash-trimmed template as argument 1.
 */
namespace Galnoras.Api.Contract.UriTemplates
{
    public static class SignatureApiUriTemplates
    {
        /// <summary>
        /// Both builders pass this value through Trim('/'), so a leading or trailing slash added
        /// here would not change the built template.
        /// </summary>
        public const string EndpointAddress = "signature";

        #region Get Request

        /// <summary>
        /// Query keys and variable names differ throughout this class: here the key is id, bound to
        /// roleGuid or fieldGuid. Callers write the key on the left, and the template binds its
        /// value to the name in braces.
        /// </summary>
        public const string GetRoles = "{userId}/roles?id={roleGuid}";
        public const string GetFields = "{userId}/fields?id={fieldGuid}";
        /// <summary>
        /// The document key is bound to originalDocumentMD5 and the recipient key to
        /// recipientEmail. records and page carry paging, and the remaining keys filter by status,
        /// date, name and tag.
        /// </summary>
        public const string GetEnvelopes = "{userId}/envelopes?statusId={statusId}&records={records}&page={page}&document={originalDocumentMD5}&recipient={recipientEmail}&date={date}&name={name}&tag={tag}";
        /// <summary>
        /// The literal recipient sits where GetEnvelope has {envelopeGuid}. The literal resources
        /// in GetEnvelopeResources takes the same position.
        /// </summary>
        public const string GetRecipientEnvelopes = "{userId}/envelopes/recipient?statusId={statusId}&records={records}&page={page}";
        /// <summary>
        /// GetEnvelope and Envelope hold identical text. So do GetTemplate and Template, and
        /// GetForm, Form and DeleteForm.
        /// </summary>
        public const string GetEnvelope = "{userId}/envelopes/{envelopeGuid}";
        /// <summary>
        /// Public routes reach an envelope through a recipientGuid instead of the owner's userId.
        /// </summary>
        public const string PublicGetEnvelope = "envelopes/{envelopeGuid}/recipient/{recipientGuid}";
        public const string GetEnvelopeRecipients = "{userId}/envelopes/{envelopeGuid}/recipients";
        public const string PublicGetEnvelopeRecipients = "envelopes/{envelopeGuid}/recipients";
        public const string GetEnvelopeDocuments = "{userId}/envelopes/{envelopeGuid}/documents";
        public const string PublicGetEnvelopeDocuments = "envelopes/{envelopeGuid}/recipient/{recipientGuid}/documents";
        public const string GetEnvelopeResources = "{userId}/envelopes/resources?statusIds={statusIds}";
        public const string GetFormResources = "{userId}/forms/resources?statusIds={statusIds}";
        /// <summary>
        /// The singular document plus a GUID names one signed file. GetSignedEnvelopeDocuments adds
        /// the literal get after documents, so its text differs from GetEnvelopeDocuments.
        /// </summary>
        public const string GetSignedEnvelopeDocument = "{userId}/envelopes/{envelopeGuid}/document/{documentGuid}";
        public const string GetSignedEnvelopeDocuments = "{userId}/envelopes/{envelopeGuid}/documents/get";
        public const string PublicGetSignedEnvelopeDocuments = "envelopes/{envelopeGuid}/recipient/{recipientGuid}/documents/get";
        /// <summary>
        /// The private field query filters by document, recipient and field. The public variant
        /// below has no field filter.
        /// </summary>
        public const string GetEnvelopeFields = "{userId}/envelopes/{envelopeGuid}/fields?document={documentGuid}&recipient={recipientGuid}&field={fieldGuid}";
        public const string PublicGetEnvelopeFields = "envelopes/{envelopeGuid}/fields?document={documentGuid}&recipient={recipientGuid}";
        /// <summary>
        /// The field is addressed entirely by path segments, in the order envelope, recipient,
        /// field.
        /// </summary>
        public const string PublicGetEnvelopeFieldData = "envelopes/{envelopeGuid}/fields/recipient/{recipientGuid}/field/{fieldGuid}";
        /// <summary>
        /// documentGuid, recipientName, name and tag filter the template list, and records and page
        /// page it.
        /// </summary>
        public const string GetTemplates = "{userId}/templates?records={records}&page={page}&documentGuid={documentGuid}&recipientName={recipientName}&name={name}&tag={tag}";
        public const string GetTemplate = "{userId}/templates/{templateGuid}";
        public const string GetTemplateRecipients = "{userId}/templates/{templateGuid}/recipients";
        public const string GetTemplateDocuments = "{userId}/templates/{templateGuid}/documents";
        public const string GetTemplateFields = "{userId}/templates/{templateGuid}/fields?document={documentGuid}&recipient={recipientGuid}&field={fieldGuid}";
        public const string GetTemplateResources = "{userId}/templates/resources";
        public const string GetSignatures = "{userId}/signatures?records={records}&page={page}&name={name}";
        public const string GetContacts = "{userId}/contacts?firstName={firstName}&lastName={lastName}&email={email}&records={records}&page={page}&useAnd={useAnd}";
        public const string GetPredefinedLists = "{userId}/lists";
        public const string GetEnvelopeAuditLogs = "{userId}/envelopes/{envelopeGuid}/logs";
        public const string GetFormAuditLogs = "{userId}/forms/{formGuid}/logs";
        public const string GetFormDocuments = "{userId}/forms/{formGuid}/documents";
        public const string GetFormFields = "{userId}/forms/{formGuid}/fields?field={fieldGuid}";
        public const string GetFormDocumentFields = "{userId}/forms/{formGuid}/documents/{documentGuid}/fields?field={fieldGuid}";
        public const string GetForm = "{userId}/forms/{formGuid}";
        /// <summary>
        /// Uses the same query keys as GetEnvelopes, minus recipient.
        /// </summary>
        public const string GetForms = "{userId}/forms?statusId={statusId}&records={records}&page={page}&document={originalDocumentMD5}&date={date}&name={name}&tag={tag}";
        public const string PublicGetForm = "forms/{formGuid}";
        public const string PublicGetFormDocuments = "forms/{formGuid}/documents";
        /// <summary>
        /// Public form routes identify the signer as a participant, whereas envelope routes use a
        /// recipient.
        /// </summary>
        public const string PublicGetFormFields = "forms/{formGuid}/fields?document={documentGuid}&participant={participantGuid}";
        public const string PublicGetSignedFormDocuments = "forms/{formGuid}/participant/{participantGuid}/documents/get";
        public const string PublicGetFormParticipant = "forms/{formGuid}/participants/{participantGuid}";
        public const string GetFormParticipants = "{userId}/forms/{formGuid}/participants";
        public const string GetSignedFormDocuments = "{userId}/forms/{formGuid}/documents/get";
        /// <summary>
        /// Status lookups are keyed by jobGuid under the documents segment, not by a document GUID.
        /// </summary>
        public const string GetSignDocumentStatus = "{userId}/documents/{jobGuid}/status";
        public const string PublicGetSignDocumentStatus = "documents/{jobGuid}/status";
        public const string PublicGetDocumentFields = "documents/{documentGuid}/fields";
        /// <summary>
        /// templateType is a path segment, and the literal default ends this public route.
        /// GetUserEmailTemplate ends at templateType instead.
        /// </summary>
        public const string PublicGetDefaultEmailTemplate = "email-template/{templateType}/default";
        public const string GetUserEmailTemplate = "{userId}/email-template/{templateType}";
        public const string PublicValidateFormParticipant = "forms/{formGuid}/participant/{participantGuid}/validationCode/{validationCode}";
        /// <summary>
        /// Has the same shape as PublicValidateFormParticipant, with the literal resent in the
        /// position of the validation code.
        /// </summary>
        public const string PublicFormParticipantResentValidationCode = "forms/{formGuid}/participant/{participantGuid}/validationCode/resent";

        #endregion



        #region Post Request

        /// <summary>
        /// CreateEnvelope uses the singular envelope segment, while Envelope and the other item
        /// routes use envelopes. The source ids arrive as the query keys templateId, envelopeId and
        /// documentId, bound to Guid-named variables.
        /// </summary>
        public const string CreateEnvelope = "{userId}/envelope?name={name}&templateId={templateGuid}&envelopeId={envelopeGuid}&documentId={documentGuid}&parseFields={parseFields}";
        /// <summary>
        /// Addresses one existing envelope. The string carries no HTTP method, so the verb used
        /// with it is not fixed here.
        /// </summary>
        public const string Envelope = "{userId}/envelopes/{envelopeGuid}";
        /// <summary>
        /// Recipient identity, role and order travel as query values, with the lower-case keys
        /// firstname and lastname bound to camelCase variables.
        /// </summary>
        public const string AddEnvelopeRecipient = "{userId}/envelopes/{envelopeGuid}/recipient?email={recipientEmail}&firstname={recipientFirstName}&lastname={recipientLastName}&role={roleGuid}&order={order}";
        public const string EnvelopeRecipient = "{userId}/envelopes/{envelopeGuid}/recipients/{recipientGuid}";
        /// <summary>
        /// parseFields and order are query values. AddTemplateDocument and AddFormDocument take the
        /// same pair.
        /// </summary>
        public const string AddEnvelopeDocument = "{userId}/envelopes/{envelopeGuid}/document/{documentGuid}?parseFields={parseFields}&order={order}";
        public const string EnvelopeDocument = "{userId}/envelopes/{envelopeGuid}/documents/{documentGuid}";
        /// <summary>
        /// Adding a field needs four ids in path order: envelope, document, recipient, field.
        /// AssignEnvelopeField omits the recipient.
        /// </summary>
        public const string AddEnvelopeField = "{userId}/envelopes/{envelopeGuid}/documents/{documentGuid}/recipient/{recipientGuid}/field/{fieldGuid}";
        public const string EnvelopeField = "{userId}/envelopes/{envelopeGuid}/fields/{fieldGuid}";
        public const string AssignEnvelopeField = "{userId}/envelopes/{envelopeGuid}/documents/{documentGuid}/field/{fieldGuid}";
        /// <summary>
        /// A location is reached through its field. EnvelopeFieldLocationModify adds the document
        /// and recipient in front of the field.
        /// </summary>
        public const string EnvelopeFieldLocation = "{userId}/envelopes/{envelopeGuid}/fields/{fieldGuid}/locations/{locationGuid}";
        public const string EnvelopeFieldLocationModify = "{userId}/envelopes/{envelopeGuid}/documents/{documentGuid}/recipient/{recipientGuid}/fields/{fieldGuid}/locations/{locationGuid}";
        /// <summary>
        /// Same path as EnvelopeFieldLocationModify plus an order query value. The template section
        /// has no such order variant.
        /// </summary>
        public const string EnvelopeFieldLocationModifyOrder = "{userId}/envelopes/{envelopeGuid}/documents/{documentGuid}/recipient/{recipientGuid}/fields/{fieldGuid}/locations/{locationGuid}?order={order}";
        /// <summary>
        /// Unlike CreateEnvelope, the only source ids are templateId and envelopeId, with no
        /// documentId or parseFields.
        /// </summary>
        public const string CreateTemplate = "{userId}/template?name={name}&templateId={templateGuid}&envelopeId={envelopeGuid}";
        public const string Template = "{userId}/templates/{templateGuid}";
        /// <summary>
        /// Template recipients are identified by nickname and role, without the email and name keys
        /// that envelope recipients take.
        /// </summary>
        public const string AddTemplateRecipient = "{userId}/templates/{templateGuid}/recipient?nickname={nickname}&role={roleGuid}&order={order}";
        public const string TemplateRecipient = "{userId}/templates/{templateGuid}/recipients/{recipientGuid}";
        public const string AddTemplateDocument = "{userId}/templates/{templateGuid}/document/{documentGuid}?parseFields={parseFields}&order={order}";
        public const string TemplateDocument = "{userId}/templates/{templateGuid}/documents/{documentGuid}";
        public const string AddTemplateField = "{userId}/templates/{templateGuid}/documents/{documentGuid}/recipient/{recipientGuid}/field/{fieldGuid}";
        public const string TemplateField = "{userId}/templates/{templateGuid}/fields/{fieldGuid}";
        public const string AssignTemplateField = "{userId}/templates/{templateGuid}/documents/{documentGuid}/field/{fieldGuid}";
        public const string TemplateFieldLocation = "{userId}/templates/{templateGuid}/fields/{fieldGuid}/locations/{locationGuid}";
        public const string TemplateFieldLocationModify = "{userId}/templates/{templateGuid}/documents/{documentGuid}/recipient/{recipientGuid}/fields/{fieldGuid}/locations/{locationGuid}";
        /// <summary>
        /// Both signature create and modify routes use the singular signature segment, while the
        /// list and delete routes use signatures.
        /// </summary>
        public const string CreateSignature = "{userId}/signature?name={name}";
        public const string ModifySignature = "{userId}/signature/{signatureGuid}";
        /// <summary>
        /// The new recipient is named by email, first name and last name in the query.
        /// </summary>
        public const string DelegateEnvelopeRecipient = "{userId}/envelopes/{envelopeGuid}/recipient/{recipientGuid}/delegate?email={recipientEmail}&firstname={recipientFirstName}&lastname={recipientLastName}";
        /// <summary>
        /// AddContact targets the singular contact segment and ImportContacts the plural contacts.
        /// Contact addresses one contact by GUID.
        /// </summary>
        public const string AddContact = "{userId}/contact";
        public const string ImportContacts = "{userId}/contacts";
        public const string Contact = "{userId}/contacts/{contactGuid}";
        public const string CreateField = "{userId}/field";
        public const string Field = "{userId}/fields/{fieldGuid}";
        public const string AddContactIntegration = "{userId}/integration";
        public const string AddPredefinedList = "{userId}/list";
        /// <summary>
        /// Takes templateId, assemblyId and formId query values, bound to templateGuid,
        /// assemblyGuid and formGuid.
        /// </summary>
        public const string CreateForm = "{userId}/form?name={name}&templateId={templateGuid}&assemblyId={assemblyGuid}&formId={formGuid}";
        public const string Form = "{userId}/forms/{formGuid}";
        /// <summary>
        /// SignDocument is keyed by the user, and PublicSignDocument by a document GUID.
        /// PublicVerifyDocument is a single literal segment with no variables.
        /// </summary>
        public const string SignDocument = "{userId}/sign";
        public const string PublicSignDocument = "documents/{documentGuid}/sign";
        public const string PublicVerifyDocument = "verify";
        /// <summary>
        /// Unlike envelope and template fields, form fields are added without a recipient segment.
        /// </summary>
        public const string AddFormField = "{userId}/forms/{formGuid}/documents/{documentGuid}/field/{fieldGuid}";
        public const string UpdateFormFromTemplate = "{userId}/forms/{formGuid}/templates/{templateGuid}";
        public const string FormField = "{userId}/forms/{formGuid}/fields/{fieldGuid}";
        public const string FormFieldLocation = "{userId}/forms/{formGuid}/fields/{fieldGuid}/locations/{locationGuid}";
        /// <summary>
        /// Has no recipient segment, unlike EnvelopeFieldLocationModify and
        /// TemplateFieldLocationModify.
        /// </summary>
        public const string FormFieldLocationModify = "{userId}/forms/{formGuid}/documents/{documentGuid}/fields/{fieldGuid}/locations/{locationGuid}";
        public const string AddFormDocument = "{userId}/forms/{formGuid}/document/{documentGuid}?parseFields={parseFields}&order={order}";
        public const string FormDocument = "{userId}/forms/{formGuid}/documents/{documentGuid}";

        #endregion

        #region Put Request

        /// <summary>
        /// Reuses the GetEnvelope path with the new name as the name query value. RenameForm uses
        /// the key new_name, and the document renames use newName.
        /// </summary>
        public const string RenameEnvelope = "{userId}/envelopes/{envelopeGuid}?name={name}";
        /// <summary>
        /// Each envelope state change is a literal action segment after the envelope GUID. The
        /// hyphen in resend-notification stays part of the URL.
        /// </summary>
        public const string ArchiveEnvelope = "{userId}/envelopes/{envelopeGuid}/archive";
        public const string RestartExpiredEnvelope = "{userId}/envelopes/{envelopeGuid}/restart";
        public const string SendEnvelope = "{userId}/envelopes/{envelopeGuid}/send";
        public const string CancelEnvelope = "{userId}/envelopes/{envelopeGuid}/cancel";
        public const string RetrySignEnvelope = "{userId}/envelopes/{envelopeGuid}/retry";
        public const string ResendEnvelopeEmailNotification = "{userId}/envelopes/{envelopeGuid}/resend-notification";
        /// <summary>
        /// Uses the same query keys as AddEnvelopeRecipient, applied to an existing recipient named
        /// in the path.
        /// </summary>
        public const string ModifyEnvelopeRecipient = "{userId}/envelopes/{envelopeGuid}/recipient/{recipientGuid}?email={recipientEmail}&firstname={recipientFirstName}&lastname={recipientLastName}&role={roleGuid}&order={order}";
        public const string ModifyTemplateRecipient = "{userId}/templates/{templateGuid}/recipient/{recipientGuid}?nickname={nickname}&role={roleGuid}&order={order}";
        /// <summary>
        /// The private fill route passes signatureId, bound to signatureGuid. The public route
        /// below has the same path after userId, but no query.
        /// </summary>
        public const string FillEnvelopeField = "{userId}/envelopes/{envelopeGuid}/documents/{documentGuid}/recipient/{recipientGuid}/field/{fieldGuid}?signatureId={signatureGuid}";
        public const string PublicFillEnvelopeField = "envelopes/{envelopeGuid}/documents/{documentGuid}/recipient/{recipientGuid}/field/{fieldGuid}";
        /// <summary>
        /// Sign and decline act on one recipient of an envelope. The public sign route drops only
        /// the userId.
        /// </summary>
        public const string SignEnvelope = "{userId}/envelopes/{envelopeGuid}/recipient/{recipientGuid}/sign";
        public const string PublicSignEnvelope = "envelopes/{envelopeGuid}/recipient/{recipientGuid}/sign";
        public const string DeclineEnvelope = "{userId}/envelopes/{envelopeGuid}/recipient/{recipientGuid}/decline";
        public const string RenameTemplate = "{userId}/templates/{templateGuid}?name={name}";
        public const string ModifyEnvelopeField = "{userId}/envelopes/{envelopeGuid}/documents/{documentGuid}/recipientGuid/{recipientGuid}/field/{fieldGuid}";
        public const string ModifyTemplateField = "{userId}/templates/{templateGuid}/documents/{documentGuid}/recipientGuid/{recipientGuid}/field/{fieldGuid}";
        public const string ModifyFormField = "{userId}/forms/{formGuid}/documents/{documentGuid}/field/{fieldGuid}";
        public const string RenameForm = "{userId}/forms/{formGuid}?new_name={name}";
        public const string PublishForm = "{userId}/forms/{formGuid}/publish";
        public const string CompleteForm = "{userId}/forms/{formGuid}/complete";
        public const string ArchiveForm = "{userId}/forms/{formGuid}/archive";
        public const string PublicFillForm = "forms/{formGuid}/fill";
        /// <summary>
        /// Public field filling and signing carry participantAuthSignature, bound to authSignature.
        /// PublicSignForm also passes the participant name. PublicFillForm carries neither.
        /// </summary>
        public const string PublicFillFormField = "forms/{formGuid}/documents/{documentGuid}/participant/{participantGuid}/field/{fieldGuid}?participantAuthSignature={authSignature}";
        public const string PublicSignForm = "forms/{formGuid}/participant/{participantGuid}/sign?name={participantName}&participantAuthSignature={authSignature}";
        /// <summary>
        /// The participant's new address travels as the email query value.
        /// </summary>
        public const string PublicModifyFormParticipant = "forms/{formGuid}/participant/{participantGuid}?email={participantEmail}";
        public const string RenameEnvelopeDocument = "{userId}/envelopes/{envelopeGuid}/document/{documentGuid}?newName={newName}";
        public const string RenameTemplateDocument = "{userId}/templates/{templateGuid}/document/{documentGuid}?newName={newName}";
        public const string RenameFormDocument = "{userId}/forms/{formGuid}/document/{documentGuid}?newName={newName}";
        /// <summary>
        /// Shares the path of RenameFormDocument, without the newName query.
        /// </summary>
        public const string ModifyFormDocument = "{userId}/forms/{formGuid}/document/{documentGuid}";
        /// <summary>
        /// Mirrors UpdateFormFromTemplate: the target GUID, then templates, then the template GUID.
        /// </summary>
        public const string UpdateEnvelopeFromTemplate = "{userId}/envelopes/{envelopeGuid}/templates/{templateGuid}";

        #endregion

        #region Delete Request

        /// <summary>
        /// Deletes use the plural collection segments signatures, contacts, lists and forms, with
        /// one GUID each.
        /// </summary>
        public const string DeleteSignature = "{userId}/signatures/{signatureGuid}";
        public const string DeleteContact = "{userId}/contacts/{contactGuid}";
        public const string DeletePredefinedList = "{userId}/lists/{listGuid}";
        public const string DeleteForm = "{userId}/forms/{formGuid}";

        #endregion

        /// <summary>
        /// Builder
        /// </summary>
        public static string BuildUriTemplate(string template)
        {
            // The numeric key selects the format string. Braces such as {userId} survive because
            // they are arguments to string.Format, not part of the format itself. Trim('/') strips
            // slashes only at the ends, so "/envelopes/{envelopeGuid}/" becomes
            // "envelopes/{envelopeGuid}". A null template throws NullReferenceException at Trim.
            string urlFormat = StringResolver.DecodeString(-573984049);
            return string.Format(urlFormat, EndpointAddress.Trim('/'), template.Trim('/'));
        }

        /// <summary>
        /// PublicBuilder
        /// </summary>
        public static string BuildPublicUriTemplate(string template)
        {
            // Same steps as BuildUriTemplate with a different numeric key, so the two results
            // differ only in what that format string holds.
            string urlFormat = StringResolver.DecodeString(-573984248);
            return string.Format(urlFormat, EndpointAddress.Trim('/'), template.Trim('/'));
        }
    }
}
