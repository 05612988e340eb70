/*
 * Disposable render context that exposes drawing state: brush and pen handles, font, line width,
 * dashes, spacing, thickness and opacity; a family of named matrices such as world, view,
 * projection and inverse; CSS-valued filter, shader, sampler, mask, blend and composite settings;
 * and vertex, index and uniform buffers.
 */
using System;
using System.Drawing.Drawing2D;

[InterfaceVersion(VersionKind.Version2)]
internal interface IRenderContext4 : IDisposable
{
    PaintHandle GetBrush();

    PaintHandle GetPen();

    /// <summary>
    /// CreateTexture and CreateSurface each build a TextureHandle from an IDataCursor.
    /// </summary>
    TextureHandle CreateTexture(IDataCursor cursor);

    TextureHandle CreateSurface(IDataCursor cursor);

    /// <summary>
    /// The clip is returned as an ITransformMatrix, not a Matrix2D like the other matrix getters.
    /// </summary>
    ITransformMatrix GetClip();

    Matrix2D GetMatrix();

    Matrix2D GetTransform();

    FontHandle GetFont();

    float GetLineWidth();

    BrushStyle GetBrushStyle();

    Matrix2D GetInverse();

    float[] GetDashes();

    Matrix2D GetScaling();

    Matrix2D GetTranslation();

    Matrix2D GetSkew();

    Matrix2D GetOffsetMatrix();

    Matrix2D GetNormal();

    Matrix2D GetProjection();

    Matrix2D GetView();

    Matrix2D GetWorld();

    Matrix2D GetModel();

    Matrix2D GetBase();

    Matrix2D GetLocal();

    CssValue GetFilter();

    Matrix2D GetAnchor();

    float GetOpacity();

    float GetSpacing();

    float GetThickness();

    CssValue GetShader();

    BufferHandle GetVertexBuffer();

    BufferHandle GetIndexBuffer();

    BufferHandle GetUniformBuffer();

    CssValue GetSampler();

    ResourceSet GetResources();

    CssValue GetMask();

    CssValue GetBlend();

    CssValue GetComposite();
}
