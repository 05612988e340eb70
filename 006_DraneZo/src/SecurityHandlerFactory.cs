/*
 * Chooses and builds an encryption provider for a document. Both CreateHandler overloads reject a
 * null document, store the key and either a custom handler or an algorithm with a metadata flag in
 * a new SecuritySettings, and pass it to getEncryption. A non-null custom handler yields
 * EncryptionDictionaryBuilder. Otherwise GetRevision turns the algorithm into a number from 2 to
 * 6, and each number selects one provider class.
 */
using System;
using DraneZo;
using DraneZo.Security;

internal static class SecurityHandlerFactory
{
	internal static IEncryptionProvider CreateHandler(DocumentContext document, byte[] key, ICustomSecurityHandler customHandler)
	{
		if (document == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581121279));
		}
		SecuritySettings pdfContext = new SecuritySettings();
		pdfContext.Permissions(document);
		pdfContext.Key(key);
		pdfContext.Algorithm(CryptoAlgorithm.Custom);
		pdfContext.CustomHandler(customHandler);
		return SecurityHandlerFactory.getEncryption(pdfContext);
	}

	internal static IEncryptionProvider CreateHandler(DocumentContext document, byte[] key, CryptoAlgorithm algorithm, bool encryptMetadata)
	{
		if (document == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581121264));
		}
		SecuritySettings pdfContext = new SecuritySettings();
		pdfContext.Permissions(document);
		pdfContext.Key(key);
		pdfContext.Algorithm(algorithm);
		pdfContext.MetadataEncrypted(encryptMetadata);
		return SecurityHandlerFactory.getEncryption(pdfContext);
	}

	private static IEncryptionProvider getEncryption(SecuritySettings settings)
	{
		IEncryptionProvider result = null;
		if (settings.CustomHandler() != null)
		{
			result = new EncryptionDictionaryBuilder(settings);
		}
		else
		{
			// Custom without a handler throws here, so the first overload given a null
			// customHandler fails instead of using an algorithm; the value −1 throws as well.
			if (settings.Algorithm() != CryptoAlgorithm.Custom && settings.Algorithm() != (CryptoAlgorithm)(-1))
			{
				int cryptFilterMethod = SecurityHandlerFactory.GetRevision(settings);
				switch (cryptFilterMethod)
				{
					case 2:
						result = new CipherFilter(settings);
						break;
					case 3:
						result = new CipherTransform(settings);
						break;
					case 4:
						result = new SchemaConfigurator(settings);
						break;
					case 5:
						result = new PasswordEncryptor(settings);
						break;
					case 6:
						result = new CredentialEncryptor(settings);
						break;
					default:
						throw new NotSupportedException(string.Format(StringDecoder2.GetString(1581121157), cryptFilterMethod));
				}
			}
			else
			{
				throw new NotSupportedException(StringDecoder2.GetString(1581119829));
			}
		}
		return result;
	}

	/// <summary>
	/// Writes KeyLength into settings as a side effect, so the provider built afterwards sees the
	/// mask derived from KeyInfo. Algorithm value 0 takes the large mask and all others the small
	/// one. Any algorithm not listed below keeps revision 2.
	/// </summary>
	private static int GetRevision(SecuritySettings settings)
	{
		if (settings.Algorithm() == 0)
		{
			settings.KeyLength(EncryptionHelper.MakeKeyMaskLarge((int)settings.KeyInfo()));
		}
		else
		{
			settings.KeyLength(EncryptionHelper.MakeKeyMaskSmall((int)settings.KeyInfo()));
		}
		int result = 2;
		switch (settings.Algorithm())
		{
			case CryptoAlgorithm.RC4x40:
			{
				result = 2;
				FlagSet cryptoPermission = new FlagSet(settings.KeyLength());
				// The clauses reduce to one rule: the revision stays 2 only when FillForm,
				// ExtractAccessibility, Assemble and PrintHighQuality are all set, because those
				// four also satisfy both or-pairs. Missing any one of them gives 3.
				if (!cryptoPermission.HasFlag(EncryptionLevel.Print) && !cryptoPermission.HasFlag(EncryptionLevel.PrintHighQuality) || (!cryptoPermission.HasFlag(EncryptionLevel.ExtractContent) && !cryptoPermission.HasFlag(EncryptionLevel.ExtractAccessibility) || (!cryptoPermission.HasFlag(EncryptionLevel.FillForm) || !cryptoPermission.HasFlag(EncryptionLevel.ExtractAccessibility) || !cryptoPermission.HasFlag(EncryptionLevel.Assemble) || !cryptoPermission.HasFlag(EncryptionLevel.PrintHighQuality))))
				{
					result = 3;
				}
				break;
			}
			case CryptoAlgorithm.RC4x128:
				result = 3;
				break;
			case CryptoAlgorithm.AESx128:
				result = 4;
				break;
			case CryptoAlgorithm.AESx256:
				// Encrypted metadata selects 6, otherwise 5.
				result = (settings.MetadataEncrypted() ? 6 : 5);
				break;
		}
		return result;
	}
}
