/*
 * A pipeline contract that registers element specs, applies config, and offers getters for styles,
 * fonts, cells, ranges, grid, pens, chart area, layout, colors and type converters.
 */
using System;
using System.Web;

internal interface IPipelineBuilder
{
    /// <summary>
    /// Returns a bool that reports whether the spec was registered.
    /// </summary>
    bool TryRegister(ElementSpec spec);

    StyleSet GetStyleSet();

    FontTable GetFontTable();

    CellMap GetCellMap();

    /// <summary>
    /// Seven getters return RowRef: the primary and secondary columns, plus the title, summary,
    /// note, index and legend rows.
    /// </summary>
    RowRef GetPrimaryColumn();

    RowRef GetSecondaryColumn();

    RangeSet GetRanges();

    GridTemplate GetGridTemplate();

    SheetOptions GetSheetOptions();

    PenSet GetPens();

    RowRef GetTitleRow();

    RowRef GetSummaryRow();

    ChartArea GetChartArea();

    LayoutPlan GetLayoutPlan();

    RowRef GetNoteRow();

    RowRef GetIndexRow();

    RowRef GetLegendRow();

    ColorScheme GetColorScheme();

    IVertexBuffer GetFormatContext();

    void ApplyConfig(ConfigItem config);

    ValueConverter2 GetConverter(System.Type type);
}
