/// <summary>
/// Enumerates the cells of either a juf list or an ngz accessor, one step per TryMoveNext call. The
/// count is read again on every call, after items.cqsp.gmlc() when the list is used, so the bound
/// follows the current size. Depending on mode, a step yields the index (Keys), the item (Values),
/// or otherwise an index-item pair, then advances index. Once index reaches the count, or when
/// neither source is set so the count stays zero, finished is latched and every later call returns
/// false with xso.xsp.gdaj(geaw). For a count of 2, calls yield indexes 0 and 1, then false.
/// </summary>
internal sealed class CellEnumerationSource : pfd
{
    private sealed class CellEnumerator : xso
    {
        private readonly jet mode;
        private readonly juf items;
        private readonly ngz accessor;
        private uint index;
        private bool finished;

        public override bool TryMoveNext(out xxz a)
        {
            a = null;
            var count = 0u;

            if (items != null)
            {
                items.cqsp.gmlc();
                count = items.__nb7057db529c14cce29eb76e8();
            }
            else if (accessor != null)
                count = accessor.__na88296ef07da087eaef315f8();

            if (finished || index >= count)
            {
                finished = true;
                a = xso.xsp.gdaj(geaw);
                return false;
            }

            if (items != null)
            {
                switch (mode)
                {
                    case jet.Keys:
                        a = new xso.xst(geaw, index);
                        break;
                    case jet.Values:
                        a = new xso.xst(geaw, items[(int)index]);
                        break;
                    default:
                        a = new xso.xsp(geaw, index, items[(int)index]);
                        break;
                }
            }
            else if (accessor != null)
            {
                accessor.__n18c207f309a4ab0778101684(index, out var item);
                switch (mode)
                {
                    case jet.Keys:
                        a = new xso.xst(geaw, index);
                        break;
                    case jet.Values:
                        a = new xso.xst(geaw, item);
                        break;
                    default:
                        a = new xso.xsp(geaw, index, item);
                        break;
                }
            }
            index++;
            return true;
        }
    }
}
