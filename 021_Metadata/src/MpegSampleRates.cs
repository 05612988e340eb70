/*
 * Looks up a value from an MPEG audio version, layer and index. The five tables follow the MPEG
 * audio bitrate tables in kbit/s for indexes 1 to 14, and Tables picks one by version and layer
 * through MpegTableKey. Everything is built once in the static constructor and is only read
 * afterward.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Mpeg;

internal static class MpegSampleRates
{
	private static readonly Dictionary<int, int> Mpeg1Layer1;

	private static readonly Dictionary<int, int> Mpeg1Layer2;

	private static readonly Dictionary<int, int> Mpeg1Layer3;

	private static readonly Dictionary<int, int> Mpeg2Layer1;

	private static readonly Dictionary<int, int> Mpeg2Layer2And3;

	/// <summary>
	/// A version/layer pair not listed here, such as any version other than Mpeg1 or Mpeg2, makes
	/// FindTableValue return -1.
	/// </summary>
	private static readonly Dictionary<MpegTableKey, Dictionary<int, int>> Tables;

	static MpegSampleRates()
	{
		Mpeg1Layer1 = new Dictionary<int, int>
		{
			{ 1, 32 },
			{ 2, 64 },
			{ 3, 96 },
			{ 4, 128 },
			{ 5, 160 },
			{ 6, 192 },
			{ 7, 224 },
			{ 8, 256 },
			{ 9, 288 },
			{ 10, 320 },
			{ 11, 352 },
			{ 12, 384 },
			{ 13, 416 },
			{ 14, 448 }
		};
		Mpeg1Layer2 = new Dictionary<int, int>
		{
			{ 1, 32 },
			{ 2, 48 },
			{ 3, 56 },
			{ 4, 64 },
			{ 5, 80 },
			{ 6, 96 },
			{ 7, 112 },
			{ 8, 128 },
			{ 9, 160 },
			{ 10, 192 },
			{ 11, 224 },
			{ 12, 256 },
			{ 13, 320 },
			{ 14, 384 }
		};
		Mpeg1Layer3 = new Dictionary<int, int>
		{
			{ 1, 32 },
			{ 2, 40 },
			{ 3, 48 },
			{ 4, 56 },
			{ 5, 64 },
			{ 6, 80 },
			{ 7, 96 },
			{ 8, 112 },
			{ 9, 128 },
			{ 10, 160 },
			{ 11, 192 },
			{ 12, 224 },
			{ 13, 256 },
			{ 14, 320 }
		};
		Mpeg2Layer1 = new Dictionary<int, int>
		{
			{ 1, 32 },
			{ 2, 48 },
			{ 3, 56 },
			{ 4, 64 },
			{ 5, 80 },
			{ 6, 96 },
			{ 7, 112 },
			{ 8, 128 },
			{ 9, 144 },
			{ 10, 160 },
			{ 11, 176 },
			{ 12, 192 },
			{ 13, 224 },
			{ 14, 256 }
		};
		// Serves both Mpeg2 Layer2 and Layer3 in Tables, so a change here affects both.
		Mpeg2Layer2And3 = new Dictionary<int, int>
		{
			{ 1, 8 },
			{ 2, 16 },
			{ 3, 24 },
			{ 4, 32 },
			{ 5, 40 },
			{ 6, 48 },
			{ 7, 56 },
			{ 8, 64 },
			{ 9, 80 },
			{ 10, 96 },
			{ 11, 112 },
			{ 12, 128 },
			{ 13, 144 },
			{ 14, 160 }
		};
		Tables = new Dictionary<MpegTableKey, Dictionary<int, int>>
		{
			{
				new MpegTableKey(MpegAudioVersion.Mpeg1, MpegLayer.Layer1),
				Mpeg1Layer1
			},
			{
				new MpegTableKey(MpegAudioVersion.Mpeg1, MpegLayer.Layer2),
				Mpeg1Layer2
			},
			{
				new MpegTableKey(MpegAudioVersion.Mpeg1, MpegLayer.Layer3),
				Mpeg1Layer3
			},
			{
				new MpegTableKey(MpegAudioVersion.Mpeg2, MpegLayer.Layer1),
				Mpeg2Layer1
			},
			{
				new MpegTableKey(MpegAudioVersion.Mpeg2, MpegLayer.Layer2),
				Mpeg2Layer2And3
			},
			{
				new MpegTableKey(MpegAudioVersion.Mpeg2, MpegLayer.Layer3),
				Mpeg2Layer2And3
			}
		};
	}

	/// <summary>
	/// Returns -1 instead of throwing when the pair has no table or the index has no entry, which
	/// covers 0 and 15 since each table holds only 1 to 14. Example: Mpeg1, Layer3, index 9 gives
	/// 128; the same index under Mpeg2 Layer3 gives 80.
	/// </summary>
	public static int FindTableValue(MpegAudioVersion version, MpegLayer layer, int index)
	{
		MpegTableKey key = new MpegTableKey(version, layer);
		if (!Tables.ContainsKey(key))
		{
			return -1;
		}
		Dictionary<int, int> table = Tables[key];
		if (!table.ContainsKey(index))
		{
			return -1;
		}
		return table[index];
	}

	internal sealed class MpegTableKey : IEquatable<MpegTableKey>
	{
		private readonly MpegAudioVersion version;

		private readonly MpegLayer layer;

		public MpegTableKey(MpegAudioVersion version, MpegLayer layer)
		{
			this.version = version;
			this.layer = layer;
		}

		/// <summary>
		/// Combines the enums' numeric values as version*10 + layer, e.g. 1 and 3 give 13; Equals
		/// compares only this number.
		/// </summary>
		public override int GetHashCode()
		{
			return (int)version * 10 + (int)layer;
		}

		public bool Equals(MpegTableKey other)
		{
			// A null, or through Equals(object) any non-key object, compares unequal.
			if ((object)other == null)
			{
				return false;
			}
			return GetHashCode() == other.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as MpegTableKey);
		}

		public override string ToString()
		{
			return GetHashCode().ToString();
		}
	}
}
