/*
 * Holds a JPEG image's size, its xtt data object and its metadata, and writes the image out as a
 * JPEG stream. Constructors set width, height and a fresh xtt from a reader, and take metadata
 * from a source JpegImage when the reader wraps one. Metadata accessors for Exif, JFIF, XMP,
 * comment, resolution and streams hold the cyev lock. Sub-objects displaced or detached from Exif
 * and JFIF are queued in bzij until ReleaseResources disposes them. Saving stamps a modification
 * time, then WriteImage emits the start marker, metadata segments, an optional Adobe segment, the
 * frame through the sequential, progressive or lossless writer, and the end marker.
 */
using System.Text;
using System.IO;
using System.Collections.Generic;
using System;
using System.Drawing;

internal sealed partial class JpegImage : ImageBase
{
	#region Constructors

	/// <summary>
	/// Initializes a new instance of the JpegImage class.
	/// </summary>
	/// <param name="fileName">The filename of the file with the <see cref="JpegImage"/>.</param>
	public JpegImage(string fileName)
	{
		// bzij collects disposable objects pulled off replaced or detached metadata; every
		// constructor creates it first so the setters and ReleaseResources never find it null.
		bzij = new List<ErrorReporter>();
		if (fileName == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422911458));
		}

		// Width and height come from the reader's cnhp() image; see the one-argument Initialize
		// near the end.
		Initialize(new StreamImageReader(fileName));
	}

	/// <summary>
	/// Initializes a new instance of the JpegImage class, given a stream.
	/// </summary>
	/// <param name="stream">Source data stream.</param>
	public JpegImage(Stream stream)
	{
		bzij = new List<ErrorReporter>();
		if (stream == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422911471));
		}

		Initialize(new StreamImageReader(stream));
	}

	/// <summary>
	/// Initializes a new instance of the JpegImage class, given a IW
	/// </summary>
	/// <param name="source">IW source data stream.</param>
	public JpegImage(ImageBase2 source)
	{
		bzij = new List<ErrorReporter>();
		if (source == null)
		{
			throw new ArgumentNullException(StringTable.ypf(1422911476));
		}

		// Here the size is read directly from source rather than through the reader's cnhp().
		Initialize(new StreamImageReader(source), source.Width(), source.Height());
	}

	/// <summary>
	/// Constructs a new image with a given color format and the original data.
	/// </summary>
	/// <param name="imageInfo">The color format to use.</param>
	public JpegImage(xtt imageInfo, int width, int height)
	{
		// Builds an image around an existing data object without any reader, so no pixel source is
		// attached and the metadata is whatever imageInfo already holds.
		bzij = new List<ErrorReporter>();
		bzie = imageInfo;
		bzif = width;
		bzid = height;
	}

	/// <summary>
	/// Constructs a new image with a given color format and pixel data.
	/// </summary>
	/// <param name="width">Width of the image allocated in points.</param>
	/// <param name="height">Height of the image alloceted in points.</param>
	/// <param name="format">Color format of the new image.</param>
	/// <param name="set">IAccess to populate the imagedata.</param>
	private JpegImage(int width, int height, ChannelOrder format, IFrameHost set)
	{
		bzij = new List<ErrorReporter>();
		// Initialize must run first because it replaces bzie with a new xtt; a color type set
		// before it would be lost.
		Initialize(set, width, height);
		switch (format)
		{
			case ChannelOrder.Grayscale:
				bzie.ggrn(ehk.Grayscale);
				break;
			case ChannelOrder.Bgr:
				bzie.ggrn(ehk.Rgb);
				break;
			case ChannelOrder.YCbCr:
				bzie.ggrn(ehk.YCbCr);
				break;
			case ChannelOrder.Cmyk:
				bzie.ggrn(ehk.Cmyk);
				break;
			case ChannelOrder.Ycck:
				bzie.ggrn(ehk.Ycck);
				break;
			// Any other channel order throws, but only after Initialize has already attached the
			// reader.
			default:
				throw new ArgumentOutOfRangeException(StringTable.ypf(1422911425));
		}
	}

	#endregion Constructors

	#region XImageInfo

	[System.Runtime.CompilerServices.SpecialName]
	public override ColorFormat ImageFormat()
	{
		return ColorFormat.Jpeg;
	}

	#endregion XImageInfo

	/// <summary>
	/// Returned without taking the cyev lock, unlike the metadata accessors below.
	/// </summary>
	public xtt GetJpegData()
	{
		return this.bzie;
	}

	/// <summary>
	/// Gets the number of bits per pixel.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override int PixelBitCount()
	{
		// Eight bits times the ecmt() value of the frame info, e.g. 3 gives 24; GetFrameInfo
		// throws for depths other than 8 or 12.
		return 8 * (int)GetFrameInfo().ecmt();
	}

	public string GetComment()
	{
		// cyev is the lock shared by every metadata accessor; C# locks are reentrant, so the
		// setters below can call these getters while already holding it.
		lock (cyev)
		{
			return bzie.ggrg();
		}
	}

	public void SetComment(string comment)
	{
		lock (cyev)
		{
			bzie.ggrh(comment);
		}
	}

	/// <summary>
	/// Gets the exif info of the image.
	/// </summary>
	public ehn GetExif()
	{
		lock (cyev)
		{
			return bzie.ggri();
		}
	}

	public void SetExif(ehn exif)
	{
		lock (cyev)
		{
			if (bzie != null)
			{
				// The old Exif's bgbu() object is queued for disposal only when a different Exif
				// is being set, so setting the same instance again keeps it alive.
				if (bzie.ggri() != null && bzie.ggri() != exif && bzie.ggri().bgbu() != null) bzij.Add((ErrorReporter)bzie.ggri().bgbu());
			}

			if (bzie != null)
			{
				bzie.ggrj(exif);
			}
		}
	}

	#region ISpecificData Members

	[System.Runtime.CompilerServices.SpecialName]
	public override EncoderSettings GetXmp()
	{
		lock (cyev)
		{
			return this.bzie.afrd();
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetXmp(EncoderSettings xmp)
	{
		lock (cyev)
		{
			bzie.afre(xmp);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Height()
	{
		return this.bzid;
	}

	#endregion ISpecificData Members

	#region XImageLayouting

	/// <summary>
	/// Gets the horizontal resolution Dots per inche
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override double GetHorizontalResolution()
	{
		lock (cyev)
		{
			// Exif is used only when both bgby and bgcg are present, though only bgby is read
			// here; otherwise the JFIF value is used, or 72 when there is no JFIF either.
			if (GetExif() != null && GetExif().bgby() != null && GetExif().bgcg() != null)
			{
				return GetExif().bgby().czaz();
			}
			else
			{
				return GetJfif() == null ? 72 : GetJfif().ctwe();
			}
		}
	}

	/// <summary>
	/// Sets the image resolution of the Width
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override void SetHorizontalResolution(double resolution)
	{
		// Writes the value into both Exif and JFIF, creating either one when missing, and marks
		// both as inches. The casts drop the fraction, so 300.7 is stored as 300.
		lock (cyev)
		{
			if (GetExif() == null)
			{
				SetExif(new ehn());
			}

			GetExif().bgbp(vos.Inch);
			GetExif().bgbz(new Resolution((uint)resolution));
			if (GetJfif() == null) SetJfif(new kzn());
			GetJfif().ctvz(fio.Inch);
			GetJfif().ctwf((short)resolution);
		}
	}

	public kzn GetJfif()
	{
		lock (cyev)
		{
			return this.bzie.ggre();
		}
	}

	public void SetJfif(kzn jfif)
	{
		lock (cyev)
		{
			if (bzie != null)
			{
				// Unlike SetExif, the old JFIF's ctwa() object is queued even when the same JFIF
				// instance is set again.
				if (bzie.ggre() != null && bzie.ggre().ctwa() != null) bzij.Add((ErrorReporter)bzie.ggre().ctwa());
			}

			if (bzie != null)
			{
				bzie.ggrf(jfif);
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ImageInfo GetFrameInfo()
	{
		lock (cyev)
		{
			// A new ImageInfo is built on every call from the stored color type and bits per
			// sample.
			return GetImageInfo(this.bzie.ggrm(), this.bzie.ggro());
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override double GetVerticalResolution()
	{
		lock (cyev)
		{
			// Uses the same presence test as the horizontal getter, so Exif's bgcg is read only
			// when bgby exists too.
			if (GetExif() != null && GetExif().bgby() != null && GetExif().bgcg() != null)
			{
				return GetExif().bgcg().czaz();
			}
			else
			{
				return GetJfif() == null ? 72 : GetJfif().ctwg();
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetVerticalResolution(double resolution)
	{
		// Mirrors SetHorizontalResolution, writing bgch into Exif and ctwh into JFIF.
		lock (cyev)
		{
			if (GetExif() == null)
			{
				SetExif(new ehn());
			}

			GetExif().bgbp(vos.Inch);
			GetExif().bgch(new Resolution((uint)resolution));
			if (GetJfif() == null) SetJfif(new kzn());
			GetJfif().ctvz(fio.Inch);
			GetJfif().ctwh((short)resolution);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Width()
	{
		return this.bzif;
	}

	#endregion XImageLayouting

	/// <summary>
	/// The primary and thumbnail streams are fields of this object. The source and ICC streams
	/// below are kept on bzie, so they travel with it into WriteImage.
	/// </summary>
	public jls GetPrimaryStream()
	{
		lock (cyev)
		{
			return this.bzih;
		}
	}

	public void SetPrimaryStream(jls stream)
	{
		lock (cyev)
		{
			bzih = stream;
		}
	}

	public jls GetThumbnailStream()
	{
		lock (cyev)
		{
			return this.bzii;
		}
	}

	public void SetThumbnailStream(jls stream)
	{
		lock (cyev)
		{
			bzii = stream;
		}
	}

	public jls GetSourceStream()
	{
		lock (cyev)
		{
			return bzie.ggrv();
		}
	}

	public void SetSourceStream(jls stream)
	{
		lock (cyev)
		{
			bzie.ggrw(stream);
		}
	}

	public jls GetIccStream()
	{
		lock (cyev)
		{
			return bzie.ggrx();
		}
	}

	public void SetIccStream(jls stream)
	{
		lock (cyev)
		{
			bzie.ggry(stream);
		}
	}

	/// <summary>
	/// The progressive flag is read and written without the lock.
	/// </summary>
	public bool IsProgressive()
	{
		return this.bzig;
	}

	public void SetProgressive(bool progressive) => bzig = progressive;

	public override DateTime GetDateTime(bool skipExif)
	{
		// Expects exactly one space separating a date and a time, each made of three
		// colon-separated numbers; any other shape throws gsh. Non-numeric parts make int.Parse
		// throw, and impossible values make the DateTime constructor throw. When skipExif is set,
		// or the Exif text is missing or empty, the base implementation decides.
		if (!skipExif && GetExif() != null && !string.IsNullOrEmpty(GetExif().bgas()))
		{
			var parts = GetExif().bgas().Split(' ');
			if (parts.Length != 2) throw new gsh(string.Format(StringTable.ypf(1422911438), GetExif().bgas()));

			var dateParts = parts[0].Split(':');
			if (dateParts.Length != 3) throw new gsh(string.Format(StringTable.ypf(1422911438), GetExif().bgas()));

			var timeParts = parts[1].Split(':');
			if (timeParts.Length != 3) throw new gsh(string.Format(StringTable.ypf(1422911438), GetExif().bgas()));

			return new DateTime(int.Parse(dateParts[0]), int.Parse(dateParts[1]), int.Parse(dateParts[2]), int.Parse(timeParts[0]), int.Parse(timeParts[1]),
				int.Parse(timeParts[2]));
		}
		return base.GetDateTime(skipExif);
	}

	public override void SetResolution(double horizontal, double vertical)
	{
		// Horizontal runs first, then vertical; the first setter creates Exif and JFIF when
		// needed, so the second finds them present.
		SetHorizontalResolution(horizontal);
		SetVerticalResolution(vertical);
	}

	/// <summary>
	/// Reads the Exif orientation value bgbe(), applies the matching flip and rotate combination
	/// through bflf, then records TopLeft so the same transform is not applied twice. An unlisted
	/// value throws before the reset. Without Exif nothing happens.
	/// </summary>
	public void ApplyResolutionUnit()
	{
		if (GetExif() != null)
		{
			switch (GetExif().bgbe())
			{
				case kkw.TopRight:
					bflf(Effect.FlipHorizontal);
					break;
				case kkw.BottomRight:
					bflf(Effect.FlipHorizontal | Effect.FlipVertical);
					break;
				case kkw.BottomLeft:
					bflf(Effect.FlipVertical);
					break;
				case kkw.LeftTop:
					bflf(Effect.Rotate90 | Effect.FlipHorizontal);
					break;
				case kkw.RightTop:
					bflf(Effect.Rotate90);
					break;
				case kkw.RightBottom:
					bflf(Effect.Rotate90 | Effect.FlipVertical);
					break;
				case kkw.LeftBottom:
					bflf(Effect.Rotate90 | Effect.FlipHorizontal | Effect.FlipVertical);
					break;
				case kkw.TopLeft:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			GetExif().bgbf(kkw.TopLeft);
		}
	}

	protected override bool CanHandle(ErrorReporter.ContentKind kind)
	{
		// Exif and JFIF content is claimed here; every other kind is left to the base class.
		if (kind == ErrorReporter.ContentKind.Exif || kind == ErrorReporter.ContentKind.Jfif)
		{
			return true;
		}

		return base.CanHandle(kind);
	}


	protected override void ReleaseResources()
	{
		IDisposable disposable = null;

		// The Exif and JFIF sub-objects are detached by setting them to null and then queued. The
		// loop below disposes them together with those displaced earlier by SetExif and SetJfif.
		if (GetExif() != null && GetExif().bgbu() != null)
		{
			bzij.Add((ErrorReporter)GetExif().bgbu());
			GetExif().bgbv(null);
		}

		if (GetJfif() != null && GetJfif().ctwa() != null)
		{
			bzij.Add((ErrorReporter)GetJfif().ctwa());
			GetJfif().ctwb(null);
		}

		foreach (ErrorReporter item in bzij)
		{
			disposable = item;
			if (disposable != null) disposable.Dispose();
		}

		// Base cleanup runs last, after every queued object has been disposed.
		base.ReleaseResources();
	}

	protected override void UpdateModifiedDate()
	{
		// Runs only when fezk() is true. A missing Exif is created here and installed through
		// SetExif. The time is UTC, and its six parts are formatted with a pattern from the string
		// table. Any failure is swallowed, so saving goes ahead without the new time, and the base
		// method runs in every case.
		if (fezk())
		{
			try
			{
				ehn exifInfo = GetExif();
				if (exifInfo == null)
				{
					exifInfo = new ehn();
				}
				DateTime now = DateTime.UtcNow;
				string s = string.Format(StringTable.ypf(1422911278), now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
				exifInfo.bgat(s);
				SetExif(exifInfo);
			}
			catch (Exception)
			{
			}
		}

		base.UpdateModifiedDate();
	}

	internal static byte[] BuildExifSegment(ehn exif)
	{
		// bgci() yields the payload bytes that are written after the six-byte identifier.
		var bytes = exif.bgci();
		// The payload plus the 8 bytes counted in the length field (2 for the length itself, 6 for
		// the Exif identifier) must fit the 16-bit segment length; 65528 + 8 = 65536 is the first
		// size that would not, so data of that size or larger is rejected rather than truncated.
		if (bytes.Length > 65527) throw new kqm(StringTable.ypf(1422911262));

		// The segment is assembled in a memory stream and returned as one array, so the caller
		// writes it in a single call.
		using (ImageData ms = new ImageData(new MemoryStream(), true))
		{
			mhe wr = new mhe(ms);
			//FFE1 - Exif APP1Marker
			wr.eyxt(new byte[] { 0xFF, 0xE1 });
			//Exif Data Length
			wr.eyyl((ushort)(bytes.Length + 8));
			//App1 Exif Marker
			wr.eyxt(new byte[] { 0x45, 0x78, 0x69, 0x66, 0x00, 0x00 });
			//Exif Data
			wr.eyxt(bytes);
			//Return Output Data
			return ms.ftes();
		}
	}

	internal static byte[] BuildXmpSegment(EncoderSettings xmp)
	{
		if (xmp == null) throw new ArgumentNullException(StringTable.ypf(1422909683));
		string description = xmp.fsba();
		byte[] data = System.Text.Encoding.UTF8.GetBytes(description);
		// offset is 29: two length bytes plus a 27-byte header. maxsize is 65533 - 29 = 65504, and
		// the test adds 2 + 29 to the data. So up to 65473 bytes of XMP text pass, giving a length
		// field of 65504, while 65474 bytes throw.
		const int offset = 2 + 27 /* header */;
		const int maxsize = 65533 - offset;
		if ((data.Length + 2 + offset) > maxsize) throw new kqm(string.Format(StringTable.ypf(1422909688), maxsize));

		ushort length = (ushort)(data.Length + 2 + offset);
		// The header bytes follow the length field directly and come before the UTF-8 XMP text.
		string header = StringTable.ypf(1422909483);
		byte[] headerData = System.Text.Encoding.UTF8.GetBytes(header);

		using (ImageData ms = new ImageData(new MemoryStream(), true))
		{
			mhe wr = new mhe(ms);
			wr.eyxt(new byte[] { 0xFF, 0xE1 });
			wr.eyyl(length);
			wr.eyxt(headerData);
			wr.eyxt(data);
			return ms.ftes();
		}
	}

	/// <summary>
	/// Creates the final JPEG data
	/// </summary>
	internal static void WriteImage(ImageBase2 image, Stream output, kzn jfif, ehn exif, EncoderSettings xmp, xtt data, Bounds2 bounds)
	{
		// Segments always go out in this order: start marker, JFIF, Exif, XMP, comment, optional
		// Adobe segment, frame, end marker.
		bnl writer = new bnl(output);
		WriteStartOfImage(writer);

		// The else below binds to the inner if. With resolution data present, an existing Exif
		// receives both values as whole-number resolutions in inches. Only when Exif is null is a
		// JFIF created if needed and given the values plus the unit mapped from ggsn(). Without
		// resolution data, neither is touched.
		if (data.afrj() != null) if (exif != null)
			{
				exif.bgbz(new Resolution((uint)data.afrj().dsno(), 1));
				exif.bgch(new Resolution((uint)data.afrj().dsnq(), 1));
				exif.bgbp(vos.Inch);
			}
		else
		{
			if (jfif == null) jfif = new kzn();
			jfif.ctwf((short)data.afrj().dsno());
			jfif.ctwh((short)data.afrj().dsnq());

			switch (data.ggsn())
			{
				case iko.None:
					jfif.ctvz(fio.None);
					break;
				case iko.Inch:
					jfif.ctvz(fio.Inch);
					break;
				case iko.Cm:
					jfif.ctvz(fio.Cm);
					break;
				default:
					throw new NotSupportedException(StringTable.ypf(1422909455) + data.ggsn());
			}
		}

		// kzn.ctwj writes the JFIF through writer; a null JFIF writes nothing.
		if (jfif != null) kzn.ctwj(jfif, writer);

		WriteExif(writer, exif);

		// WriteExif and WriteXmp return without output when given null.
		WriteXmp(writer, xmp);

		if (data != null) if (!string.IsNullOrEmpty(data.ggrg())) WriteComment(writer, data.ggrg());

		// For Ycck, a stream is chosen and a mutex is obtained for it from skw.fcxz(). The mutex
		// is handed back to dnua in the finally block, even when writing throws.
		if (data.ggrm() == ehk.Ycck)
		{
			System.IO.Stream stream = data.ggrx() != null ? data.ggrx().ckfr() : ImageFactory.cibg().ckfr();
			rdv cmykDataMutex = skw.fcxz().dntz(stream);
			try
			{
				lock (cmykDataMutex.bgnw())
				{
					// Inside the lock the stream is chosen again: the data's ICC stream if set,
					// otherwise the thumbnail stream of the source when it is a JpegImage,
					// otherwise ImageFactory's default.
					if (data.ggrx() != null)
					{
						stream = data.ggrx().ckfr();
					}
					else
					{
						JpegImage jpegImage = image as JpegImage;
						stream = (jpegImage != null && jpegImage.GetThumbnailStream() != null)
							? jpegImage.GetThumbnailStream().ckfr()
							: ImageFactory.cibg().ckfr();
					}
					vwh.fwpn(stream, output);
					uxh adobe = new uxh();
					// These Adobe segment values match the Rgb branch except the last one, which
					// is 2 here and 0 there.
					adobe.frnl((byte)(100));
					adobe.frnf((byte)(0));
					adobe.frnh((byte)(0));
					adobe.frnj((byte)(2));
					uxh.frnn(output, adobe);

					// The chosen stream is stored back as the ICC stream, and a default source
					// stream is filled in when none exists, so the data object passed in is
					// changed.
					data.ggry(new jls(stream));
					if (data.ggrv() == null) data.ggrw(ImageFactory.cibh());
				}
			}
			finally
			{
				skw.fcxz().dnua(cmykDataMutex);
			}
		}
		else if (data.ggrm() == ehk.Rgb)
		{
			uxh adobe = new uxh();
			adobe.frnl((byte)(100));
			adobe.frnf((byte)(0));
			adobe.frnh((byte)(0));
			adobe.frnj((byte)(0));
			uxh.frnn(output, adobe);
		}

		// The process type selects the encoder; any other value throws ArgumentException after the
		// header segments are already in output.
		switch (data.ggrk())
		{
			case xcv.Baseline:
			case xcv.Extended:
				WriteSequential(image, data, writer, bounds);

				break;
			case xcv.Progressive:
				WriteProgressive(image, data, writer, bounds);
				break;
			case xcv.Lossless:
				WriteLossless(image, data, writer, bounds);

				break;
			default:
				throw new System.ArgumentException();
		}

		WriteEndOfImage(writer);
	}

	/// <summary>
	/// Runs up to three passes over the pixels, each with its own fuo and ohf. Prepare collects
	/// pngInfo, an optional BuildPalette pass gathers the palette when fuo.bpic(data) is true, and
	/// Write produces the output. Results of earlier passes are handed to the constructors of later
	/// ones.
	/// </summary>
	private static void WriteSequential(ImageBase2 image, xtt data, bnl writer, Bounds2 bounds)
	{
		Header pdfFormat = new Header();
		ImageInfo newFormat = GetImageInfo(data.ggrm(), data.ggro());
		Bounds2 frameBounds = new Bounds2(0, 0, bounds.chyb(), bounds.chyd());
		List<pyp[]> palette = null;
		pdx pngInfo = null;
		mts pass = mts.Prepare;

		bool bRunPass = true;
		while (bRunPass)
		{
			using (fuo passWriter = new fuo(frameBounds, data, writer, newFormat, pass, palette, image.afsz()))
			{
				ohf frameModifier = new ohf(writer, data, frameBounds, newFormat, passWriter, pass, pngInfo);

				pdfFormat.dhya(newFormat);

				// cropRect is the overlap of the image's aeei() area and bounds; when it has no
				// chyb or chyd extent no pixels are sent, yet the pass still advances.
				Bounds2 cropRect = Bounds2.chyu(image.aeei(), bounds);
				if (cropRect.chyb() > 0 && cropRect.chyd() > 0)
				{
					// Direct path: when akeu() holds, the target format's ecms matches the
					// image's, and the data is not Ycck, rows go through akfa without color
					// conversion. The last setting is bounds chyb times ecmt, e.g. 100 × 3 = 300.
					if (image.akeu() && pdfFormat.dhxz().ecms() == image.GetFrameInfo().ecms() && data.ggrm() != ehk.Ycck)
					{
						pdfFormat.dhyc(null);
						pdfFormat.dhyi(image.fezo());
						pdfFormat.dhyk(image.fezq());
						pdfFormat.dhyg(image.fezm());
						pdfFormat.dhym(bounds.chyb() * pdfFormat.dhxz().ecmt());

						using (wuy set = new wuy(image, pdfFormat, bounds, frameModifier))
						{
							image.akfa(cropRect, cropRect, pdfFormat, set);
						}
					}
					else
					{
						// Otherwise pixels pass through a chain: pha converts for frameModifier
						// and rrs wraps it. pyb and bvb wrappers are added on top when the image
						// and data ask for them, and the outermost wrapper receives the pixels
						// from akez.
						pha colorEf = pha.dtsp(frameModifier, data);
						using (rrs grayEf = new rrs(image, bounds, colorEf, image.fbcb()))
						{
							Context modEf = grayEf;
							if (image.bfkq())
							{
								Adjustment adjustment = image.bfks();
								int first = adjustment.czhg();
								adjustment = image.bfkj();
								modEf = new pyb(first, adjustment.czhg(), modEf);
							}
							if (image.bwaq() && data.ggsl())
							{
								Adjustment adjustment = Adjustment.czgo();
								modEf = new bvb(adjustment.czhg(), modEf);
							}

							image.akez(cropRect, modEf);
						}
					}
				}

				if (frameModifier != null)
				{
					// dofp(true) finishes the pass, and the value returned by dofm() is what the
					// tests below check, so it decides which pass comes next.
					frameModifier.dofp(true);
					pass = frameModifier.dofm();
				}

				if (pass == mts.Prepare)
				{
					pngInfo = frameModifier.dofl();
					pass = fuo.bpic(data) ? mts.BuildPalette : mts.Write;
				}
				else if (pass == mts.BuildPalette)
				{
					palette = passWriter.bphq();
					pass = mts.Write;
				}
				else if (pass == mts.Write)
				{
					// Only a completed Write pass ends the loop.
					bRunPass = false;
				}
			}
		}
	}

	/// <summary>
	/// Single pass through one phc encoder sized to the cropped area at ralvavex.dohq(). The direct
	/// path returns early, and the using blocks still dispose wuy and the encoder. Unlike the
	/// sequential writer, pyb is added only when both bfkq() and bfkt() are true.
	/// </summary>
	private static void WriteProgressive(ImageBase2 image, xtt data, bnl writer, Bounds2 bounds)
	{
		Header pdfFormat = new Header();
		Context frameModifier;

		ImageInfo grayFormat = GetProgressiveImageInfo(data.ggrm(), data.ggro());
		Bounds2 cropRect = Bounds2.chyu(image.aeei(), bounds);

		using (phc encoder = new phc(new Bounds2(ralvavex.dohq(), cropRect.chxv()), data, writer, image.afsz()))
		{
			kkv frameWriter = new kkv(writer, grayFormat, encoder);
			pdfFormat.dhya(grayFormat);

			if (cropRect.chyb() > 0 && cropRect.chyd() > 0)
			{
				if (image.akeu() && pdfFormat.dhxz().ecms() == image.GetFrameInfo().ecms() && data.ggrm() != ehk.Ycck)
				{
					pdfFormat.dhyc(null);
					pdfFormat.dhyi(image.fezo());
					pdfFormat.dhyk(image.fezq());
					pdfFormat.dhyg(image.fezm());
					pdfFormat.dhym(bounds.chyb() * pdfFormat.dhxz().ecmt());

					using (wuy set = new wuy(image, pdfFormat, bounds, frameWriter))
					{
						image.akfa(cropRect, cropRect, pdfFormat, set);
						return;
					}
				}

				pha colorEf = pha.dtsp(frameWriter, data);
				using (rrs grayEf = new rrs(image, bounds, colorEf, image.fbcb()))
				{
					frameModifier = grayEf;
					if (image.bfkq() && image.bfkt())
					{
						Adjustment adjustment = image.bfks();
						int first = adjustment.czhg();
						adjustment = image.bfkj();
						frameModifier = new pyb(first, adjustment.czhg(), frameModifier);
					}
					if (image.bwaq() && data.ggsl())
					{
						Adjustment adjustment = Adjustment.czgo();
						frameModifier = new bvb(adjustment.czhg(), frameModifier);
					}

					image.akez(cropRect, frameModifier);
				}
			}
		}
	}

	/// <summary>
	/// Fills bnk parameters from the data object: crop size, the values Initialize stored from a
	/// lossless source, bits per sample, and the ecmt count of the target format.
	/// </summary>
	private static void WriteLossless(ImageBase2 image, xtt data, bnl writer, Bounds2 bounds)
	{
		ImageInfo grayFormat = GetLosslessImageInfo(data.ggrm(), data.ggro());
		Bounds2 cropRect = Bounds2.chyu(image.aeei(), bounds);

		bnk parameters = new bnk();
		parameters.apav((int)cropRect.chyb());
		parameters.apax((int)cropRect.chyd());
		parameters.apbf(data.ggrz());
		parameters.apbh(data.ggsb());
		parameters.apbj(data.ggsd());

		parameters.apaz(data.ggro());
		parameters.apbd(grayFormat.ecmt());
		byte[] decodeValues = data.ggsf();
		byte[] lastValues = data.ggsh();
		// Both arrays have apbc() entries; without stored values every entry is 1, so three
		// entries give {1, 1, 1}.
		byte[] decode = new byte[parameters.apbc()];
		byte[] last = new byte[parameters.apbc()];
		int i;
		for (i = 0; i < parameters.apbc(); i++)
		{
			decode[i] = decodeValues == null ? (byte)(1) : decodeValues[i];
			last[i] = lastValues == null ? (byte)(1) : lastValues[i];
		}
		parameters.apbn(decode);
		parameters.apbp(last);
		// apby() runs only after every parameter has been set.
		parameters.apby();

		using (ejl frameWriter = new ejl(writer, parameters, new Bounds2(ralvavex.dohq(), cropRect.chxv()), image.afsz()))
		{
			var pdfFormat = new Header();
			pdfFormat.dhya(grayFormat);

			// Uses the same direct path and conversion chain as the progressive writer, fed to ejl
			// instead.
			if (cropRect.chyb() > 0 && cropRect.chyd() > 0)
			{
				if (image.akeu() && pdfFormat.dhxz().ecms() == image.GetFrameInfo().ecms() && data.ggrm() != ehk.Ycck)
				{
					pdfFormat.dhyc(null);
					pdfFormat.dhyi(image.fezo());
					pdfFormat.dhyk(image.fezq());
					pdfFormat.dhyg(image.fezm());
					pdfFormat.dhym(bounds.chyb() * pdfFormat.dhxz().ecmt());

					using (wuy set = new wuy(image, pdfFormat, bounds, frameWriter))
					{
						image.akfa(cropRect, cropRect, pdfFormat, set);
						return;
					}
				}

				pha converter = pha.dtsp(frameWriter, data);
				using (rrs colorEf = new rrs(image, bounds, converter, image.fbcb()))
				{
					Context modifier = colorEf;
					if (image.bfkq() && image.bfkt())
					{
						Adjustment adjustment = image.bfks();
						int first = adjustment.czhg();
						adjustment = image.bfkj();
						modifier = new pyb(first, adjustment.czhg(), modifier);
					}
					if (image.bwaq() && data.ggsl())
					{
						Adjustment adjustment = Adjustment.czgo();
						modifier = new bvb(adjustment.czhg(), modifier);
					}

					image.akez(cropRect, modifier);
				}
			}
		}
	}

	private static ImageInfo GetImageInfo(ehk colorType, int bitsPerSample)
	{
		// Only 8 and 12 bits are accepted; other depths throw NotSupportedException, and an
		// unknown color type throws ArgumentOutOfRangeException.
		switch (bitsPerSample)
		{
			case 8:
			case 12:
				ImageInfo format;
				switch (colorType)
				{
					case ehk.Grayscale:
						format = ImageInfo.ecmw(bitsPerSample);
						break;

					case ehk.YCbCr:
						format = ImageInfo.ecnc(bitsPerSample);
						break;

					case ehk.Cmyk:
						format = ImageInfo.ecnd(bitsPerSample);
						break;

					case ehk.Rgb:
						format = ImageInfo.ecmy(bitsPerSample);
						break;

					case ehk.Ycck:
						format = ImageInfo.ecne(bitsPerSample);
						break;

					default:
						throw new ArgumentOutOfRangeException(StringTable.ypf(1422909861));
				}
				return format;

			default:
				throw new NotSupportedException(StringTable.ypf(1422909548));
		}
	}

	private static ImageInfo GetProgressiveImageInfo(ehk colorType, byte bitsPerSample)
	{
		// The first check lets 2 to 16 through, but the second rejects anything above 8, so only 2
		// to 8 reach the switch; 12, for example, passes the first check and fails the second.
		if (bitsPerSample < 2 || bitsPerSample > 16)
			throw new NotSupportedException(StringTable.ypf(1422909874));

		if (bitsPerSample > 8)
			throw new NotSupportedException(StringTable.ypf(1422909928));

		switch (colorType)
		{
			case ehk.Grayscale:
				return ImageInfo.ecmw(bitsPerSample);

			case ehk.YCbCr:
				return ImageInfo.ecnc(bitsPerSample);

			case ehk.Rgb:
				return ImageInfo.ecmy(bitsPerSample);

			case ehk.Cmyk:
				return ImageInfo.ecnd(bitsPerSample);

			case ehk.Ycck:
				return ImageInfo.ecne(bitsPerSample);

			default:
				throw new ArgumentOutOfRangeException(StringTable.ypf(1422909735));
		}
	}

	private static ImageInfo GetLosslessImageInfo(ehk colorType, byte bitsPerSample)
	{
		// Same range rules as the progressive variant, so in effect only 2 to 8 bits are accepted.
		if (bitsPerSample < 2 || bitsPerSample > 16) throw new NotSupportedException(StringTable.ypf(1422909740));

		if (bitsPerSample > 8) throw new NotSupportedException(StringTable.ypf(1422909794));

		switch (colorType)
		{
			case ehk.Grayscale:
				return ImageInfo.ecmw(bitsPerSample);

			case ehk.YCbCr:
				return ImageInfo.ecnc(bitsPerSample);

			case ehk.Rgb:
				return ImageInfo.ecmy(bitsPerSample);

			case ehk.Cmyk:
				return ImageInfo.ecnd(bitsPerSample);

			case ehk.Ycck:
				return ImageInfo.ecne(bitsPerSample);

			default:
				throw new ArgumentOutOfRangeException(StringTable.ypf(1422910123));
		}
	}

	protected override void SaveToStream(Stream stream)
	{
		// The timestamp is refreshed first so the Exif written next carries it; aeei() supplies
		// the bounds.
		UpdateModifiedDate();
		WriteImage(this, stream, GetJfif(), GetExif(), GetXmp(), bzie, aeei());
	}

	protected override void SetDimensions(int width, int height)
	{
		this.bzif = width;
		this.bzid = height;
	}

	private static void WriteExif(ImageData output, ehn exif)
	{
		// Without Exif no Exif segment is written.
		if (exif == null) return;
		byte[] segment = BuildExifSegment(exif);
		output.abyp(segment, 0, segment.Length);
	}

	private static void WriteXmp(ImageData output, EncoderSettings xmp)
	{
		if (xmp == null) return;

		byte[] tag = BuildXmpSegment(xmp);
		output.abyp(tag, 0, tag.Length);
	}

	private static void WriteStartOfImage(ImageData output)
	{
		// 0xFF 0xD8 is the JPEG start-of-image marker.
		output.fter(0xff);
		output.fter(0xD8);
	}

	private static void WriteEndOfImage(bnl output)
	{
		// 0xFF 0xD9 is the JPEG end-of-image marker and closes the stream.
		output.fter(0xff);
		output.fter(0xD9);
	}

	private static void WriteComment(ImageData output, string comment)
	{
		// Null or empty comments write nothing, matching the check in WriteImage.
		if (string.IsNullOrEmpty(comment)) return;

		byte[] com;
		byte[] text = System.Text.Encoding.UTF8.GetBytes(comment);
		if (text.Length > 65533) throw new kqm("The comment is too long to be stored in a JPEG comment segment.");
		using (ImageData ms = new ImageData(new MemoryStream(), true))
		{
			mhe wr = new mhe(ms);
			wr.eyxt(new byte[] { 0xFF, 0xFE }); //COM Marker
			// The length field counts its own 2 bytes plus the UTF-8 text, not the marker; longer
			// text is refused above, as it would wrap the ushort.
			wr.eyyl((ushort)(text.Length + 2));
			wr.eyxt(text);
			com = ms.ftes();
		}
		output.abyp(com, 0, com.Length);
	}

	private void Initialize(StreamImageReader reader) => Initialize(reader, reader.cnhp().Width(), reader.cnhp().Height());

	private void Initialize(IFrameHost reader, int width, int height)
	{
		// fezt attaches the reader before any field is set. bzie is always replaced by a new xtt
		// here, so metadata set before Initialize is dropped.
		fezt(reader);

		this.bzif = width;
		this.bzid = height;
		this.bzie = new xtt();

		// For a qdz frame reader, lossless settings are stored only for Lossless streams. The
		// per-component dvhz and dvit values and the process type are stored for every type, and
		// WriteLossless reads them back.
		if (reader is qdz frameReader)
		{
			if (frameReader.dykt() == xcv.Lossless)
			{
				bzie.ggsa(frameReader.dyku().dxdw().dkkh);
				bzie.ggsc((jpb)frameReader.dyku().dxdw().dkkg);
				bzie.ggse(frameReader.dyku().dxdy());
			}

			var components = frameReader.dyku().dxds().brks();
			byte[] decode = new byte[components.Length];
			byte[] last = new byte[components.Length];
			for (int i = 0; i < components.Length; i++)
			{
				decode[i] = components[i].dvhz();
				last[i] = components[i].dvit();
			}

			bzie.ggsg(decode);
			bzie.ggsi(last);

			bzie.ggrl(frameReader.dykt());
		}

		// When the reader wraps a JpegImage, that image's Exif, comment, JFIF and XMP are read
		// through its locked getters and placed on the new data object.
		if (reader is StreamImageReader jpegReader && jpegReader.cnhp() != null)
		{
			var source = jpegReader.cnhp() as JpegImage;
			if (source != null)
			{
				bzie.ggrj(source.GetExif());
				bzie.ggrh(source.GetComment());
				bzie.ggrf(source.GetJfif());
				bzie.afre(source.GetXmp());
			}
		}
	}

	/// <summary>
	/// Creates a new image.
	/// </summary>
	/// <param name="width">Width of the image alloceted in points.</param>
	/// <param name="height">Height of the image allocated in points.</param>
	/// <param name="format">Color format of the new image.</param>
	/// <param name="set">IAccess to populate the imagedata.</param>
	internal static JpegImage CreateImage(int width, int height, ChannelOrder format, IFrameHost set)
	{
		// Goes through the private constructor, which maps format to the color type after
		// attaching set.
		return new JpegImage(width, height, format, set);
	}
}
