/*
 * Data-access contract shaped like an Entity Framework ObjectContext: one IObjectSet property per
 * mapped entity type, plus generic helpers for ad hoc sets, queries, raw commands, entity keys,
 * tracking and saving. Callers read through the sets and stage changes on them, then persist those
 * changes with SaveChanges. Loading related data is explicit through LoadProperty, and keys built
 * by CreateEntityKey feed GetEntityByKey. Being IDisposable, each instance should be disposed once
 * its work is done.
 */
namespace Galnoras.Data
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.Objects;
    using System.Linq.Expressions;

    public interface IWelletraDb : IDisposable
    {
        void Initialize();

        /// <summary>
        /// Each IObjectSet below can be queried with LINQ and stages inserts, attaches and deletes
        /// through AddObject, Attach and DeleteObject until SaveChanges runs.
        /// </summary>
        IObjectSet<Notification> Notifications { get; }

        IObjectSet<Account> Accounts { get; }

        IObjectSet<AccountBalance> AccountBalances { get; }

        IObjectSet<AccountBalanceRemaining> AccountBalanceRemainings { get; }

        IObjectSet<SubscriptionPlan> SubscriptionPlans { get; }

        IObjectSet<User> Users { get; }
        
        IObjectSet<UserEmail> UserEmails { get; }
        
        IObjectSet<UserEmbedKey> UserEmbedKeys { get; }
        
        IObjectSet<HttpRequest> HttpRequests { get; }
        IObjectSet<Referer> Referers { get; }

        IObjectSet<SystemDocument> SystemDocuments { get; }
        
        IObjectSet<FileSystemEntity> FileSystemEntities { get; }
        
        IObjectSet<Folder> Folders { get; }
        
        IObjectSet<Document> Documents { get; }
        
        IObjectSet<DocumentVersion> DocumentVersions { get; }
        
        IObjectSet<DocumentView> DocumentViews { get; }
        
        IObjectSet<DocumentUser> DocumentUsers { get; }
        
        IObjectSet<DocumentQuestionnaire> DocumentQuestionnaires { get; }

        IObjectSet<DataSource> DataSources { get; }
        
        IObjectSet<Job> Jobs { get; }
        
        IObjectSet<JobDocument> JobDocuments { get; }
        
        IObjectSet<JobError> JobErrors { get; }
        
        IObjectSet<JobDocumentDataSource> JobDocumentDataSources { get; }

        IObjectSet<StoragePreferences> StoragePreferences { get; }
        
        IObjectSet<UserStoragePrefs> UserStoragePrefs { get; }

        IObjectSet<ReportingJob> ReportingJobs { get; }
        
        IObjectSet<Role> Roles { get; }
        
        IObjectSet<Permission> Permissions { get; }
        
        IObjectSet<UserPermission> UserPermissions { get; }

        IObjectSet<AuthenticationToken> AuthenticationTokens { get; }

        IObjectSet<Questionnaire> Questionnaires { get; }
        
        IObjectSet<QuestionnaireCollector> QuestionnaireCollectors { get; }
        
        IObjectSet<QuestionnaireCollectorStyle> QuestionnaireCollectorStyles { get; }
        
        IObjectSet<QuestionnaireExecution> QuestionnaireExecutions { get; }

        IObjectSet<Tag> Tags { get; }

        IObjectSet<SignatureEnvelope> SignatureEnvelopes { get; }
        
        IObjectSet<SignatureUserSignature> SignatureUserSignatures { get; }
        
        IObjectSet<SignatureRole> SignatureRoles { get; }
        
        IObjectSet<SignatureField> SignatureFields { get; }
        
        IObjectSet<SignatureTemplate> SignatureTemplates { get; }

        IObjectSet<AnnotationSession> AnnotationSessions { get; }
        IObjectSet<AnnotationCollaborator> AnnotationCollaborators { get; }
        IObjectSet<Annotation> Annotations { get; }
        IObjectSet<AnnotationReply> AnnotationReplies { get; }
        IObjectSet<AnnotationLayer> AnnotationLayers { get; }

        IObjectSet<SignatureContact> SignatureContacts { get; }
        
        IObjectSet<SignatureEnvelopeRecipient> SignatureEnvelopeRecipients { get; }
        
        IObjectSet<SignatureEnvelopeField> SignatureEnvelopeFields { get; }
        
        IObjectSet<SignatureEnvelopeFieldLocation> SignatureEnvelopeFieldLocations { get; }
        
        IObjectSet<SignatureTemplateRecipient> SignatureTemplateRecipients { get; }
        
        IObjectSet<SignatureEnvelopeDocument> SignatureEnvelopeDocuments { get; }
        
        IObjectSet<SignatureContactIntegration> SignatureContactIntegrations { get; }
        
        IObjectSet<SignaturePredefinedList> SignaturePredefinedLists { get; }
        
        IObjectSet<SignatureEnvelopeAuditLog> SignatureEnvelopeAuditLogs { get; }

        IObjectSet<SignatureForm> SignatureForms { get; }
        IObjectSet<SignatureFormDocument> SignatureFormDocuments { get; }
        IObjectSet<SignatureFormField> SignatureFormFields { get; }
        IObjectSet<SignatureFormFieldLocation> SignatureFormFieldLocations { get; }
        IObjectSet<SignatureFormParticipant> SignatureFormParticipants { get; }

        IObjectSet<SignatureTemplateDocument> SignatureTemplateDocuments { get; }
        IObjectSet<SignatureTemplateField> SignatureTemplateFields { get; }

        IObjectSet<SignatureDocumentField> SignatureDocumentFields { get; }
        IObjectSet<SignatureDocumentFieldLocation> SignatureDocumentFieldLocations { get; }

        IObjectSet<SignatureSignDocument> SignatureSignDocuments { get; }
        
        IObjectSet<SignatureFormAuditLog> SignatureFormAuditLogs { get; }

        IObjectSet<SignatureEnvelopeTag> SignatureEnvelopeTags { get; }

        IObjectSet<SignatureFormTag> SignatureFormTags { get; }

        IObjectSet<SignatureTemplateTag> SignatureTemplateTags { get; }

        /// <summary>
        /// Returns a set for any reference-type entity, including types that have no named property
        /// here.
        /// </summary>
        IObjectSet<TEntity> CreateObjectSet<TEntity>() where TEntity : class;

        /// <summary>
        /// Builds an ObjectQuery from query text; it runs only when enumerated, and each
        /// ObjectParameter supplies a named parameter used in that text.
        /// </summary>
        ObjectQuery<TEntity> CreateQuery<TEntity>(string query, params ObjectParameter[] parameters);

        /// <summary>
        /// Runs a command with the given parameters and returns an int result.
        /// </summary>
        int ExecuteQuery(string query, params object[] parameters);

        /// <summary>
        /// Resolves one entity from an EntityKey, such as one produced by CreateEntityKey.
        /// </summary>
        TEntity GetEntityByKey<TEntity>(EntityKey key);

        /// <summary>
        /// Name of the entity set that holds TEntity.
        /// </summary>
        string GetEntitySetName<TEntity>();

        /// <summary>
        /// Builds a key for TEntity; the decimal and long overloads take a bare id, while the third
        /// reads the key from an existing entity.
        /// </summary>
        EntityKey CreateEntityKey<TEntity>(decimal id);
        
        EntityKey CreateEntityKey<TEntity>(long id);
        
        EntityKey CreateEntityKey<TEntity>(TEntity entity);

        /// <summary>
        /// Attaches the entity to the given set so the context tracks it; TEntity must be a
        /// reference type.
        /// </summary>
        void AttachTo<TEntity>(IObjectSet<TEntity> collection, TEntity entity) where TEntity : class;

        void Detach<TEntity>(TEntity entity) where TEntity : class;

        void Refresh<TEntity>(TEntity entity);

        /// <summary>
        /// The selector is a lambda naming the property to load; the overload below adds a
        /// MergeOption that decides how loaded values combine with tracked ones.
        /// </summary>
        void LoadProperty<TEntity>(TEntity entity, Expression<Func<TEntity, object>> selector);

        void LoadProperty<TEntity>(TEntity entity, Expression<Func<TEntity, object>> selector, MergeOption mergeOption);

        void DetectChanges();

        /// <summary>
        /// Persists the staged changes and returns an int count.
        /// </summary>
        int SaveChanges();

        /// <summary>
        /// Runs a store query and materializes T results; the returned ObjectResult can be
        /// enumerated only once.
        /// </summary>
        ObjectResult<T> ExecuteStoreQuery<T>(string query, params object[] parameters);
    }
}
