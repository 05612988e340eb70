using System;

/// <summary>
/// Disposable, so callers dispose the session; it builds a validator per font pair.
/// </summary>
internal interface IRenderSession : IDisposable
{
    IValidator4 CreateValidator(FontProgram font, CompositeFontProgram compositeFont);
}
