/*
 * Builds the vector store list query from the base list parameters alone. It passes BuildQuery a
 * null list because there are no extra parts to add.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class VectorStoreListQueryParameters : BaseListQueryParameters, IQueryParameters
{
    #region Methods

    public string GetQueryParameters()
    {
        List<string> queryParts = null;

        return base.BuildQuery(queryParts);
    }

    #endregion
}
