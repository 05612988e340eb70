/*
 * Exposes members of table column, table and table row elements to a binding layer by naming each
 * member, giving its value kind and attaching getter, setter or function handler delegates.
 * BindColumns registers every column property in one builder chain, while each other Bind method
 * configures a single property or function builder handed to it. The Get and Set methods only
 * forward to the element's own property or method, so any checking or conversion happens outside
 * them. Delegates are stored in fields with ??= on first use and reused on every later call, and
 * all of them are bound to Instance rather than to the receiver.
 */
using System;

internal sealed partial class ElementBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Chains six AddNrqItem calls onto the column type, each taking a callback that the
        /// builder runs with a property builder. The align, ch, choff and width callbacks are
        /// cached in fields. The span and valign callbacks are written as fresh lambdas, so a new
        /// delegate is made on each call, although the accessor delegates inside them are still
        /// cached.
        /// </summary>
        internal void BindColumns(NodeDefinition.Builder2 builder)
        {
            // SetType and WithParent return the same builder, so every item below attaches to the
            // column type. Span is the only item declared with IntColumn and int accessors; the
            // other five use StringColumn and string.
            builder.SetType<HtmlTableColumnElement>(10).WithParent(SharedKeys.hayw)
                .AddNrqItem(aynn ??= Instance.BindColumnAlign)
                .AddNrqItem(ApplyColumnCh ??= property => property
                    .WithName(StringDecoder2.GetString(1580605910))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<HtmlTableColumnElement, string>(
                        ayno ??= Instance.GetColumnCh,
                        aynp ??= Instance.SetColumnCh))
                .AddNrqItem(aynt ??= Instance.BindColumnChOff)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580694163))
                    .WithValueDatum(MessageSchema.IntColumn)
                    .WithAccessors<HtmlTableColumnElement, int>(
                        ColumnSpanGetter ??= Instance.GetColumnSpan,
                        aynv ??= Instance.SetColumnSpan))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580674922))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<HtmlTableColumnElement, string>(
                        ColumnVAlignGetter ??= Instance.GetColumnVAlign,
                        ayny ??= Instance.SetColumnVAlign))
                .AddNrqItem(ayoc ??= Instance.BindColumnWidth);
        }

        /// <summary>
        /// The getter is an inline lambda reading Align, while the setter goes through
        /// SetColumnAlign on Instance. Both are cached on the first call, so a second call reuses
        /// the same pair. The name id is the same one BindTableAlign uses.
        /// </summary>
        internal void BindColumnAlign(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580689161))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlTableColumnElement, string>(
                    aynl ??= column => column.Align,
                    ColumnAlignSetter ??= Instance.SetColumnAlign);
        }

        /// <summary>
        /// Assigns the value exactly as received, with no null or format check in this method.
        /// </summary>
        internal void SetColumnAlign(HtmlTableColumnElement column, string value)
        {
            column.Align = value;
        }

        internal string GetColumnCh(HtmlTableColumnElement column)
        {
            return column.Ch;
        }

        internal void SetColumnCh(HtmlTableColumnElement column, string value)
        {
            column.Ch = value;
        }

        /// <summary>
        /// Follows the same shape as BindColumnAlign: an inline getter reading ChOff and a setter
        /// routed through SetColumnChOff, cached in aynr and ayns.
        /// </summary>
        internal void BindColumnChOff(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580460476))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlTableColumnElement, string>(
                    aynr ??= column => column.ChOff,
                    ayns ??= Instance.SetColumnChOff);
        }

        internal void SetColumnChOff(HtmlTableColumnElement column, string value)
        {
            column.ChOff = value;
        }

        /// <summary>
        /// The int return type matches the int type argument and the IntColumn datum where
        /// BindColumns wires this getter. All three name the same value kind and are changed
        /// together.
        /// </summary>
        internal int GetColumnSpan(HtmlTableColumnElement column)
        {
            return column.Span;
        }

        internal void SetColumnSpan(HtmlTableColumnElement column, int value)
        {
            column.Span = value;
        }

        internal string GetColumnVAlign(HtmlTableColumnElement column)
        {
            return column.VAlign;
        }

        internal void SetColumnVAlign(HtmlTableColumnElement column, string value)
        {
            column.VAlign = value;
        }

        /// <summary>
        /// Uses the same name id as BindTableWidth. The two bindings differ only in the element
        /// type they accept and the fields that cache their delegates.
        /// </summary>
        internal void BindColumnWidth(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580724628))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlTableColumnElement, string>(
                    ayoa ??= Instance.GetColumnWidth,
                    ayob ??= Instance.SetColumnWidth);
        }

        internal string GetColumnWidth(HtmlTableColumnElement column)
        {
            return column.Width;
        }

        internal void SetColumnWidth(HtmlTableColumnElement column, string value)
        {
            column.Width = value;
        }

        internal TableCaptionElement GetTableCaption(HtmlTableElement table)
        {
            return table.Caption;
        }

        /// <summary>
        /// Calls only WithGetter and never a setter, so THead is exposed for reading only. The
        /// datum is SharedKeys.hbal rather than a string or int column, and BindTableFoot uses the
        /// same one.
        /// </summary>
        internal void BindTableHead(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580460116))
                .WithValueDatum(SharedKeys.hbal)
                .WithGetter<HtmlTableElement, TableSectionElement>(ayog ??= Instance.GetTableHead);
        }

        internal TableSectionElement GetTableHead(HtmlTableElement table)
        {
            return table.THead;
        }

        /// <summary>
        /// Mirrors BindTableHead. It differs only in its name id, in caching into TableFootGetter
        /// and in reading TFoot.
        /// </summary>
        internal void BindTableFoot(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580460136))
                .WithValueDatum(SharedKeys.hbal)
                .WithGetter<HtmlTableElement, TableSectionElement>(TableFootGetter ??= Instance.GetTableFoot);
        }

        internal TableSectionElement GetTableFoot(HtmlTableElement table)
        {
            return table.TFoot;
        }

        internal HtmlCollection GetTableRows(HtmlTableElement table)
        {
            return table.Rows;
        }

        /// <summary>
        /// Getter-only, typed as HtmlCollection with the SchemaSlot040 datum. BindRowCells uses the
        /// same datum for a row's Cells.
        /// </summary>
        internal void BindTableBodies(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580460156))
                .WithValueDatum(MessageSchema.SchemaSlot040)
                .WithGetter<HtmlTableElement, HtmlCollection>(ayom ??= Instance.GetTableBodies);
        }

        internal HtmlCollection GetTableBodies(HtmlTableElement table)
        {
            return table.TBodies;
        }

        /// <summary>
        /// Shares its name id with BindColumnAlign but accepts HtmlTableElement. Here both
        /// accessors go through named Instance methods cached in ayoo and ayop.
        /// </summary>
        internal void BindTableAlign(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580689161))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlTableElement, string>(
                    ayoo ??= Instance.GetTableAlign,
                    ayop ??= Instance.SetTableAlign);
        }

        internal string GetTableAlign(HtmlTableElement table)
        {
            return table.Align;
        }

        internal void SetTableAlign(HtmlTableElement table, string value)
        {
            table.Align = value;
        }

        /// <summary>
        /// Shares its name id with BindRowBgColor, and the element type argument keeps the two
        /// apart.
        /// </summary>
        internal void BindTableBgColor(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580461151))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlTableElement, string>(
                    ayor ??= Instance.GetTableBgColor,
                    ayos ??= Instance.SetTableBgColor);
        }

        internal string GetTableBgColor(HtmlTableElement table)
        {
            return table.BgColor;
        }

        internal void SetTableBgColor(HtmlTableElement table, string value)
        {
            table.BgColor = value;
        }

        internal void SetTableBorder(HtmlTableElement table, string value)
        {
            table.Border = value;
        }

        /// <summary>
        /// A string accessor pair for CellPadding, cached in ayox and ayoy, built the same way as
        /// the other string table properties.
        /// </summary>
        internal void BindTableCellPadding(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580460146))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlTableElement, string>(
                    ayox ??= Instance.GetTableCellPadding,
                    ayoy ??= Instance.SetTableCellPadding);
        }

        internal string GetTableCellPadding(HtmlTableElement table)
        {
            return table.CellPadding;
        }

        internal void SetTableCellPadding(HtmlTableElement table, string value)
        {
            table.CellPadding = value;
        }

        internal string GetTableCellSpacing(HtmlTableElement table)
        {
            return table.CellSpacing;
        }

        internal void SetTableCellSpacing(HtmlTableElement table, string value)
        {
            table.CellSpacing = value;
        }

        /// <summary>
        /// Binds Frame as a read-write string through GetTableFrame and SetTableFrame, cached in
        /// aypd and aype.
        /// </summary>
        internal void BindTableFrame(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580460078))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlTableElement, string>(
                    aypd ??= Instance.GetTableFrame,
                    aype ??= Instance.SetTableFrame);
        }

        internal string GetTableFrame(HtmlTableElement table)
        {
            return table.Frame;
        }

        internal void SetTableFrame(HtmlTableElement table, string value)
        {
            table.Frame = value;
        }

        /// <summary>
        /// Binds Rules in the same way, through GetTableRules and SetTableRules, cached in aypg and
        /// ayph.
        /// </summary>
        internal void BindTableRules(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580460066))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlTableElement, string>(
                    aypg ??= Instance.GetTableRules,
                    ayph ??= Instance.SetTableRules);
        }

        internal string GetTableRules(HtmlTableElement table)
        {
            return table.Rules;
        }

        internal void SetTableRules(HtmlTableElement table, string value)
        {
            table.Rules = value;
        }

        internal string GetTableSummary(HtmlTableElement table)
        {
            return table.Summary;
        }

        /// <summary>
        /// Uses the same name id as BindColumnWidth but reads and writes Width on the table
        /// element.
        /// </summary>
        internal void BindTableWidth(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580724628))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<HtmlTableElement, string>(
                    aypm ??= Instance.GetTableWidth,
                    aypn ??= Instance.SetTableWidth);
        }

        internal string GetTableWidth(HtmlTableElement table)
        {
            return table.Width;
        }

        internal void SetTableWidth(HtmlTableElement table, string value)
        {
            table.Width = value;
        }

        /// <summary>
        /// The function has no WithOption and no rules, so its handler takes only the table and
        /// returns nothing. The handler is ResetTable, which calls DeleteTHead.
        /// </summary>
        internal void BindResetTable(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580460224))
                .WithHandler<HtmlTableElement>(aypr ??= Instance.ResetTable);
        }

        internal void ResetTable(HtmlTableElement table)
        {
            table.DeleteTHead();
        }

        /// <summary>
        /// Sets option SchemaSlot028, as BindTableFootCells does. The inline handler returns the
        /// Element6 produced by CreateTFoot and is cached in aypt.
        /// </summary>
        internal void BindTableFirstCells(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580460242))
                .WithOption(MessageSchema.SchemaSlot028)
                .WithHandler<HtmlTableElement, Element6>(aypt ??= table => table.CreateTFoot());
        }

        internal void ResetTableFirstCells(HtmlTableElement table)
        {
            table.DeleteTFoot();
        }

        /// <summary>
        /// The handler is GetTableFootCells, which returns the Element6 from CreateCaption. Its
        /// option is SchemaSlot028, like BindTableFirstCells.
        /// </summary>
        internal void BindTableFootCells(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580460174))
                .WithOption(MessageSchema.SchemaSlot028)
                .WithHandler<HtmlTableElement, Element6>(TableFootCellsGetter ??= Instance.GetTableFootCells);
        }

        internal Element6 GetTableFootCells(HtmlTableElement table)
        {
            return table.CreateCaption();
        }

        /// <summary>
        /// A function with no return value whose handler, ResetTableFoot, calls DeleteCaption on
        /// the table.
        /// </summary>
        internal void BindResetTableFoot(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580460186))
                .WithHandler<HtmlTableElement>(ResetTableFootAction ??= Instance.ResetTableFoot);
        }

        internal void ResetTableFoot(HtmlTableElement table)
        {
            table.DeleteCaption();
        }

        /// <summary>
        /// Declares one rule from a decoded name id with IntColumn and false. The handler receives
        /// that int as index and forwards it to fdad, returning a Node4. BindRowCellSet declares
        /// its rule with the same id, so both functions take the same single int parameter.
        /// </summary>
        internal void BindRowCell(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580460198))
                .WithOption(MessageSchema.SchemaSlot067)
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.IntColumn, false)
                .WithHandler<HtmlTableElement, int, Node4>(RowCellGetter ??= (table, index) => table.fdad(index));
        }

        /// <summary>
        /// The handler takes the table and the int from the rule and returns nothing. SetRowCell
        /// passes the index directly to DeleteRow.
        /// </summary>
        internal void BindRowCellSet(FunctionBinding.Builder2 function)
        {
            function.WithName(StringDecoder2.GetString(1580460214))
                .AddRule(StringDecoder2.GetString(1580710985), MessageSchema.IntColumn, false)
                .WithHandler<HtmlTableElement, int>(RowCellSetter ??= Instance.SetRowCell);
        }

        /// <summary>
        /// Passes index through without any range check, so any value, including a negative one,
        /// reaches DeleteRow as given.
        /// </summary>
        internal void SetRowCell(HtmlTableElement table, int index)
        {
            table.DeleteRow(index);
        }

        /// <summary>
        /// A read-only int property, since only WithGetter is called. BindSectionRowIndex is built
        /// the same way but reads SectionRowIndex.
        /// </summary>
        internal void BindRowIndex(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580460870))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithGetter<TableRowElement, int>(RowIndexGetter ??= Instance.GetRowIndex);
        }

        internal int GetRowIndex(TableRowElement row)
        {
            return row.RowIndex;
        }

        internal void BindSectionRowIndex(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580460887))
                .WithValueDatum(MessageSchema.IntColumn)
                .WithGetter<TableRowElement, int>(SectionRowIndexGetter ??= Instance.GetSectionRowIndex);
        }

        internal int GetSectionRowIndex(TableRowElement row)
        {
            return row.SectionRowIndex;
        }

        /// <summary>
        /// Getter-only like BindTableBodies, with the same SchemaSlot040 datum. The getter is an
        /// inline lambda reading Cells, cached in RowCellsGetter.
        /// </summary>
        internal void BindRowCells(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580460925))
                .WithValueDatum(MessageSchema.SchemaSlot040)
                .WithGetter<TableRowElement, HtmlCollection>(RowCellsGetter ??= row => row.Cells);
        }

        internal string GetRowAlign(TableRowElement row)
        {
            return row.Align;
        }

        internal void SetRowAlign(TableRowElement row, string value)
        {
            row.Align = value;
        }

        /// <summary>
        /// Pairs an inline getter reading BgColor with a setter routed through SetRowBgColor, both
        /// cached on the first call.
        /// </summary>
        internal void BindRowBgColor(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580461151))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<TableRowElement, string>(
                    RowBgColorGetter ??= row => row.BgColor,
                    RowBgColorSetter ??= Instance.SetRowBgColor);
        }

        internal void SetRowBgColor(TableRowElement row, string value)
        {
            row.BgColor = value;
        }

        /// <summary>
        /// Uses the same name id as the ch property that BindColumns registers for columns, here
        /// bound to TableRowElement. The getter is inline and the setter goes through SetRowCh.
        /// </summary>
        internal void BindRowCh(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580605910))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<TableRowElement, string>(
                    RowChGetter ??= row => row.Ch,
                    RowChSetter ??= Instance.SetRowCh);
        }

        internal void SetRowCh(TableRowElement row, string value)
        {
            row.Ch = value;
        }

        /// <summary>
        /// Returns the row's ChOff unchanged. Here the getter is a named method, whereas the column
        /// ChOff binding uses an inline lambda.
        /// </summary>
        internal string GetRowChOff(TableRowElement row)
        {
            return row.ChOff;
        }
    }
}
