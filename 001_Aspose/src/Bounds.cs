	/// <summary>
	/// Holds minimum and maximum X and Y values, plus a separate set flag.
	/// </summary>
	internal sealed class Bounds
	{
		internal double minX, minY, maxX, maxY;
		internal bool isSet;

		public Bounds()
		{

		}

		internal void CopyFrom(Bounds mtx)
		{
			this.minX = mtx.minX;
			this.minY = mtx.minY;
			this.maxX = mtx.maxX;
			this.maxY = mtx.maxY;
		}
	}
