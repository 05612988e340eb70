namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
	/// <summary>
	/// Represents Canon CR2 SensorInfo data.
	/// </summary>
	public sealed class Cr2SensorInfoPackage : RawDictionaryBasePackage
	{
		/// <summary>
		/// Gets the sensor's effective pixel count – horizontal direction.
		/// </summary>
		public ushort SensorWidth
		{
			// Same read path as the custom-function package: the stored long is narrowed to
			// ushort, so only values from 0 to 65535 read back unchanged.
			get { return (ushort)GetValue(StringTable.GetTagName(-510311510)).ToStruct<long>(0L); }
		}

		/// <summary>
		/// Internal setter. The value is stored as a long to match the getter's
		/// ToStruct&lt;long&gt; conversion.
		/// </summary>
		internal void SetSensorWidth(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311510), (object)(long)value);
		}

		/// <summary>
		/// Gets the sensor's effective pixel count – vertical direction.
		/// </summary>
		public ushort SensorHeight
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311496)).ToStruct<long>(0L); }
		}

		internal void SetSensorHeight(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311496), (object)(long)value);
		}

		/// <summary>
		/// Gets the image area left border position.
		/// </summary>
		public ushort SensorLeftBorder
		{
			// Each border is kept under its own key. Setting one border does not change the
			// opposite border, the width or the height.
			get { return (ushort)GetValue(StringTable.GetTagName(-510311539)).ToStruct<long>(0L); }
		}

		internal void SetSensorLeftBorder(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311539), (object)(long)value);
		}

		/// <summary>
		/// Gets the image area top border position.
		/// </summary>
		public ushort SensorTopBorder
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311578)).ToStruct<long>(0L); }
		}

		internal void SetSensorTopBorder(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311578), (object)(long)value);
		}

		/// <summary>
		/// Gets the image area right border position.
		/// </summary>
		public ushort SensorRightBorder
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311560)).ToStruct<long>(0L); }
		}

		internal void SetSensorRightBorder(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311560), (object)(long)value);
		}

		/// <summary>
		/// Gets the image area bottom border position.
		/// </summary>
		public ushort SensorBottomBorder
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311600)).ToStruct<long>(0L); }
		}

		internal void SetSensorBottomBorder(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311600), (object)(long)value);
		}

		/// <summary>
		/// Gets black mask left border position.
		/// </summary>
		public ushort BlackMaskLeftBorder
		{
			// The black mask borders use keys separate from the image area borders above. Updating
			// one set leaves the other as it was.
			get { return (ushort)GetValue(StringTable.GetTagName(-510311633)).ToStruct<long>(0L); }
		}

		internal void SetBlackMaskLeftBorder(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311633), (object)(long)value);
		}

		/// <summary>
		/// Gets black mask top border position.
		/// </summary>
		public ushort BlackMaskTopBorder
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311675)).ToStruct<long>(0L); }
		}

		internal void SetBlackMaskTopBorder(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311675), (object)(long)value);
		}

		/// <summary>
		/// Gets black mask right border position.
		/// </summary>
		public ushort BlackMaskRightBorder
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311652)).ToStruct<long>(0L); }
		}

		internal void SetBlackMaskRightBorder(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311652), (object)(long)value);
		}

		/// <summary>
		/// Gets black mask bottom border position.
		/// </summary>
		public ushort BlackMaskBottomBorder
		{
			get { return (ushort)GetValue(StringTable.GetTagName(-510311687)).ToStruct<long>(0L); }
		}

		internal void SetBlackMaskBottomBorder(ushort value)
		{
			SetValue(StringTable.GetTagName(-510311687), (object)(long)value);
		}
	}
}
