/*
 * Holds one Office Art blip record: the image bytes, an optional primary UID, compression and
 * filter flags, and a record id and instance chosen from the owning BSE's picture type. Length and
 * BlipHederLength work out the record size from the content, the UID and whether the picture is a
 * metafile. Copy duplicates another blip's arrays and flags but keeps this blip's own BSE
 * reference and Tag.
 */
using System;

namespace Aspose.Cells.MsoDrawing
{
	internal class Blip
	{
		byte[] m_rgbUidPrimary = null;
		internal byte[] UidPrimary
		{
			get
			{
				return m_rgbUidPrimary;
			}
			set
			{
				m_rgbUidPrimary = value;
			}
		}
		byte[] m_content; // BLIP content
		internal int _m_cb; // the uncompressed pictcontent
		internal byte m_fCompression;
		internal byte m_fFilter;
		/// <summary>
		/// Starts at 0xFF and is set nowhere in this class, not even by Copy.
		/// </summary>
		internal byte Tag = 0xFF; // it's different from m_fbtId.

		// BLIP pointer
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		BSE m_bse;

		ushort m_fbtId = 0;
		short m_instance = 0;

		/// <summary>
		/// Compression is set to 0 and filter to 0xFE. The BSE's picture type picks a fixed record
		/// id and instance pair, and any type outside the six listed throws ArgumentException.
		/// </summary>
		internal Blip(BSE bse, byte[] content, int m_cb)
		{
			m_bse = bse;
			m_content = content;
			m_fCompression = 0;
			m_fFilter = (byte)0xFE;
			_m_cb = m_cb;
			switch (m_bse.BlipType)
			{
				case Tag_PictType.Emf:
					m_fbtId = 61466;
					m_instance = 980;
					break;
				case Tag_PictType.Wmf:
					m_fbtId = 61467;
					m_instance = 534;
					break;
				case Tag_PictType.Pict:
					m_fbtId = 61468;
					m_instance = 1346;
					break;
				case Tag_PictType.Jpg:
					m_fbtId = 61469;
					m_instance = 1130;
					break;
				case Tag_PictType.Png:
					m_fbtId = 61470;
					m_instance = 1760;
					break;
				case Tag_PictType.Dib:
					m_fbtId = 61471;
					m_instance = 1960;
					break;
				default:
					throw new System.ArgumentException("Unsupported image format.");
			}
		}

		/// <summary>
		/// Only the BSE is set, so content is null, Length and header length are 0, and the record
		/// id is 0 until assigned.
		/// </summary>
		internal Blip(BSE bse)
		{
			m_bse = bse;
		}

		/// <summary>
		/// Content and UID arrays are copied into new arrays, so later changes to the source do not
		/// reach this blip; a null in the source stays null.
		/// </summary>
		internal void Copy(Blip source)
		{
			if (source.m_content == null)
			{
				m_content = null;
			}
			else
			{
				m_content = new byte[source.m_content.Length];
				System.Array.Copy(source.m_content, 0, m_content, 0, m_content.Length);
			}
			m_fCompression = source.m_fCompression;
			m_fFilter = source.m_fFilter;
			_m_cb = source._m_cb;
			m_fbtId = source.m_fbtId;
			m_instance = source.m_instance;
			if (source.m_rgbUidPrimary != null)
			{
				m_rgbUidPrimary = new byte[source.m_rgbUidPrimary.Length];
				System.Array.Copy(source.m_rgbUidPrimary, m_rgbUidPrimary, source.m_rgbUidPrimary.Length);
			}
			else
			{
				m_rgbUidPrimary = null;
			}

		}


		// To the all OfficeArtRecord, we can call this method to get its size.
		internal UInt32 Length
		{
			get
			{
				// With no content the size is 0 even if a UID is set; otherwise it is header plus
				// content, for example a PNG with no UID and 1000 content bytes gives 17 + 1000 =
				// 1017.
				if (Content == null)
				{
					return 0;
				}
				else
				{
					// size of blip singleton
					UInt32 length = (UInt32)(BlipHederLength + Content.Length);
					return length;
				}
			}
		}

		internal ushort FbtId
		{
			get
			{
				return m_fbtId;
			}
			set
			{
				m_fbtId = value;
			}
		}

		internal short FbtInstance
		{
			get
			{
				return m_instance;
			}
			set
			{
				m_instance = value;
			}
		}

		internal byte[] Content
		{
			get
			{
				return m_content;
			}
			set
			{
				m_content = value;
			}
		}

		internal int BlipHederLength
		{
			get
			{
				if (Content == null)
				{
					return 0;
				}
				else
				{
					int length = 0;
					if (m_rgbUidPrimary != null)
					{
						// The UID adds one MD4 digest length whenever it is set.
						length += Global.MD4_DIGEST_LENGTH;
					}
					if (IsMetaBlip)
					{
						length += 50; // Meta BLIP: 16 + 34 bytes
					}
					else
					{
						length += 17; // bitmapped BLIP: 16 + 1 bytes
					}
					return length;
				}
			}
		}

		// metafile blip, emf, wmf, pict
		internal bool IsMetaBlip
		{
			get
			{
				// Only EMF, WMF and PICT count as metafiles; this reads m_bse on every call, so
				// the BSE must be set.
				switch (m_bse.BlipType)
				{
					case Tag_PictType.Emf:
					case Tag_PictType.Wmf:
					case Tag_PictType.Pict:
						return (true);
				}
				return false;
			}
		}

	}
}
