namespace Galnoras.Data
{


    /// <summary>
    /// Represents monthly system statistics entity.
    /// </summary>
    public class MonthlySystemStatistics
    {
        /// <summary>
        /// Gets or sets statistics year.
        /// </summary>
        /// <value>Totals for the year.</value>
        public int Year { get; set; }
        
        /// <summary>
        /// Gets or sets statistics month.
        /// </summary>
        /// <value>Totals for the month.</value>
        public int Month { get; set; }
        
        /// <summary>
        /// Gets or sets total users.
        /// </summary>
        /// <value>Total users.</value>
        public int? TotalUsers { get; set; }
        
        /// <summary>
        /// Gets or sets total documents.
        /// </summary>
        /// <value>Total documents.</value>
        public int? TotalDocuments { get; set; }
        
        /// <summary>
        /// Gets or sets total viewed documents.
        /// </summary>
        /// <value>Total viewed documents.</value>
        public int? TotalViewedDocuments { get; set; }
        
        /// <summary>
        /// Gets or sets total converted documents.
        /// </summary>
        /// <value>Total converted documents.</value>
        public int? TotalConvertedDocuments { get; set; }
        
        /// <summary>
        /// Gets or sets total assembled documents.
        /// </summary>
        /// <value>Total assembled documents.</value>
        public int? TotalAssembledDocuments { get; set; }
        
        /// <summary>
        /// Gets or sets total shared documents.
        /// </summary>
        /// <value>Total shared documents.</value>
        public int? TotalSharedDocuments { get; set; }
        
        /// <summary>
        /// Gets or sets total shared folders.
        /// </summary>
        /// <value>Total shared folders.</value>
        public int? TotalSharedFolders { get; set; }
        
        /// <summary>
        /// Gets or sets total envelopes.
        /// </summary>
        /// <value>Total envelopes.</value>
        public int? TotalEnvelopes { get; set; }
        
        /// <summary>
        /// Gets or sets total signed envelopes.
        /// </summary>
        /// <value>Total signed envelopes.</value>
        public int? TotalSignedEnvelopes { get; set; }
        
        /// <summary>
        /// Gets or sets total compared documents.
        /// </summary>
        /// <value>Total compared documents.</value>
        public int? TotalComparedDocuments { get; set; }

        /// <summary>
        /// Gets or sets total annotated documents.
        /// </summary>
        /// <value>Total annotated documents.</value>
        public int? TotalAnnotatedDocuments { get; set; }
        
        /// <summary>
        /// Gets or sets total annotations.
        /// </summary>
        /// <value>Total annotations.</value>
        public int? TotalAnnotations { get; set; }
        
        /// <summary>
        /// Gets or sets total annotations replies.
        /// </summary>
        /// <value>Total annotation replies.</value>
        public int? TotalAnnotationReplies { get; set; }
        
        /// <summary>
        /// Gets or sets total questionnaires.
        /// </summary>
        /// <value>Total questionnaires.</value>
        public int? TotalQuestionnaires { get; set; }
        
        /// <summary>
        /// Gets or sets total signature forms.
        /// </summary>
        /// <value>Total signature forms.</value>
        public int? TotalSignatureForms { get; set; }
        
        /// <summary>
        /// Gets or sets total signed forms.
        /// </summary>
        /// <value>Total signed forms.</value>
        public int? TotalSignedForms { get; set; }
    }
}
