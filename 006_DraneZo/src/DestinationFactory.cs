/*
 * Builds an ISignatureOptions either from an algorithm name and two strings, or from an encryption
 * dictionary. The string overload compares the name with five decoded constants and picks
 * RsaPkcs1Signature or one of four PasswordSignature variants. Any other name makes it throw
 * PdfException. The dictionary overload pulls the filter name, the password strings and an
 * optional vector from the map, then calls the string overload.
 */
using System;

internal sealed class DestinationFactory
{
    public static ISignatureOptions Create(String algorithm, String userPassword, String ownerPassword)
    {
        ISignatureOptions val;
        if (algorithm == StringDecoder2.GetString(1581107551))
        {
            // Only this branch uses ownerPassword; every PasswordSignature branch takes only
            // userPassword, and two of them also pass the algorithm name.
            val = new RsaPkcs1Signature(userPassword, ownerPassword);
        }
        else if (algorithm == StringDecoder2.GetString(1581116443))
        {
            val = new PasswordSignature(userPassword, algorithm, false);
        }
        else if (algorithm == StringDecoder2.GetString(1580248450))
        {
            val = new PasswordSignature(userPassword, false);
        }
        else if (algorithm == StringDecoder2.GetString(1581107325))
        {
            val = new PasswordSignature(userPassword, true);
        }
        else if (algorithm == StringDecoder2.GetString(1581072846))
        {
            val = new PasswordSignature(userPassword, algorithm, true);
        }
        else
        {
            throw new DraneZo.PdfException(String.Format(StringDecoder2.GetString(1581107253), algorithm));
        }
        return val;
    }

    public static ISignatureOptions Create(INamedValueMap encryptDict)
    {
        try
        {
            String stdCryptFilterName = encryptDict[StringDecoder2.GetString(1581116427)].GetYuv().GetName();
            String userPasswordToUse;
            String ownerPasswordToUse;
            // With a user key, both strings come from the same entry: one is read as a token and
            // the other is the outputText of an EncodedText2 cast. If the entry is another type,
            // the as cast yields null and the outer catch reports the error. Without a user key,
            // both strings are empty.
            if (EncryptionInfo.HasUserKey(encryptDict))
            {
                userPasswordToUse = encryptDict[StringDecoder2.GetString(1580249440)].GetEpg().ReadToken();
                ownerPasswordToUse = (encryptDict[StringDecoder2.GetString(1580249440)].GetEpg() as EncodedText2).outputText;
            }
            else
            {
                userPasswordToUse = string.Empty;
                ownerPasswordToUse = string.Empty;
            }

            String vectorString = null;
            IStreamObject salt = encryptDict[StringDecoder2.GetString(1581116613)];
            // When the entry is a list, its first element is used, and an empty list throws into
            // the outer catch. Otherwise a direct text cursor is used, and if there is neither,
            // the vector stays null.
            if (salt != null)
            {
                IMutableNodeList items = salt.GetSdl();
                if (items != null)
                {
                    vectorString = items[0].GetEpg().ReadToken();
                }
                else
                {
                    ITextCursor cursor = salt.GetEpg();
                    if (cursor != null)
                    {
                        vectorString = cursor.ReadToken();
                    }
                }
            }
            // we don't know which token was used to encrypt, so we check both of them.
            ISignatureOptions util = null;
            try
            {
                // vectorString fills the third argument, ownerPassword, which only the RSA branch
                // reads.
                util = DestinationFactory.Create(stdCryptFilterName, userPasswordToUse, vectorString);
            }
            catch (Exception)
            {
                // Any exception from the first attempt, including PdfException for an unknown
                // name, triggers one retry with the owner string; a second failure falls to the
                // outer catch.
                util = DestinationFactory.Create(stdCryptFilterName, ownerPasswordToUse, vectorString);
            }
            return util;
        }
        catch (Exception)
        {
            // Every failure above, of any type, ends as this one PdfException without the original
            // exception attached.
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581072848));
        }
    }

}
