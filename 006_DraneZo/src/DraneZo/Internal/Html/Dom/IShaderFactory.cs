/*
 * Creates a TextureHandle from a color, session and opacity; TryGetSize reports a size through an
 * out parameter.
 */
using System.Drawing;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IShaderFactory
    {
        TextureHandle CreateShader(System.Drawing.Color color, IWorkerSession session, float opacity);
        bool TryGetSize(out System.Drawing.SizeF size);
	}
}
