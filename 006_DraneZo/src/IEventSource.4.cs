/*
 * Disposable factory for IValidator2 objects built from a font program and conversion options.
 */
using System;

internal interface IEventSource : IDisposable
{
    IValidator2   CreateValidator(IFontProgram font, ConvertOptions options);
}
