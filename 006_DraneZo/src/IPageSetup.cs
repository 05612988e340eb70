/// <summary>
/// Page setup contract that returns blocks, header, footer, margins, columns, sections, page size,
/// orientation and background, and holds a cursor that can be read, moved or reset.
/// </summary>
internal interface IPageSetup
{
    global::wt<global::IBufferHandle> GetBlocks();
    global::ary GetHeader();
    global::dcn GetFooter();
    global::dba GetMargins();
    global::eqs GetColumns();
    global::tou GetSections();
    global::aahh GetPageSize();
    global::fme GetOrientation();
    global::zhv GetBackground();
    global::System.Drawing.PointF GetCursorPosition();
    /// <summary>
    /// The relative flag is passed with the x and y offsets of the move.
    /// </summary>
    void MoveCursor(global::System.Single x, global::System.Single y, global::System.Boolean relative);
    void ResetCursor();
}
