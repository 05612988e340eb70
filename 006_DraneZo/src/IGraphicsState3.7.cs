/// <summary>
/// Reads a graphics state: clip and transform paths, four colors, and integer line width, dash
/// count, opacity and blend mode.
/// </summary>
internal interface IGraphicsState3 { igu GetClipPath(); igu GetTransformPath(); ppf GetStrokeColor(); ppf GetFillColor(); ppf GetBackgroundColor(); ppf GetShadowColor(); int GetLineWidth(); int GetDashCount(); int GetOpacity(); int GetBlendMode(); }
