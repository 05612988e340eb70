/*
 * Exposes ten integer-array entries of a raw metadata package, each under the tag name
 * StringTable.GetTagName returns for its key. Unlike the other packages in this set, it stores the
 * array object itself rather than a boxed long, and reads it back with ToArray<int> instead of
 * ToStruct. It has no GetDescriptors override. Its setters are internal, so code outside the
 * assembly can only read the arrays.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	/// <summary>
	/// Represents WBInfo Canon CR2 IFD package.
	/// </summary>
	public sealed class Cr2WBInfoPackage : RawDictionaryBasePackage
	{
		/// <summary>
		/// WB_GRBGLevels Auto.
		/// </summary>
		public int[] WB_GRBGLevelsAuto
		{
			// The read goes through ToArray<int>, not a cast. The array length is whatever was
			// stored; nothing here requires a particular count of levels.
			get { return GetValue(StringTable.GetTagName(-510312401)).ToArray<int>(); }
		}

		internal void SetWB_GRBGLevelsAuto(int[] value)
		{
			// The int[] is boxed as an object without conversion, so ToArray<int> in the getter
			// receives the same element type that was written.
			SetValue(StringTable.GetTagName(-510312401), (object)value);
		}

		/// <summary>
		/// WB_GRBGLevels Daylight.
		/// </summary>
		public int[] WB_GRBGLevelsDaylight
		{
			get { return GetValue(StringTable.GetTagName(-510312441)).ToArray<int>(); }
		}

		internal void SetWB_GRBGLevelsDaylight(int[] value)
		{
			SetValue(StringTable.GetTagName(-510312441), (object)value);
		}

		/// <summary>
		/// WB_GRBGLevels Cloudy.
		/// </summary>
		public int[] WB_GRBGLevelsCloudy
		{
			get { return GetValue(StringTable.GetTagName(-510310429)).ToArray<int>(); }
		}

		internal void SetWB_GRBGLevelsCloudy(int[] value)
		{
			SetValue(StringTable.GetTagName(-510310429), (object)value);
		}

		/// <summary>
		/// WB_GRBGLevels Tungsten.
		/// </summary>
		public int[] WB_GRBGLevelsTungsten
		{
			get { return GetValue(StringTable.GetTagName(-510310407)).ToArray<int>(); }
		}

		internal void SetWB_GRBGLevelsTungsten(int[] value)
		{
			SetValue(StringTable.GetTagName(-510310407), (object)value);
		}

		/// <summary>
		/// WB_GRBGLevels Fluorescent.
		/// </summary>
		public int[] WB_GRBGLevelsFluorescent
		{
			get { return GetValue(StringTable.GetTagName(-510310443)).ToArray<int>(); }
		}

		internal void SetWB_GRBGLevelsFluorescent(int[] value)
		{
			SetValue(StringTable.GetTagName(-510310443), (object)value);
		}

		/// <summary>
		/// WB_GRBGLevels Fluor High.
		/// </summary>
		public int[] WB_GRBGLevelsFluorHigh
		{
			get { return GetValue(StringTable.GetTagName(-510310474)).ToArray<int>(); }
		}

		internal void SetWB_GRBGLevelsFluorHigh(int[] value)
		{
			SetValue(StringTable.GetTagName(-510310474), (object)value);
		}

		/// <summary>
		/// WB_GRBGLevels Flash.
		/// </summary>
		public int[] WB_GRBGLevelsFlash
		{
			// The key must match the one in SetWB_GRBGLevelsFlash, as with every getter and setter
			// pair here.
			get { return GetValue(StringTable.GetTagName(-510310511)).ToArray<int>(); }
		}

		internal void SetWB_GRBGLevelsFlash(int[] value)
		{
			SetValue(StringTable.GetTagName(-510310511), (object)value);
		}

		/// <summary>
		/// WB_GRBGLevels Underwater.
		/// </summary>
		public int[] WB_GRBGLevelsUnderwater
		{
			get { return GetValue(StringTable.GetTagName(-510310552)).ToArray<int>(); }
		}

		internal void SetWB_GRBGLevelsUnderwater(int[] value)
		{
			SetValue(StringTable.GetTagName(-510310552), (object)value);
		}

		/// <summary>
		/// WB_GRBGLevels Custom1.
		/// </summary>
		public int[] WB_GRBGLevelsCustom1
		{
			get { return GetValue(StringTable.GetTagName(-510310582)).ToArray<int>(); }
		}

		internal void SetWB_GRBGLevelsCustom1(int[] value)
		{
			SetValue(StringTable.GetTagName(-510310582), (object)value);
		}

		/// <summary>
		/// WB_GRBGLevels Custom2.
		/// </summary>
		public int[] WB_GRBGLevelsCustom2
		{
			get { return GetValue(StringTable.GetTagName(-510310617)).ToArray<int>(); }
		}

		internal void SetWB_GRBGLevelsCustom2(int[] value)
		{
			// This is the last of the ten keys. Each key is distinct, so setting one array leaves
			// the other nine entries untouched.
			SetValue(StringTable.GetTagName(-510310617), (object)value);
		}
	}
}
