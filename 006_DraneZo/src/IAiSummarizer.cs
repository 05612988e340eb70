/*
 * Contract for asynchronously summarizing a DocumentCollection into a string, with a nullable
 * cancellation token.
 */
using System;
using System.Threading.Tasks;
using DraneZo.AI;

internal interface IAiSummarizer
{
    Task<string> SummarizeAsync(DocumentCollection documents, Nullable<System.Threading.CancellationToken> cancellationToken);
}
