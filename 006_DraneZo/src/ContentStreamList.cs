/*
 * A list of BucketItem values that can return its last item, or null when the list is empty.
 */
using System.Collections.Generic;

internal sealed class ContentStreamList : List<BucketItem>
{
    public BucketItem GetLastOrNull()
    {
        if (Count > 0) {
            return this[(Count - 1)];
        }

        return null;
    }
}
