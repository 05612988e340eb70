/// <summary>
/// Holds a block of data and its picture type.
/// </summary>
internal sealed class Payload
	{
		/// <summary>
		/// The array is stored and returned as given, not copied, so callers share it.
		/// </summary>
		private byte[] data;

		private PictureType pictureType;
		public byte[] GetData()
		{
			return data;
		}

		public void SetData(byte[] value)
		{
			data = value;
		}

		public PictureType GetHandler()
		{
			return pictureType;
		}

		public void SetHandler(PictureType value)
		{
			pictureType = value;
		}
	}
