/*
 * Builds a one-series chart from the given text, arranges and styles it, and writes the exported
 * result to the sink. Two elements are created with the same key and string, and each becomes a
 * ChartSeries. The first backs a ChartDataSeries that holds the text. The second backs a
 * CombinedModeOperation whose item list holds that data series. The data series gets a new legend
 * entry and style, then is rendered and laid out. Only the operation is exported, and the data
 * series is reached through it as its item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

internal sealed class ChartBuilder
{
    public static void BuildReport(DocumentContext context, IResultSink2 sink, string text)
    {
        IDomNodeFactory factory = (IDomNodeFactory) ((CreationContext) context.Context).GetNodeFactory();
        Element6 element1 = context.CreateElement(AttributeNames.StandardKeys.Default.GetName(), StringTable5.Lookup(-845096539));
        Element6 element2 = context.CreateElement(AttributeNames.StandardKeys.Default.GetName(), StringTable5.Lookup(-845096539));
        // The first element's style is kept in a local because both the legend style and the
        // series style below reuse it; the second element's style is created inline.
        CssStyleDeclaration style = factory.CreateNode(element1, DataType2.Unknown);
        ChartSeries series1 = new ChartSeries((Node3) element1, style, (ChartSeries) null);
        ChartSeries series2 = new ChartSeries((Node3) element2, factory.CreateNode(element2, DataType2.Unknown), (ChartSeries) null);
        ChartDataSeries dataSeries = new ChartDataSeries(StringTable5.Lookup(-845096539), series1, text);
        CombinedModeOperation operation = new CombinedModeOperation(StringTable5.Lookup(-845096539), series2, new ChartItemList.LayoutMode((IEnumerable<IDocumentObject>) new ChartDataSeries[] { dataSeries }));
        // The operation is arranged at origin (0, 0) and its offsets are zeroed before any work on
        // the data series, which is arranged on its own later.
        ChartLayout.Arrange((IDocumentObject) operation, new Tuple<ComparableValue, ComparableValue>((ComparableValue) 0, (ComparableValue) 0));
        operation.SetSort((ComparableValue) 0);
        operation.SetHandler((ComparableValue) 0);
        operation.SetFrame((ComparableValue) 0);
        operation.SetRegion((ComparableValue) 0);
        operation.GetMode().SetLevel((ComparableValue) 1);
        ChartSeries mode = dataSeries.GetMode();
        // A new LegendEntry is built from the current entry and gets its own title, colour and
        // style; it only takes effect once it is set on the mode fetched above. The title is
        // likewise built from the current entry's title.
        LegendEntry legendEntry = new LegendEntry(dataSeries.GetMode().GetLegendEntry());
        LegendEntry currentEntry = dataSeries.GetMode().GetLegendEntry();
        LegendTitle title = new LegendTitle(currentEntry.GetTitle());
        title.SetLines(new ReadOnlyCollection<string>((IList<string>) new string[] { StringTable5.Lookup(-844735122) }));
        title.SetFontSize((ComparableValue) 8);
        title.SetAlignment(ChartAlignment.Near);
        legendEntry.SetTitle(title);
        legendEntry.SetColor(Color.FromArgb(255, 0, 100));
        // The legend style is computed from the mode's values and the first element's style before
        // the series style is resolved from those same inputs.
        legendEntry.SetStyle(ChartSeries.ComputeStyle(dataSeries.GetMode(), style, dataSeries.GetMode().GetValues()));
        mode.SetLegendEntry(legendEntry);
        dataSeries.GetMode().SetStyle(ChartSeries.ResolveStyle(dataSeries.GetMode().GetValues(), style));
        ChartRenderer renderer = new ChartRenderer();
        // Rendering comes before the second Arrange and CreateLayout, which read the series'
        // children and its left and right values.
        renderer.Render(dataSeries);
        ChartLayout.Arrange((IDocumentObject) dataSeries, new Tuple<ComparableValue, ComparableValue>((ComparableValue) 0, (ComparableValue) 0));
        LayoutSpec layout = ChartFactory.CreateLayout((List<TreeNode3>) (object) dataSeries.GetChildren(), dataSeries.GetMode(), new ChartOptions((ResourceCache5) null, (IChartStyle) null), ComparableValue.Default, dataSeries.GetLeft(), dataSeries.GetRight());
        dataSeries.SetAnchor(layout.GetAnchor());
        dataSeries.SetItems(layout.GetItems());
        dataSeries.SetFrame((ComparableValue) layout.GetSpacingBefore());
        dataSeries.SetRegion((ComparableValue) layout.GetSpacingAfter());
        dataSeries.SetWidth(new float?(layout.GetLineSpacing()));
        dataSeries.SetSort((ComparableValue) 20);
        // The handler is 15 minus the line spacing just stored as the width, so a spacing of 1.5
        // gives 13.5, while the sort is fixed at 20.
        dataSeries.SetHandler((ComparableValue) (15f - layout.GetLineSpacing()));
        dataSeries.SetBounds(dataSeries.GetMode().GetBounds());
        sink.Write(ChartExporter.Writer.Export((IDocumentObject) operation, 0));
    }
}
