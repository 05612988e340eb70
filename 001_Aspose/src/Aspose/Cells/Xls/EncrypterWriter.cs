/*
 * Rewrites a record stream in place, starting from the beginning. For each record it reads a
 * 2-byte type and a 2-byte signed length, then overwrites the record's data with its encrypted, or
 * for BIFF7 decrypted, form. The three Encrypt overloads serve different encrypter types, and
 * Decrypt reverses the BIFF7 case. Each skips some record types unchanged and leaves the first
 * four data bytes of type 0x85 as they were. Every transform is keyed by the stream offset of the
 * bytes it processes, which EncryptData and DecryptData derive from the position right after the
 * read. The stream must therefore be seekable and writable, and each call must directly follow its
 * read.
 */
using System;
using System.IO;
using Aspose.Cells.Xls;

namespace Aspose.Cells.Xls
{
	class EncrypterWriter
	{
		/// <summary>
		/// Set only by CreateEncrypter, so the two-argument EncryptData works only after the first
		/// Encrypt overload has run.
		/// </summary>
		private Aspose.Cells.Encryption.Encrypter m_Encrypter;
		public EncrypterWriter()
		{ }

		private void CreateEncrypter(Aspose.Cells.Encryption.Encrypter encrypter)
		{
			// A null argument makes the default encrypter be used.
			if (encrypter == null)
			{
				m_Encrypter = Encryption.Encrypter.CreateDefaultEncrypter();
			}
			else
				m_Encrypter = encrypter;
		}

		internal void Encrypt(Stream stream, Encryption.Encrypter encrypter)
		{
			this.CreateEncrypter(encrypter);
			stream.Seek(0, SeekOrigin.Begin);
			// The loop ends once the position reaches the stream length. Each pass consumes one
			// whole record, either by skipping it or by reading and writing back its data.
			while (true)
			{
				if (stream.Position >= stream.Length)
					break;

				byte[] typeData = new byte[2];
				stream.Read(typeData, 0, 2);

				ushort RecordType = BitConverter.ToUInt16(typeData, 0);
				switch (RecordType)
				{
					// These records are passed over by fixed byte counts from just after the type,
					// without reading their length field.
					case 0x0809:
						stream.Seek(18, SeekOrigin.Current);
						break;

					case 0xE1:
						stream.Seek(4, SeekOrigin.Current);
						break;

					case 0x2F:
					case 0x0138:
					case 0x0194:
					case 0x0195:
						stream.Read(typeData, 0, 2);
						short len = BitConverter.ToInt16(typeData, 0);
						stream.Seek(len, SeekOrigin.Current);
						break;
					// Four data bytes are skipped, and only the remaining len - 4 are encrypted,
					// at their own offset. Example: len 12 with the data starting at p reads 8
					// bytes ending at p + 12, seeks back 8 to p + 4, and overwrites those 8 bytes.
					case 0x85:
						{
							stream.Read(typeData, 0, 2);
							len = BitConverter.ToInt16(typeData, 0);
							stream.Seek(4, SeekOrigin.Current);
							typeData = new byte[len - 4];
							stream.Read(typeData, 0, len - 4);
							typeData = this.EncryptData(stream, typeData);
							stream.Seek(4 - (int)len, SeekOrigin.Current);
							stream.Write(typeData, 0, len - 4);
						}
						break;
					default:
						{
							stream.Read(typeData, 0, 2);
							len = BitConverter.ToInt16(typeData, 0);
							// Records with zero or negative length have nothing read or written,
							// so the next pass starts at the following record's type.
							if (len > 0)
							{
								typeData = new byte[len];
								stream.Read(typeData, 0, len);
								typeData = this.EncryptData(stream, typeData);
								// Seeking back by the length returns to the start of the data, so
								// the encrypted bytes replace the plain ones at the same place.
								stream.Seek(-len, SeekOrigin.Current);
								stream.Write(typeData, 0, len);
							}
						}
						break;
				}
			}
		}

		internal void Encrypt(Stream stream, Encryption.BIFF8XEncrypter encrypter)
		{
			stream.Seek(0, SeekOrigin.Begin);
			while (true)
			{
				if (stream.Position >= stream.Length)
					break;
				byte[] typeData = new byte[2];
				byte[] data = null;
				stream.Read(typeData, 0, 2);

				ushort RecordType = BitConverter.ToUInt16(typeData, 0);

				switch (RecordType)
				{
					case 0x0809:
						stream.Seek(18, SeekOrigin.Current);
						break;

					case 0xE1:
						stream.Seek(4, SeekOrigin.Current);
						break;

					case 0x2F:
						stream.Read(typeData, 0, 2);
						short len = BitConverter.ToInt16(typeData, 0);
						stream.Seek(len, SeekOrigin.Current);
						break;
					case 0x85:
						{
							stream.Read(typeData, 0, 2);
							len = BitConverter.ToInt16(typeData, 0);
							stream.Seek(4, SeekOrigin.Current);
							typeData = new byte[len - 4];
							stream.Read(typeData, 0, len - 4);
							typeData = this.EncryptData(stream, typeData, encrypter);
							stream.Seek(4 - (int)len, SeekOrigin.Current);
							stream.Write(typeData, 0, len - 4);
						}
						break;
					// Encrypted and written back like the default case, after which the encrypter
					// gets further calls.
					case 0x5C:
						stream.Read(typeData, 0, 2);
						len = BitConverter.ToInt16(typeData, 0);
						data = new byte[len];
						stream.Read(data, 0, len);
						data = this.EncryptData(stream, data, encrypter);
						stream.Seek(-len, SeekOrigin.Current);
						stream.Write(data, 0, len);

						encrypter.CreateNewKey((uint)0);
						uint streamoffset = (uint)(stream.Position - len);
						encrypter.ExcelDecrypt(data, streamoffset);

						break;
					default:
						stream.Read(typeData, 0, 2);
						len = BitConverter.ToInt16(typeData, 0);
						if (len != 0)
						{
							data = new byte[len];
							stream.Read(data, 0, len);
							data = this.EncryptData(stream, data, encrypter);
							stream.Seek(-len, SeekOrigin.Current);
							stream.Write(data, 0, len);
						}
						break;
				}
			}
		}

