/*
 * Reads entry data from a ContextWrapper and, for a ZipDataSource, checks it against a trailing
 * footer. WrapStream must run first. It hides the input's final 22 bytes behind
 * EndOfCentralDirectoryStream and sends the rest through a SHA-1 CryptoStream. VerifyAndReadFooter
 * later drains that stream and passes bmfg() to the held-back stream's auxb for the result.
 */
using System;
using System.IO;

internal abstract partial class ZipEntryReader
{
	internal sealed partial class EndOfCentralDirectoryStream : ReadOnlyStreamBase
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly Stream source;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int position;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int length;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly byte[] data = new byte[512];

		internal EndOfCentralDirectoryStream(Stream input)
		{
			int read = StreamUtil.axgd(input, data);
			// At least 22 bytes must arrive in the first fill of up to 512, or
			// EndOfStreamException is thrown. Only bytes before the last 22 are readable, so
			// reading 512 exposes 490.
			if (read < 22)
			{
				throw new EndOfStreamException();
			}
			source = input;
			position = 0;
			length = read - 22;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			StreamUtil.axgd(buffer, offset, count);
			int available = length - position;
			int target = offset;
			// Copies what is buffered and asks auxb() for more. When auxb() reports fewer than one
			// byte, it stops early and returns the short count.
			while (count > available)
			{
				Array.Copy(data, position, buffer, target, available);
				position += available;
				target += available;
				count -= available;
				available = auxb();
				if (available < 1)
				{
					return target - offset;
				}
			}
			Array.Copy(data, position, buffer, target, count);
			position += count;
			return target + count - offset;
		}

		public override int ReadByte()
		{
			if (position < length || auxb() >= 1)
			{
				return data[position++];
			}
			return -1;
		}
	}

	private readonly ContextWrapper context;

	private Stream currentStream;

	internal ZipEntryReader(ContextWrapper wrapper)
	{
		context = wrapper;
	}

	public virtual Stream GetStream()
	{
		return context.GetSession();
	}

	public bool IsSpecialSource()
	{
		return context is ZipDataSource;
	}

	public bool VerifyAndReadFooter()
	{
		if (!IsSpecialSource())
		{
			throw new ComputeException(StringTable.xjd(-301780156));
		}
		CryptoStream cryptoStream = (CryptoStream)currentStream;
		// Any unread bytes are consumed first, so the digest covers the whole body before the
		// footer check.
		if (cryptoStream.ReadByte() >= 0)
		{
			StreamUtil.axgd(cryptoStream);
		}
		return ((EndOfCentralDirectoryStream)cryptoStream.bmff()).auxb(cryptoStream.bmfg());
	}

	internal ICompressionEngine CreateLocator(string name)
	{
		// The suffix depends on whether the source is a ZipDataSource.
		string suffix = (IsSpecialSource() ? StringTable.xjd(-301780849) : StringTable.xjd(-301780840));
		return PartFactory.brlr(name + StringTable.xjd(-301357307) + suffix + StringTable.xjd(-301780859));
	}

	internal Stream WrapStream(Stream input)
	{
		if (IsSpecialSource())
		{
			EndOfCentralDirectoryStream footerStream = new EndOfCentralDirectoryStream(input);
			IByteStream digest = HashFactory.blwn(HashKind.Sha1);
			input = new CryptoStream(footerStream, digest, null);
		}
		currentStream = input;
		return input;
	}

	internal static void ValidateFooter(byte[] footer)
	{
		int length = footer.Length;
		byte first = footer[length - 4];
		byte second = footer[length - 3];
		byte third = footer[length - 2];
		byte fourth = footer[length - 1];
		// Passes when the last two bytes repeat the two before them or are both zero. Endings
		// 7,9,7,9 and 7,9,0,0 pass, 7,9,7,8 throws ChecksumException, and fewer than four bytes
		// throw IndexOutOfRangeException.
		bool repeated = third == first && fourth == second;
		bool zeroed = third == 0 && fourth == 0;
		if (!repeated && !zeroed)
		{
			throw new ChecksumException(StringTable.xjd(-301780748));
		}
	}
}
