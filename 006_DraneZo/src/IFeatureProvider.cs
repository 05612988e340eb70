/*
 * Enumerates MemberNode items for a page content collector or a table cell.
 */
using System.Collections.Generic;
internal interface IFeatureProvider
{
System.Collections.Generic.IEnumerable<MemberNode> GetMembers(PageContentCollector collector);
System.Collections.Generic.IEnumerable<MemberNode> GetMembers(TableCellElement2 cell);
}
