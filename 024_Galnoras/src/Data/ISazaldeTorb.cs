/*
 * Declares a data context over the Entity Framework System.Data.Objects types. It has one
 * IObjectSet property per Galnoras.Data entity and generic helpers for queries, raw SQL, entity
 * keys, attaching and detaching, property loading and saving. Callers read and change data through
 * the sets, then call SaveChanges to persist. Because it extends IDisposable, whoever holds an
 * instance must dispose it when done.
 */
using System;
using System.Data.Objects;
using System.Data.Metadata.Edm;
using System.Linq.Expressions;
using System.Data;
using System.Data.Common;


namespace Galnoras.Data
{
	public interface ISazaldeTorb : IDisposable
    {
        
        /// <summary>
        /// Takes no input and returns nothing, so any setup it performs shows only as a side effect
        /// on the context.
        /// </summary>
        void Initialize();
        
        /// <summary>
        /// Each property exposes one typed entity set. IObjectSet is queryable with LINQ and offers
        /// AddObject, Attach, Detach and DeleteObject for changes.
        /// </summary>
        IObjectSet<Galnoras.Data.Notification> Notifications { get; }
        IObjectSet<Galnoras.Data.Account> Accounts { get; }
        IObjectSet<Galnoras.Data.AccountBalance> AccountBalances { get; }
        IObjectSet<Galnoras.Data.AccountBalanceRemaining> AccountBalanceRemainings { get; }
        IObjectSet<Galnoras.Data.SubscriptionPlan> SubscriptionPlans { get; }
        IObjectSet<Galnoras.Data.User> Users { get; }
        IObjectSet<Galnoras.Data.UserEmail> UserEmails { get; }
        IObjectSet<Galnoras.Data.UserEmbedKey> UserEmbedKeys { get; }
        IObjectSet<Galnoras.Data.HttpRequest> HttpRequests { get; }
        IObjectSet<Galnoras.Data.Referer> Referers { get; }
        IObjectSet<Galnoras.Data.SystemDocument> SystemDocuments { get; }
        IObjectSet<Galnoras.Data.FileSystemEntity> FileSystemEntities { get; }
        IObjectSet<Galnoras.Data.Folder> Folders { get; }
        IObjectSet<Galnoras.Data.Document> Documents { get; }
        IObjectSet<Galnoras.Data.DocumentVersion> DocumentVersions { get; }
        IObjectSet<Galnoras.Data.DocumentView> DocumentViews { get; }
        IObjectSet<Galnoras.Data.DocumentUser> DocumentUsers { get; }
        IObjectSet<Galnoras.Data.DocumentQuestionnaire> DocumentQuestionnaires { get; }
        IObjectSet<Galnoras.Data.DataSource> DataSources { get; }
        IObjectSet<Galnoras.Data.Job> Jobs { get; }
        IObjectSet<Galnoras.Data.JobDocument> JobDocuments { get; }
        IObjectSet<Galnoras.Data.JobError> JobErrors { get; }
        IObjectSet<Galnoras.Data.JobDocumentDataSource> JobDocumentDataSources { get; }
        /// <summary>
        /// This property and UserStoragePrefs keep their entity type's own name, unlike the plural
        /// names used for the other sets.
        /// </summary>
        IObjectSet<Galnoras.Data.StoragePreferences> StoragePreferences { get; }
        IObjectSet<Galnoras.Data.UserStoragePrefs> UserStoragePrefs { get; }
        IObjectSet<Galnoras.Data.ReportingJob> ReportingJobs { get; }
        IObjectSet<Galnoras.Data.Role> Roles { get; }
        IObjectSet<Galnoras.Data.Permission> Permissions { get; }
        IObjectSet<Galnoras.Data.UserPermission> UserPermissions { get; }
        IObjectSet<Galnoras.Data.AuthenticationToken> AuthenticationTokens { get; }
        IObjectSet<Galnoras.Data.Questionnaire> Questionnaires { get; }
        IObjectSet<Galnoras.Data.QuestionnaireCollector> QuestionnaireCollectors { get; }
        IObjectSet<Galnoras.Data.QuestionnaireCollectorStyle> QuestionnaireCollectorStyles { get; }
        IObjectSet<Galnoras.Data.QuestionnaireExecution> QuestionnaireExecutions { get; }
        IObjectSet<Galnoras.Data.Tag> Tags { get; }
        IObjectSet<Galnoras.Data.SignatureEnvelope> SignatureEnvelopes { get; }
        IObjectSet<Galnoras.Data.SignatureUserSignature> SignatureUserSignatures { get; }
        IObjectSet<Galnoras.Data.SignatureRole> SignatureRoles { get; }
        IObjectSet<Galnoras.Data.SignatureField> SignatureFields { get; }
        IObjectSet<Galnoras.Data.SignatureTemplate> SignatureTemplates { get; }
        IObjectSet<Galnoras.Data.AnnotationSession> AnnotationSessions { get; }
        IObjectSet<Galnoras.Data.AnnotationCollaborator> AnnotationCollaborators { get; }
        IObjectSet<Galnoras.Data.Annotation> Annotations { get; }
        IObjectSet<Galnoras.Data.AnnotationReply> AnnotationReplies { get; }
        IObjectSet<Galnoras.Data.AnnotationLayer> AnnotationLayers { get; }
        IObjectSet<Galnoras.Data.SignatureContact> SignatureContacts { get; }
        IObjectSet<Galnoras.Data.SignatureEnvelopeRecipient> SignatureEnvelopeRecipients { get; }
        IObjectSet<Galnoras.Data.SignatureEnvelopeField> SignatureEnvelopeFields { get; }
        IObjectSet<Galnoras.Data.SignatureEnvelopeFieldLocation> SignatureEnvelopeFieldLocations { get; }
        IObjectSet<Galnoras.Data.SignatureTemplateRecipient> SignatureTemplateRecipients { get; }
        IObjectSet<Galnoras.Data.SignatureEnvelopeDocument> SignatureEnvelopeDocuments { get; }
        IObjectSet<Galnoras.Data.SignatureContactIntegration> SignatureContactIntegrations { get; }
        IObjectSet<Galnoras.Data.SignaturePredefinedList> SignaturePredefinedLists { get; }
        IObjectSet<Galnoras.Data.SignatureEnvelopeAuditLog> SignatureEnvelopeAuditLogs { get; }
        IObjectSet<Galnoras.Data.SignatureForm> SignatureForms { get; }
        IObjectSet<Galnoras.Data.SignatureFormDocument> SignatureFormDocuments { get; }
        IObjectSet<Galnoras.Data.SignatureFormField> SignatureFormFields { get; }
        IObjectSet<Galnoras.Data.SignatureFormFieldLocation> SignatureFormFieldLocations { get; }
        IObjectSet<Galnoras.Data.SignatureFormParticipant> SignatureFormParticipants { get; }
        IObjectSet<Galnoras.Data.SignatureTemplateDocument> SignatureTemplateDocuments { get; }
        IObjectSet<Galnoras.Data.SignatureTemplateField> SignatureTemplateFields { get; }
        IObjectSet<Galnoras.Data.SignatureDocumentField> SignatureDocumentFields { get; }
        IObjectSet<Galnoras.Data.SignatureDocumentFieldLocation> SignatureDocumentFieldLocations { get; }
        IObjectSet<Galnoras.Data.SignatureSignDocument> SignatureSignDocuments { get; }
        IObjectSet<Galnoras.Data.SignatureFormAuditLog> SignatureFormAuditLogs { get; }
        IObjectSet<Galnoras.Data.SignatureEnvelopeTag> SignatureEnvelopeTags { get; }
        IObjectSet<Galnoras.Data.SignatureFormTag> SignatureFormTags { get; }
        IObjectSet<Galnoras.Data.SignatureTemplateTag> SignatureTemplateTags { get; }


