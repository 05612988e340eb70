/*
 * Holds a protection password in one of three forms: a legacy 16-bit hash, a 20-byte SHA-1 hash,
 * or a named algorithm with salt and spin count. It checks candidate passwords against whichever
 * form is set. A null AlgorithmName means the hash bytes are used directly.
 */
using System;
using System.Text;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Encryption
{
	internal class EncrypterInfo
	{
		internal string AlgorithmName;

		internal byte[] HashValue;

		internal byte[] SaltValue;

		internal int SpintCount = 100000;

		internal bool HasPassword
		{
			get
			{
				// A legacy hash of 0 counts as no password.
				return !string.IsNullOrEmpty(this.AlgorithmName) || (this.HashValue != null && BitConverter.ToUInt16(this.HashValue, 0) != 0);
			}
		}

		internal int HashPassword
		{
			get
			{
				if (this.AlgorithmName != null)
				{
					return 0;
				}
				if (this.HashValue == null)
				{
					return 0;
				}
				return (int)BitConverter.ToUInt16(this.HashValue, 0);
			}
			set
			{
				// Switches to the legacy form by dropping any algorithm name and salt.
				this.HashValue = BitConverter.GetBytes((ushort)value);
				this.AlgorithmName = null;
				this.SaltValue = null;
			}
		}

		internal void Copy(EncrypterInfo source)
		{
			this.AlgorithmName = source.AlgorithmName;
			// The arrays are shared with source, not copied.
			this.HashValue = source.HashValue;
			this.SaltValue = source.SaltValue;
			this.SpintCount = source.SpintCount;
		}

		internal bool VerifyPassword(string password)
		{
			if (this.AlgorithmName == null)
			{
				int hashPassword = this.HashPassword;
				// An empty password matches only when the first two hash bytes are zero.
				if (password == null || password == "")
				{
					return hashPassword == 0;
				}
				if (this.HashValue != null && this.HashValue.Length == 20)
				{
					try
					{
						PalHash palHash = new PalHash("SHA1");
						byte[] array = palHash.ComputeHash(Encoding.Unicode.GetBytes(password));
						for (int i = 0; i < array.Length; i++)
						{
							if (array[i] != this.HashValue[i])
							{
								return false;
							}
						}
					}
					catch (Exception)
					{
						return false;
					}
					return true;
				}
				// Otherwise the first two hash bytes are compared with the 16-bit legacy hash of
				// the password.
				if (hashPassword != (ushort)ExcelEncryption.Encrypt(password))
				{
					return false;
				}
				return true;
			}
			else
			{
				return Excel2010Decryptor.VerifyProtectPassword(password, this.AlgorithmName, this.HashValue, this.SaltValue, this.SpintCount);
			}
		}
	}
}
