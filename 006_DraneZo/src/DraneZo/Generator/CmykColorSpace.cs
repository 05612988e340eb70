using System;

namespace DraneZo.Generator
{
	/// <summary>
	/// Representing CMYK-value.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class CmykColorSpace
	{
		/// <summary>
		/// C byte-value.
		/// </summary>
		private byte cValue;

		/// <summary>
		/// M byte-value.
		/// </summary>
		private byte mValue;

		/// <summary>
		/// Y byte-value.
		/// </summary>
		private byte yValue;

		/// <summary>
		/// K byte-value.
		/// </summary>
		private byte kValue;

		
		/// <summary>
		/// Constructor.
		/// </summary>
		public CmykColorSpace()
		{
		}


		/// <summary>
		/// Gets/sets C-value.
		/// </summary>
		public byte C
		{
			// Each component is a byte from 0 to 255. Color.ToPdf divides it by 255, so K 255
			// becomes 1 and K 0 becomes 0.
			get { return cValue; }
			set { cValue = value; }
		}


		/// <summary>
		/// Gets/sets M-value.
		/// </summary>
		public byte M
		{
			get { return mValue; }
			set { mValue = value; }
		}

		
		/// <summary>
		/// Gets/sets Y-value.
		/// </summary>
		public byte Y
		{
			get { return yValue; }
			set { yValue = value; }
		}

		
		/// <summary>
		/// Gets/sets K-value.
		/// </summary>
		public byte K
		{
			get{ return kValue; }
			set { kValue = value; }
		}


		/// <summary>
		/// Clone.
		/// </summary>
		/// <returns>Object</returns>
		internal object Clone()
		{
			// All four components are value types, so the copy is fully independent.
			CmykColorSpace cmyk = new CmykColorSpace();
			cmyk.C = this.C;
			cmyk.M = this.M;
			cmyk.Y = this.Y;
			cmyk.K = this.K;

			return cmyk;
		}
	}
}
