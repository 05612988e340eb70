/*
 * Reads and writes length-prefixed byte blobs at offsets looked up by name. Every stream, offset,
 * transfer, store and session operation is dispatched through ResourceLoader7's invoker, keyed by
 * string identifiers. ReadBlob first transfers a 4-byte header, decodes it with ByteReader.adsg as
 * the payload length, then transfers that many bytes from offset+4. A cipher transform is cached
 * per thread when __nac8fb9bc4ef058acdbc5bb0b reports true; otherwise the session is kept and
 * fresh encryptors come from it.
 */
using System;
using System.IO;

internal sealed class BlobStore
{
	private static Stream GetStream()
	{
		return (Stream)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "IVih8Ci+'e", null);
	}

	private static int GetSegmentSize()
	{
		return (int)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "q/'k^Ci+'e", null);
	}

	private static byte[] GetPrimaryBytes()
	{
		return (byte[])ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "Y\\e,jCi+'e", null);
	}

	private static byte[] GetSecondaryBytes()
	{
		return (byte[])ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "l>:9OCi+'b", null);
	}

	/// <summary>
	/// Hands pdfBytes from index for length bytes to Transfer at the name's offset; no length
	/// header is added here.
	/// </summary>
	public static void WriteSegment(string fileName, byte[] pdfBytes, int index, int length)
	{
		if (BlobStore.stream == null)
		{
			BlobStore.stream = BlobStore.GetStream();
		}
		BlobStore.Transfer(BlobStore.GetOffset(fileName), pdfBytes, index, length);
	}

	public static byte[] ReadBlob(string fileName)
	{
		if (BlobStore.stream == null)
		{
			BlobStore.stream = BlobStore.GetStream();
		}
		// Layout at the offset: a 4-byte length, then that many payload bytes. The header buffer
		// is cleared once its length has been decoded.
		long ordinal = BlobStore.GetOffset(fileName);
		byte[] header = new byte[4];
		BlobStore.Transfer(ordinal, header, 0, 4);
		int num = ByteReader.adsg(header, 0);
		Array.Clear(header, 0, header.Length);
		byte[] array = new byte[num];
		BlobStore.Transfer(ordinal + 4L, array, 0, num);
		return array;
	}

	/// <summary>
	/// Three cases. A cached transform is returned with isCached true. If only a session is held, a
	/// new encryptor is made with isCached false, so the caller must dispose it. Otherwise a new
	/// session is created: if __nac8fb9bc4ef058acdbc5bb0b reports true, the transform is cached and
	/// the session disposed; else the session is kept and the transform handed out uncached.
	/// </summary>
	private static CipherTransform2 GetTransform(out bool isCached)
	{
		isCached = true;
		bool flag = BlobStore.transform != null;
		CipherTransform2 result;
		if (flag)
		{
			result = BlobStore.transform;
		}
		else
		{
			bool flag2 = BlobStore.session != null;
			if (flag2)
			{
				isCached = false;
				result = BlobStore.session.GetEncryptor();
			}
			else
			{
				CipherSession cipherSession = BlobStore.CreateSession();
				CipherTransform2 cipherTransform = cipherSession.GetEncryptor();
				bool flag3 = cipherTransform.__nac8fb9bc4ef058acdbc5bb0b();
				if (flag3)
				{
					BlobStore.transform = cipherTransform;
					cipherSession.Dispose();
				}
				else
				{
					BlobStore.session = cipherSession;
					isCached = false;
				}
				result = cipherTransform;
			}
		}
		return result;
	}

	/// <summary>
	/// transformSize is not thread-static, unlike the other caches, so the first thread to compute
	/// it sets it for all threads. A transform obtained uncached is disposed right after its size
	/// is read.
	/// </summary>
	private static int GetTransformSize()
	{
		bool flag = BlobStore.transformSize != null;
		int result;
		if (flag)
		{
			result = BlobStore.transformSize.Value;
		}
		else
		{
			bool flag2;
			CipherTransform2 cipherTransform = BlobStore.GetTransform(out flag2);
			BlobStore.transformSize = new int?(cipherTransform.__na7ff30343780687549bbad71());
			bool flag3 = !flag2;
			if (flag3)
			{
				cipherTransform.Dispose();
			}
			result = BlobStore.transformSize.Value;
		}
		return result;
	}

	private static CipherSession CreateSession()
	{
		return (CipherSession)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "lYUBPCi+()", null);
	}

	/// <summary>
	/// Packs ordinal, buffer, index and length, in that order, and dispatches them through
	/// invoker.hnie; nothing is returned.
	/// </summary>
	private static void Transfer(long ordinal, byte[] pdfBytes, int index, int length)
	{
		object[] array = new object[4];
		array[0] = ordinal;
		array[1] = pdfBytes;
		array[2] = index;
		array[3] = length;
		ArgumentInvoker invoker = ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd();
		Stream source = ResourceLoader7.dzdk();
		string text = "X_hfgCi+((";
		invoker.hnie(source, text, array);
	}

	private static void Store(long ordinal, byte[] pdfBytes)
	{
		object[] array = new object[2];
		array[0] = ordinal;
		array[1] = pdfBytes;
		ArgumentInvoker invoker = ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd();
		Stream source = ResourceLoader7.dzdk();
		string text = "?>XFmCi+($";
		invoker.hnie(source, text, array);
	}

	private static long GetOffset(string fileName)
	{
		object[] array = new object[1];
		array[0] = fileName;
		return (long)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "#]4<lCi+'u", array);
	}

	/// <summary>
	/// Thread-static, so each thread fetches its own stream on first use in WriteSegment or
	/// ReadBlob.
	/// </summary>
	[ThreadStatic]
	private static Stream stream;

	[ThreadStatic]
	private static CipherSession session;

	[ThreadStatic]
	private static CipherTransform2 transform;

	private static int? transformSize;
}
