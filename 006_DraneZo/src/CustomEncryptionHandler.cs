/*
 * Hands encryption work to a pluggable security handler taken from the settings. ApplyEncryption
 * reads the encryption dictionary into an EncryptionParameters object, initializes the handler
 * with it and, when an owner or user key is present, stores the key the handler computes. While
 * reading, ReadParameters stores decoded values through base-class setters and reads some back
 * through btmz, btnd, btmv and btmx to fill the parameter object. EncryptData, DecryptData and the
 * two password checks then forward straight to the handler; the data calls also pass btnh().
 */
using System;
using DraneZo.Security;

internal sealed class CustomEncryptionHandler : ModuleHandler
{
	private readonly ICustomSecurityHandler securityHandler;

	internal CustomEncryptionHandler(EncryptionSettings settings) : base(settings)
	{
		securityHandler = settings.aknm();
	}

	public override void ApplyEncryption()
	{
		// With no dictionary node, nothing is read and the handler is not initialized.
		if (btnl().akmo().GetNode() == null)
		{
			return;
		}
		EncryptionParameters parameters = ReadParameters(btnl().akmo().GetNode());
		securityHandler.Initialize(parameters);
		// A key is computed only when at least one of the two keys is set. With both null, no key
		// is stored.
		if (parameters.OwnerKey != null || parameters.UserKey != null)
		{
			btni(securityHandler.CalculateEncryptionKey(btnl().akmq()));
		}
	}

	private EncryptionParameters ReadParameters(INamedNodeCollection dictionary)
	{
		string value = dictionary.Get(StringTable5.Lookup(-844883859)).__n2bc0fb4f47299868cbbc5282().__n6fd85fb603d67f9d864a4735();
		// Each of these string values goes through MathHelper.apbu and is stored in the base class
		// before the parameter object is assembled.
		btne(MathHelper.apbu(value));
		value = dictionary.Get(StringTable5.Lookup(-844883891)).__n2bc0fb4f47299868cbbc5282().__n6fd85fb603d67f9d864a4735();
		btna(MathHelper.apbu(value));
		PdfObject entry = dictionary.Get(StringTable5.Lookup(-844714477));
		// A required entry that is not numeric raises NotSupportedException rather than falling
		// back to a default.
		if (!entry.__n6baa377601d9a6363bb04ead())
		{
			throw new NotSupportedException(StringTable5.Lookup(-844350316));
		}
		// The number is cast to byte, so in an unchecked context only its low 8 bits remain; for
		// example, 256 would become 0.
		btmw((byte)entry.__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23());
		value = dictionary.Get(StringTable5.Lookup(-844160903)).__n2bc0fb4f47299868cbbc5282().__n6fd85fb603d67f9d864a4735();
		btmy(MathHelper.apbu(value));
		int optionalNumber = 0;
		// The optional entry keeps the value 0 when absent. It throws only when it is present but
		// not numeric.
		if (dictionary.Contains(StringTable5.Lookup(-844915297)))
		{
			entry = dictionary.Get(StringTable5.Lookup(-844915297));
			if (!entry.__n6baa377601d9a6363bb04ead())
			{
				throw new NotSupportedException();
			}
			optionalNumber = entry.__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23();
		}
		string firstName = dictionary.Get(StringTable5.Lookup(-845037200)).ToString();
		string secondName = dictionary.Get(StringTable5.Lookup(-844356050)).ToString();
		entry = dictionary.Get(StringTable5.Lookup(-844883851));
		if (!entry.__n6baa377601d9a6363bb04ead())
		{
			throw new NotSupportedException(StringTable5.Lookup(-844350278));
		}
		// This value is truncated to a byte the same way before it is stored as an int.
		int requiredNumber = (byte)entry.__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23();
		EncryptionParameters parameters = new EncryptionParameters();
		parameters.hixt(btnl().akmq());
		parameters.hixz(btmz());
		parameters.hixy(btnd());
		parameters.hixr(firstName);
		parameters.hixs(secondName);
		parameters.hiya(btmv());
		parameters.hixw(requiredNumber);
		parameters.hixx(optionalNumber);
		// When btmz() is null, the permissions come from akne() cast through PdfPermission;
		// otherwise they come from akmw().
		parameters.hixu((DraneZo.Permissions)(btmz() == null ? (DraneZo.PdfPermission)btnl().akne() : btnl().akmw()));
		parameters.hiyb(btmx());
		parameters.hixv(btnl().akne());
		return parameters;
	}

	public override byte[] EncryptData(byte[] data, int offset, int count)
	{
		return securityHandler.Encrypt(data, offset, count, btnh());
	}

	public override byte[] DecryptData(byte[] data, int offset, int count)
	{
		return securityHandler.Decrypt(data, offset, count, btnh());
	}

	public override bool CheckOwnerPassword(string password)
	{
		return securityHandler.IsOwnerPassword(password);
	}

	public override bool CheckUserPassword(string password)
	{
		return securityHandler.IsUserPassword(password);
	}
}
