/*
 * Builds one FontResolver2 per group node in the bound list; a non-group item throws
 * BindingException, leaving children only partly filled because the array is assigned first.
 */
#nullable enable
internal sealed class SegmentListBinder : NodeMatcher
{
    protected override void EnsureChildren()
    {
        this.children = new ITokenReader[this.dxex.gmri().Count];
        for (int index = 0; index < this.dxex.gmri().Count; index++)
        {
            IndexedGroupNode group = this.dxex.gmri()[index] as IndexedGroupNode;
            if (group == null)
            {
                throw new BindingException(string.Format(StringDecoder2.GetString(1580479960), this.dxex.gmrf()));
            }
            this.children[index] = new FontResolver2(group);
        }
    }
}
