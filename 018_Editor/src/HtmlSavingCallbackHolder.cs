/*
 * Adapts an IHtmlSavingCallback to SavingCallbackBase; a null callback is rejected with
 * ArgumentNullException at construction.
 */
using System;

using GalnoRas.Editor.Options;

internal sealed class HtmlSavingCallbackHolder : SavingCallbackBase
{
    readonly IHtmlSavingCallback savingCallback;

    internal HtmlSavingCallbackHolder(IHtmlSavingCallback callback)
    {
        if (callback == null)
        {
            throw new ArgumentNullException(nameof(callback));
        }
        savingCallback = callback;
    }
}
