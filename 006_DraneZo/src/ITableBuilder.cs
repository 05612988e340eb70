/*
 * Builds column layouts from a list of graphics states and an indent rule.
 */
using System.Collections.Generic;

internal interface ITableBuilder
{
    List<ColumnLayout> BuildRows(List<IGraphicsState> states, IIndentRule indentRule);
}
