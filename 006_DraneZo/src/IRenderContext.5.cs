/*
 * Disposable source of the values a renderer reads: model and normal matrices, lighting and
 * material values, many named colours, near and far planes and field of view, shader programs by
 * stage, depth, stencil and frame buffers, render state and device. Every member is a getter, so
 * nothing is changed through this interface, and as an IDisposable it should be disposed when the
 * caller is done.
 */
using System;

internal interface IRenderContext : IDisposable
{
    Matrix4 GetModelMatrix();
    Matrix4 GetNormalMatrix();
    /// <summary>
    /// GetBuffer and GetBufferView are the only members that take an argument, an IStreamSession,
    /// so a session must be at hand before calling them.
    /// </summary>
    Point2 GetBuffer(IStreamSession session);
    Point2 GetBufferView(IStreamSession session);
    IMatrixTransform GetTexture();
    ColorRgba GetAmbientColor();
    ColorRgba GetDiffuseColor();
    MaterialInfo GetMaterial();
    float GetShininess();
    ILightSource GetLightSource();
    ColorRgba GetSpecularColor();
    /// <summary>
    /// Attenuation comes back as a float array rather than a single float.
    /// </summary>
    float[] GetAttenuation();
    ColorRgba GetEmissiveColor();
    ColorRgba GetFogColor();
    ColorRgba GetClearColor();
    ColorRgba GetBorderColor();
    ColorRgba GetOutlineColor();
    ColorRgba GetTextColor();
    ColorRgba GetHighlightColor();
    ColorRgba GetShadowColor();
    ColorRgba GetGlowColor();
    ColorRgba GetReflectionColor();
    ColorRgba GetAccentColor();
    ConvertedType GetProgram();
    ColorRgba GetWireColor();
    float GetNearPlane();
    float GetFarPlane();
    float GetFieldOfView();
    ConvertedType GetShader();
    RenderBuffer GetDepthBuffer();
    RenderBuffer GetStencilBuffer();
    RenderBuffer GetFrameBuffer();
    ConvertedType GetVertexShader();
    RenderState GetRenderState();
    ConvertedType GetPixelShader();
    ConvertedType GetGeometryShader();
    ConvertedType GetComputeShader();
    ConvertedType GetHullShader();
    ConvertedType GetDomainShader();
    RenderDevice GetDevice();
}
