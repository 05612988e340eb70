/*
 * Renderer contract for layout. Block rendering returns an IListHolder, while inline,
 * brush-context inline and float rendering return an IByteCursor and also take a MatrixFactory.
 * Each render call takes a container and an EntryCursor, and FlushRender takes no arguments.
 */
using System.Drawing.Drawing2D;

internal interface IRenderer6 {
    IListHolder RenderBlock(IListHolder container, EntryCursor cursor);
    IByteCursor RenderInline(IListHolder container, EntryCursor cursor, MatrixFactory matrixFactory);
    IByteCursor RenderInlineWithContext(Brush2 brush, IListHolder container, EntryCursor cursor, MatrixFactory matrixFactory);
    IByteCursor RenderFloat(IListHolder container, EntryCursor cursor, MatrixFactory matrixFactory);
    void FlushRender();
}