        /// <summary>
        /// Generic counterpart of the named properties. The class constraint matches IObjectSet's
        /// own constraint on TEntity.
        /// </summary>
        IObjectSet<TEntity> CreateObjectSet<TEntity>() where TEntity : class;
        /// <summary>
        /// Takes query text plus ObjectParameter values. The returned ObjectQuery is deferred and
        /// reaches the store only when enumerated.
        /// </summary>
        ObjectQuery<TEntity> CreateQuery<TEntity>(string query, params ObjectParameter[] parameters);
        /// <summary>
        /// Returns an int rather than rows, and takes plain object parameters instead of
        /// ObjectParameter instances.
        /// </summary>
        int ExecuteQuery(string query, params object[] parameters);

        /// <summary>
        /// Fetches one entity by its EntityKey. The CreateEntityKey overloads below build that key
        /// from an id or an instance.
        /// </summary>
        TEntity GetEntityByKey<TEntity>(EntityKey key);
        /// <summary>
        /// Gives the entity set name for TEntity as a string, the form in which EntityKey and query
        /// text name a set.
        /// </summary>
        string GetEntitySetName<TEntity>();
        /// <summary>
        /// The decimal and Int64 overloads cover both id types in the model. An int id such as 42
        /// binds to the Int64 overload, because long converts implicitly to decimal but not the
        /// reverse, which makes long the better conversion.
        /// </summary>
        EntityKey CreateEntityKey<TEntity>(decimal id);
        EntityKey CreateEntityKey<TEntity>(Int64 id);
        /// <summary>
        /// Builds the key from an existing instance instead of a bare id.
        /// </summary>
        EntityKey CreateEntityKey<TEntity>(TEntity entity);
        /// <summary>
        /// The target set is passed explicitly together with the entity.
        /// </summary>
        void AttachTo<TEntity>(IObjectSet<TEntity> collection, TEntity entity) where TEntity : class;
        void Detach<TEntity>(TEntity entity) where TEntity : class;
        /// <summary>
        /// Has no RefreshMode parameter, so which side wins on a conflict is fixed by the
        /// implementing class.
        /// </summary>
        void Refresh<TEntity>(TEntity entity);
        /// <summary>
        /// The selector names the navigation property to load, for example e =&gt; e.Owner.
        /// </summary>
        void LoadProperty<TEntity>(TEntity entity, Expression<Func<TEntity, object>> selector);
        /// <summary>
        /// The MergeOption value decides how loaded values combine with already tracked ones:
        /// AppendOnly, OverwriteChanges, PreserveChanges or NoTracking.
        /// </summary>
        void LoadProperty<TEntity>(TEntity entity, Expression<Func<TEntity, object>> selector, MergeOption mergeOption);
        /// <summary>
        /// Mirrors ObjectContext.DetectChanges, which makes the state manager notice edits made to
        /// POCO entities that lack change-tracking proxies.
        /// </summary>
        void DetectChanges();
        /// <summary>
        /// Persists pending changes and returns an int count.
        /// </summary>
        int SaveChanges();

        /// <summary>
        /// Materializes native store query rows into T. An ObjectResult can be enumerated only
        /// once, so copy it to a list before iterating it twice.
        /// </summary>
        ObjectResult<T> ExecuteStoreQuery<T>(string query, params object[] parameters);
    }
}
