/*
 * Holds one row of system-wide counts for the month given by Year and Month. Every count is a
 * nullable int, so a count that was never set reads as null rather than zero, and code that sums
 * or displays these values must handle that.
 */
using System;

namespace Galnoras.Data
{
    using System;

    public class MonthlySystemStatistics
        {
            public int Year { get; set; }
            public int Month { get; set; }
            /// <summary>
            /// Each statistic is its own property rather than an entry in a keyed list, so tracking
            /// a new figure means adding another property here.
            /// </summary>
            public Nullable<int> TotalUsers { get; set; }
            public Nullable<int> TotalDocuments { get; set; }
            public Nullable<int> TotalViewedDocuments { get; set; }
            public Nullable<int> TotalConvertedDocuments { get; set; }
            public Nullable<int> TotalAssembledDocuments { get; set; }
            public Nullable<int> TotalSharedDocuments { get; set; }
            public Nullable<int> TotalSharedFolders { get; set; }
            public Nullable<int> TotalEnvelopes { get; set; }
            public Nullable<int> TotalSignedEnvelopes { get; set; }
            public Nullable<int> TotalComparedDocuments { get; set; }
            public Nullable<int> TotalAnnotatedDocuments { get; set; }
            public Nullable<int> TotalAnnotations { get; set; }
            public Nullable<int> TotalAnnotationReplies { get; set; }
            public Nullable<int> TotalQuestionnaires { get; set; }
            public Nullable<int> TotalSignatureForms { get; set; }
            public Nullable<int> TotalSignedForms { get; set; }
    }
}
