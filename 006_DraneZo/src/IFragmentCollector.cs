/*
 * Collects layout fragments as LayoutBase2 sequences from either a jel source or a yyw source.
 */
using System.Collections.Generic;
internal interface IFragmentCollector
{
    IEnumerable<LayoutBase2> CollectFrom(jel source);
    IEnumerable<LayoutBase2> CollectFrom(yyw source);
}
