/*
 * Reads and writes three signed 32-bit fields of a raw metadata package by tag name. Each is
 * stored as a boxed long and cast back to int on read. GetDescriptors supplies a new
 * TimeInfoDescriptors.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	/// <summary>
	/// Represents TimeInfo Canon CR2 IFD package.
	/// </summary>
	public sealed class Cr2TimeInfoPackage : RawDictionaryBasePackage
	{
		internal override IEnumerable<PropertyDescriptor> GetDescriptors()
		{
			return new TimeInfoDescriptors();
		}

		/// <summary>
		/// Time Zone.
		/// </summary>
		public int TimeZone
		{
			// An entry set outside this class that exceeds the int range would lose its high 32
			// bits in an unchecked cast.
			get { return (int)GetValue(StringTable.GetTagName(-510312212)).ToStruct<long>(0L); }
		}

		internal void SetTimeZone(int value)
		{
			// Widening int to long keeps the sign, so -60 is stored as -60L and the getter's cast
			// returns -60.
			SetValue(StringTable.GetTagName(-510312212), (object)(long)value);
		}

		/// <summary>
		/// Time Zone City.
		/// </summary>
		public int TimeZoneCity
		{
			get { return (int)GetValue(StringTable.GetTagName(-510312195)).ToStruct<long>(0L); }
		}

		internal void SetTimeZoneCity(int value)
		{
			SetValue(StringTable.GetTagName(-510312195), (object)(long)value);
		}

		/// <summary>
		/// Daylight Savings.
		/// </summary>
		public int DaylightSavings
		{
			get { return (int)GetValue(StringTable.GetTagName(-510312238)).ToStruct<long>(0L); }
		}

		internal void SetDaylightSavings(int value)
		{
			SetValue(StringTable.GetTagName(-510312238), (object)(long)value);
		}
	}
}
