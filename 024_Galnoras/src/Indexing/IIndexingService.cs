/*
 * Search index over DocumentIndexMapping items. It adds and removes mappings, runs text queries
 * with an optional page number defaulting to 0, and suggests terms.
 */
using Galnoras.Common;
using System.Collections.Generic;
using Galnoras.Data.Domain.Document;
using Galnoras.Indexing.Mappings;
using Galnoras.Indexing.Suggest;
using Galnoras.Indexing.Domain;

namespace Galnoras.Indexing
{
    public interface IIndexingService
    {
        void Add(DocumentIndexMapping document);
        void Remove(DocumentIndexMapping document);
        IEnumerable<DocumentIndexMapping> Find(string query, int pageNumber = 0);
        IEnumerable<SuggestionInfo> Suggest(string term);
    }
}
