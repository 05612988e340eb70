/*
 * Chooses a content processor from the revision number stored in the permission dictionary of the
 * security settings. Revisions 2 through 6 each map to one handler type, built with the same
 * settings. A missing numeric entry raises InvalidOperationException, and any other number raises
 * NotSupportedException.
 */
using System;

internal static class ColorConverterFactory
{
    internal static ContentProcessor2 Create(SecuritySettings settings)
    {
        IStreamObject entry = settings.Permissions().GetDictionary().GetChild(StringDecoder2.GetString(1580666656));
        if (!entry.HasSm())
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581121070));
        }

        int revision = entry.GetSm().IntValue();
        switch (revision)
        {
            case 2:
                return new PasswordSecurityHandler(settings);
            case 3:
                return new SecurityHandler3(settings);
            case 4:
                return new EncryptionConfigurator2(settings);
            case 5:
                return new Aes256SecurityHandler(settings);
            case 6:
                return new ChainedCipher(settings);
            default:
                // The message is formatted with the rejected revision number.
                throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581106488), revision));
        }
    }
}
