/*
 * Adds a helper that collects the id of each file in the listed page, in order.
 */
using System.Collections.Generic;

namespace DraneZo.AI;

public class VectorStoreFileListResponse : ListDataResponse<List<VectorStoreFileResponse>>
{
    #nullable enable
    public List<string> GetFileIdList()
    {
        List<string> list = new List<string>();

        foreach (VectorStoreFileResponse vectorStoreFileResponse in Data)
        {
            // A null id is added as a null entry, so the result has the same count as Data.
            list.Add(vectorStoreFileResponse.Id);
        }

        return list;
    }
    #nullable disable
}
