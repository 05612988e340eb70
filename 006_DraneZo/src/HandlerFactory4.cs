/*
 * Picks a security handler from a numeric entry of the encryption dictionary in the given
 * settings. Revisions 2 through 6 each map to one handler class, and that handler is built from
 * the same settings. A missing or invalid entry raises InvalidOperationException, and any other
 * number raises NotSupportedException.
 */
using System;

internal static class HandlerFactory4
{
    internal static ModuleHandler CreateHandlerFor(EncryptionSettings settings)
    {
        PdfObject entry = settings.GetEncryptionDictionary().GetEntries().Get(StringTable5.Lookup(-844714477));
        if (!entry.IsValid())
            throw new InvalidOperationException(StringTable5.Lookup(-844350316));

        // The entry is read as an int, so a value of 4 yields a StyleHandler.
        int revision = entry.GetValue().ToInt32();
        switch (revision)
        {
            case 2:
                return new StandardSecurityHandler(settings);

            case 3:
                return new ScriptHandler(settings);

            case 4:
                return new StyleHandler(settings);
            case 5:
                return new AssetHandler(settings);
            case 6:
                return new KeyWrapper(settings);
            default:
                throw new NotSupportedException(string.Format(StringTable5.Lookup(-844351070), (object)revision));
        }
    }
}