		/// <summary>
		/// The offset is where the record data started. For example, after reading 20 bytes that
		/// ended at position 120, the offset is 100.
		/// </summary>
		private byte[] EncryptData(Stream stream, byte[] recordData, Encryption.BIFF8XEncrypter encrypter)
		{
			uint streamOffset = (uint)(stream.Position - recordData.Length);
			return encrypter.ExcelEncrypt(recordData, streamOffset);
		}

		private byte[] EncryptData(Stream stream, byte[] recordData)
		{
			uint streamOffset = (uint)(stream.Position - recordData.Length);
			return m_Encrypter.Encrypt(recordData, 0, (ushort)recordData.Length, streamOffset);
		}

		private byte[] EncryptData(Stream stream, byte[] recordData, Encryption.BIFF7Encrypter encrypter)
		{
			int streamOffset = (int)(stream.Position - recordData.Length);
			return encrypter.Encrypt(recordData, (int)streamOffset, (short)recordData.Length);
		}

		private byte[] DecryptData(Stream stream, byte[] recordData, Encryption.BIFF7Encrypter encrypter)
		{
			int streamOffset = (int)(stream.Position - recordData.Length);
			return encrypter.Decrypt(recordData, (int)streamOffset, (short)recordData.Length);
		}

		/// <summary>
		/// Undoes Encrypt with a BIFF7Encrypter. Unlike Encrypt, it skips 0x2F, 0xE1 and 0x0809 by
		/// the length read from each record instead of by fixed counts.
		/// </summary>
		internal void Decrypt(Stream stream, Encryption.BIFF7Encrypter encrypter)
		{
			stream.Seek(0, SeekOrigin.Begin);
			while (true)
			{
				if (stream.Position >= stream.Length)
					break;
				byte[] typeData = new byte[2];
				stream.Read(typeData, 0, 2);
				ushort RecordType = BitConverter.ToUInt16(typeData, 0);

				switch (RecordType)
				{
					case 0x2F:
					case 0xE1:
					case 0x0809:
						{
							stream.Read(typeData, 0, 2);
							short len = BitConverter.ToInt16(typeData, 0);
							stream.Seek(len, SeekOrigin.Current);
						}
						break;
					// All len bytes are decrypted at the data's starting offset, but only bytes
					// from index 4 on are written back. Seeking by 4 - len puts the position 4
					// bytes into the data, so the first four stay as stored.
					case 0x85:
						{
							stream.Read(typeData, 0, 2);
							short len = BitConverter.ToInt16(typeData, 0);
							typeData = new byte[len];
							stream.Read(typeData, 0, len);
							typeData = this.DecryptData(stream, typeData, encrypter);
							stream.Seek(4 - (int)len, SeekOrigin.Current);
							stream.Write(typeData, 4, len - 4);
						}
						break;

					default:
						{
							stream.Read(typeData, 0, 2);
							short len = BitConverter.ToInt16(typeData, 0);
							if (len != 0)
							{
								typeData = new byte[len];
								stream.Read(typeData, 0, len);
								typeData = this.DecryptData(stream, typeData, encrypter);
								stream.Seek(-len, SeekOrigin.Current);
								stream.Write(typeData, 0, len);
							}
						}
						break;
				}
			}
		}

		internal void Encrypt(Stream stream, Encryption.BIFF7Encrypter encrypter)
		{
			stream.Seek(0, SeekOrigin.Begin);
			while (true)
			{
				if (stream.Position >= stream.Length)
					break;

				byte[] typeData = new byte[2];
				stream.Read(typeData, 0, 2);

				ushort RecordType = BitConverter.ToUInt16(typeData, 0);
				switch (RecordType)
				{
					case 0x0809:
						stream.Seek(18, SeekOrigin.Current);
						break;

					case 0xE1:
						stream.Seek(4, SeekOrigin.Current);
						break;

					// Skipped by a fixed 8 bytes here, while Decrypt skips the same type by its
					// read length.
					case 0x2F:
						{
							stream.Seek(8, SeekOrigin.Current);
						}
						break;
					// As in Decrypt, the whole data is encrypted at its starting offset, but only
					// bytes 4 onward replace the stream bytes. Example: len 12 at offset 100
					// encrypts offsets 100–111 and rewrites 104–111.
					case 0x85:
						{
							stream.Read(typeData, 0, 2);
							short len = BitConverter.ToInt16(typeData, 0);
							typeData = new byte[len];
							stream.Read(typeData, 0, len);
							typeData = this.EncryptData(stream, typeData, encrypter);
							stream.Seek(4 - (int)len, SeekOrigin.Current);
							stream.Write(typeData, 4, len - 4);
						}
						break;
					default:
						{
							stream.Read(typeData, 0, 2);
							short len = BitConverter.ToInt16(typeData, 0);
							if (len != 0)
							{
								typeData = new byte[len];
								stream.Read(typeData, 0, len);
								typeData = this.EncryptData(stream, typeData, encrypter);
								stream.Seek(-len, SeekOrigin.Current);
								stream.Write(typeData, 0, len);
							}
						}
						break;
				}
			}
		}
	}
}
