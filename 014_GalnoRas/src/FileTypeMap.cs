/*
 * Maps extension strings to DocumentExtension values and provides stream helpers used around
 * conversion. A static constructor fills one case-sensitive dictionary whose keys are resource
 * strings. GetFileType lowercases its argument with the invariant culture before looking it up and
 * returns Undefined when no key matches. The stream helpers rewind a stream and copy its full
 * contents in 16 KB chunks into a byte array, a ReadOnlyStreamWrapper or a BufferedOutputStream.
 * CloseAll and CloseOne close wrappers and discard any error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GalnoRas.Conversion.Options.Convert;

internal static class FileTypeMap
{
	/// <summary>
	/// The runtime runs this constructor once, before the first access to any static member, so
	/// GetFileType never sees a half-built map. Each Add throws ArgumentException if two resource
	/// ids resolve to the same string. That would surface as a TypeInitializationException on first
	/// use, leaving the class unusable for the rest of the process.
	/// </summary>
	static FileTypeMap()
	{
		// The dictionary uses the default ordinal, case-sensitive comparer, and GetFileType always
		// lowercases its query. A key containing any uppercase letter could therefore never be
		// found, so every resource value added here has to be lowercase.
		FileTypeMap.FileTypes = new Dictionary<string, DocumentExtension>();
		// Word-processing entries start here; on each line, the string returned for the resource
		// id becomes the lookup key for one enum value.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096738), DocumentExtension.Doc);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096906), DocumentExtension.Docm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096832), DocumentExtension.Docx);
		// Chm sits among the word-processing values, but its position has no effect because the
		// map is only ever queried by key.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096733), DocumentExtension.Chm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061093970), DocumentExtension.Dot);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061094011), DocumentExtension.Dotm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061093944), DocumentExtension.Dotx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061094091), DocumentExtension.Rtf);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061094219), DocumentExtension.Txt);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061094033), DocumentExtension.Odt);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061094074), DocumentExtension.Ott);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124920), DocumentExtension.Mobi);
		// Source-code and plain-text values follow, with Json, Log, Md and Sql mixed in. The
		// grouping here is only by order; the code checks nothing about it.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148710), DocumentExtension.Cs);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148713), DocumentExtension.Vb);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148880), DocumentExtension.Asm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148890), DocumentExtension.As);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148877), DocumentExtension.As3);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148919), DocumentExtension.Bat);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148921), DocumentExtension.C);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061098555), DocumentExtension.Cc);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148897), DocumentExtension.Cxx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148907), DocumentExtension.Cmake);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148831), DocumentExtension.Cpp);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148801), DocumentExtension.Css);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148811), DocumentExtension.Diff);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148860), DocumentExtension.Erb);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148838), DocumentExtension.Groovy);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149013), DocumentExtension.H);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149021), DocumentExtension.Haml);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148998), DocumentExtension.Hh);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149001), DocumentExtension.Java);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096677), DocumentExtension.Json);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149042), DocumentExtension.Less);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119933), DocumentExtension.Log);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149031), DocumentExtension.M);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149039), DocumentExtension.Make);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148944), DocumentExtension.Ml);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061094251), DocumentExtension.Md);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148955), DocumentExtension.Mm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148930), DocumentExtension.Php);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148980), DocumentExtension.Pl);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148991), DocumentExtension.Properties);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061148974), DocumentExtension.Py);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149137), DocumentExtension.Rb);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149144), DocumentExtension.Rst);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149122), DocumentExtension.Sass);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149175), DocumentExtension.Scala);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149179), DocumentExtension.Scm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149165), DocumentExtension.Script);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149072), DocumentExtension.Sh);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149083), DocumentExtension.Sml);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119060), DocumentExtension.Sql);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149069), DocumentExtension.Vim);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149111), DocumentExtension.Yaml);
		// Spreadsheet values follow. Xls2003 is a separate enum value with its own key, not an
		// alias of Xls.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123372), DocumentExtension.Xls);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123534), DocumentExtension.Xlsx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123460), DocumentExtension.Xlsm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096030), DocumentExtension.Xlsb);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096204), DocumentExtension.Csv);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149112), DocumentExtension.Xls2003);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096032), DocumentExtension.Ods);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096232), DocumentExtension.Fods);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061095947), DocumentExtension.Ots);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096133), DocumentExtension.Xltx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096105), DocumentExtension.Xltm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096080), DocumentExtension.Xlt);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096274), DocumentExtension.Tsv);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096292), DocumentExtension.Xlam);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096350), DocumentExtension.Sxc);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096354), DocumentExtension.Numbers);
		// Presentation values, from Ppt through Ppsm.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123680), DocumentExtension.Ppt);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123592), DocumentExtension.Pps);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123798), DocumentExtension.Pptx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123808), DocumentExtension.Ppsx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123760), DocumentExtension.Odp);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123129), DocumentExtension.Fodp);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123917), DocumentExtension.Otp);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124051), DocumentExtension.Pot);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123870), DocumentExtension.Potx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124095), DocumentExtension.Potm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124006), DocumentExtension.Pptm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123174), DocumentExtension.Ppsm);
		// Pdf, Epub, Tex and printer-language values, then XML and web values. Htm, Html and Html5
		// are three distinct values, so a caller comparing against one of them will not match the
		// others.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122465), DocumentExtension.Pdf);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124889), DocumentExtension.Epub);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122365), DocumentExtension.Tex);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122523), DocumentExtension.Ps);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122230), DocumentExtension.Eps);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122552), DocumentExtension.Pcl);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096642), DocumentExtension.Xml);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096622), DocumentExtension.Htm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096606), DocumentExtension.Html);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061149102), DocumentExtension.Html5);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122442), DocumentExtension.Oxps);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122414), DocumentExtension.Xps);
		// Image and vector-graphics values follow. Tiff and Tif, and likewise Jpeg and Jpg, are
		// separate enum values reached by separate keys, so code that treats them alike has to
		// test both.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061126006), DocumentExtension.Tiff);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125912), DocumentExtension.Tif);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125927), DocumentExtension.Jpeg);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125890), DocumentExtension.Jpg);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125928), DocumentExtension.Png);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061126131), DocumentExtension.Gif);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061150290), DocumentExtension.Apng);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061126029), DocumentExtension.Bmp);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122823), DocumentExtension.Tga);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061126063), DocumentExtension.Ico);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122717), DocumentExtension.Ai);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125185), DocumentExtension.Psd);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122860), DocumentExtension.Psb);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122603), DocumentExtension.Djvu);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125144), DocumentExtension.Wmf);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122931), DocumentExtension.Wmz);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125179), DocumentExtension.Emf);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122724), DocumentExtension.Emz);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125325), DocumentExtension.Dcm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125269), DocumentExtension.Webp);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125257), DocumentExtension.Dng);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061121741), DocumentExtension.Svg);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122300), DocumentExtension.Svgz);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125470), DocumentExtension.Jp2);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123016), DocumentExtension.Fodg);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125472), DocumentExtension.Odg);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125386), DocumentExtension.J2c);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125584), DocumentExtension.J2k);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122565), DocumentExtension.Jpc);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125594), DocumentExtension.Jpx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125601), DocumentExtension.Jpf);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125611), DocumentExtension.Jpm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122373), DocumentExtension.Cgm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125533), DocumentExtension.Cdr);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125548), DocumentExtension.Cmx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122676), DocumentExtension.Dib);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122575), DocumentExtension.Jls);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122767), DocumentExtension.Otg);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122961), DocumentExtension.Jfif);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122983), DocumentExtension.Heic);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122113), DocumentExtension.Avif);
		// Archive and compression values follow. Gzip and SevenZ are each added on two lines with
		// different resource ids, so two different key strings resolve to the same enum value.
		// GetFileType cannot report which of the two keys matched.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118342), DocumentExtension.Gzip);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118305), DocumentExtension.Zip);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118449), DocumentExtension.Tar);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119566), DocumentExtension.Bz2);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118221), DocumentExtension.Rar);
		// This is the second key for Gzip. Its resource string must differ from the earlier Gzip
		// key, or Add throws.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118368), DocumentExtension.Gzip);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118250), DocumentExtension.SevenZ);
		// This is the second key for SevenZ; the same rule applies as for the second Gzip key.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061150279), DocumentExtension.SevenZ);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119508), DocumentExtension.Lz);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119743), DocumentExtension.Cpio);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119709), DocumentExtension.Xz);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119621), DocumentExtension.Cab);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119536), DocumentExtension.Z);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119648), DocumentExtension.Lzma);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119822), DocumentExtension.Zst);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119769), DocumentExtension.Iso);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119801), DocumentExtension.Uue);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119963), DocumentExtension.Lha);
		// Project-schedule values: Mpt, Mpp, Mpx and Xer.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123280), DocumentExtension.Mpt);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123301), DocumentExtension.Mpp);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123202), DocumentExtension.Mpx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061123410), DocumentExtension.Xer);
		// Email and contact values. Vcf and Vcard are separate enum values, not aliases, and Mht,
		// Nsf and Olm are also added in this stretch.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061125032), DocumentExtension.Msg);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124215), DocumentExtension.Eml);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124316), DocumentExtension.Mbox);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124116), DocumentExtension.Emlx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124346), DocumentExtension.Pst);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124274), DocumentExtension.Ost);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124144), DocumentExtension.Vcf);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061150282), DocumentExtension.Vcard);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061096784), DocumentExtension.Mht);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119976), DocumentExtension.Nsf);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124420), DocumentExtension.Olm);
		// Diagram values, from Vsd through Vstm.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119278), DocumentExtension.Vsd);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119435), DocumentExtension.Vsdx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119484), DocumentExtension.Vss);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119385), DocumentExtension.Vst);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061119398), DocumentExtension.Vsx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124687), DocumentExtension.Vtx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124631), DocumentExtension.Vdw);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124667), DocumentExtension.Vdx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124800), DocumentExtension.Vssx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124853), DocumentExtension.Vstx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124862), DocumentExtension.Vsdm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124749), DocumentExtension.Vssm);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061124959), DocumentExtension.Vstm);
		// Js is added after the diagram block rather than with the other source-code values. Its
		// placement changes nothing, because lookup is by key only.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061150334), DocumentExtension.Js);
		// CAD and plotter values. Hpg and Hpgl are separate enum values.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118780), DocumentExtension.Dxf);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118915), DocumentExtension.Dwg);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118099), DocumentExtension.Dwt);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118865), DocumentExtension.Dgn);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118904), DocumentExtension.Dwf);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118138), DocumentExtension.Dwfx);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118017), DocumentExtension.Stl);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118062), DocumentExtension.Ifc);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118009), DocumentExtension.Plt);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118127), DocumentExtension.Cf2);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061150305), DocumentExtension.Hpg);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061150315), DocumentExtension.Hpgl);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061118162), DocumentExtension.Igs);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061112969), DocumentExtension.Obj);
		// One and Fbx close the map. Any string not added in this constructor makes GetFileType
		// return Undefined.
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061122065), DocumentExtension.One);
		FileTypeMap.FileTypes.Add(ResourceStrings.GetString(1061095549), DocumentExtension.Fbx);
	}

	/// <summary>
	/// Loads the whole of str into memory through ToByteArray before wrapping it. For a
	/// MemoryStream, that means the full buffer, regardless of its current Position.
	/// </summary>
	public static ReadOnlyStreamWrapper WrapStream(Stream str)
	{
		return new ReadOnlyStreamWrapper(FileTypeMap.ToByteArray(str));
	}

	/// <summary>
	/// Rewinds str to the start before copying, so the caller's position is ignored and the stream
	/// is left at its end. A non-seekable stream makes Seek throw NotSupportedException before
	/// anything is copied. str is not disposed here.
	/// </summary>
	public static BufferedOutputStream ReadAllToStream(Stream str)
	{
		byte[] buffer = new byte[16384];
		BufferedOutputStream bufferedStream = new BufferedOutputStream();
		str.Seek(0L, SeekOrigin.Begin);
		int count;
		// Read may return fewer than 16384 bytes, so only count bytes are written each time, and
		// the loop ends on the first read that returns zero. For example, a 40,000-byte stream may
		// be read as 16,384 + 16,384 + 7,232 bytes, then 0.
		while ((count = str.Read(buffer, 0, buffer.Length)) > 0)
		{
			bufferedStream.Write(buffer, 0, count);
		}
		return bufferedStream;
	}

	/// <summary>
	/// Two shortcuts skip the copy loop. A MemoryStream returns ToArray, which copies its whole
	/// content regardless of Position, and a BufferedOutputStream returns GetBytes. Neither
	/// shortcut seeks, so only the general path moves str's position.
	/// </summary>
	public static byte[] ToByteArray(Stream str)
	{
		MemoryStream memoryStream = str as MemoryStream;
		if (memoryStream != null)
		{
			return memoryStream.ToArray();
		}
		BufferedOutputStream bufferedStream = str as BufferedOutputStream;
		if (bufferedStream != null)
		{
			return bufferedStream.GetBytes();
		}
		byte[] buffer = new byte[16384];
		MemoryStream memoryStream2 = new MemoryStream();
		byte[] result;
		try
		{
			// This uses the same rewind-and-chunk copy as ReadAllToStream. Because of the rewind,
			// bytes before the caller's position are included, and a non-seekable stream throws
			// before anything is read.
			str.Seek(0L, SeekOrigin.Begin);
			int count;
			while ((count = str.Read(buffer, 0, buffer.Length)) > 0)
			{
				memoryStream2.Write(buffer, 0, count);
			}
			// The array is copied out inside the try, so the temporary MemoryStream can be
			// disposed in finally whether or not reading throws. An exception from Seek or Read
			// still propagates to the caller.
			result = memoryStream2.ToArray();
		}
		finally
		{
			memoryStream2.Dispose();
		}
		return result;
	}

	/// <summary>
	/// Closes each wrapper in array order. Because CloseOne discards every exception, one failing
	/// Close does not stop the rest. A null array throws from the foreach itself, but a null
	/// element does no harm: its NullReferenceException is caught inside CloseOne.
	/// </summary>
	public static void CloseAll(StreamWrapper[] discarded)
	{
		foreach (StreamWrapper stream in discarded)
		{
			FileTypeMap.CloseOne(stream);
		}
	}

	/// <summary>
	/// The empty catch discards any exception, so callers get no signal that closing failed.
	/// </summary>
	public static void CloseOne(StreamWrapper discarded)
	{
		try
		{
			discarded.Close();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Only null and the empty string count as blank. A whitespace-only string such as "  " returns
	/// false, because string.IsNullOrEmpty does not trim.
	/// </summary>
	public static bool IsNullOrBlank(string pathToDir)
	{
		return string.IsNullOrEmpty(pathToDir);
	}

	/// <summary>
	/// Lowercasing with the invariant culture makes the lookup independent of the current culture.
	/// For example, "INI" becomes "ini" even under a Turkish culture, where the culture-sensitive
	/// result would use a dotless i. A null extension throws NullReferenceException, and an unknown
	/// string yields Undefined rather than an exception.
	/// </summary>
	public static DocumentExtension GetFileType(string extension)
	{
		if (!FileTypeMap.FileTypes.ContainsKey(extension.ToLower(CultureInfo.InvariantCulture)))
		{
			return DocumentExtension.Undefined;
		}
		return FileTypeMap.FileTypes[extension.ToLower(CultureInfo.InvariantCulture)];
	}

	/// <summary>
	/// The shown code fills this map only in the static constructor and only reads it in
	/// GetFileType. readonly stops the field from being reassigned, but it does not stop further
	/// Add calls.
	/// </summary>
	private static readonly Dictionary<string, DocumentExtension> FileTypes;

	/// <summary>
	/// As a const, this value is inlined into each use at compile time.
	/// </summary>
	public const string DEFAUTLT_CHARSET = "UTF-8";
}
