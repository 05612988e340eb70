/*
 * Fluent query builder over IDocumentBuilder: each clause returns an IQueryBuilder so calls chain.
 * Select and GroupBy also carry named PdfOperand parameters.
 */
using System.Collections.Generic;

internal interface IQueryBuilder : IDocumentBuilder
{
    IQueryBuilder Where(string condition);

    IQueryBuilder Select(string expression, Dictionary<string, PdfOperand> parameters);

    IQueryBuilder Distinct();

    IQueryBuilder OrderBy(string expression);

    IQueryBuilder GroupBy(string expression, Dictionary<string, PdfOperand> parameters);
}
