using System;

namespace DraneZo.Generator
{
	/// <summary>
	/// Type 2 Exponential Interpolation function
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")] 
	public class FunctionExpInterpolation : Function
	{
		/// <summary>
		/// Creates the 'Type 2 Exponential Interpolation function'
		/// </summary>
		public FunctionExpInterpolation() : base(FunctionType.ExpInterpolation)
		{}

		/// <summary>
		/// Creates the 'Type 2 Exponential Interpolation function'
		/// </summary>
		public FunctionExpInterpolation(float[] c0, float[] c1, float exponent) : base(FunctionType.ExpInterpolation)
		{
			this.c0 = c0;
			this.c1 = c1;
			this.exponent = exponent;
		}

		#region Public properties

		/// <summary>
		/// Get/set C0
		/// </summary>
		public float[] C0
		{
			get
			{ 
				return c0;
			}
			set
			{ 
				c0 = value;
			}
		}

		/// <summary>
		/// Get/set C1
		/// </summary>
		public float[] C1
		{
			get
			{ 
				return c1;
			}
			set
			{ 
				c1 = value;
			}
		}

		/// <summary>
		/// Get/set interpolation exponent
		/// </summary>
		public float Exponent
		{
			get
			{ 
				return exponent;
			}
			set
			{ 
				exponent = value;
			}
		}

		#endregion

		#region ICloneable Members
		public override object Clone() 
		{
			// The constructor shares the caller's arrays, so the copies below replace them with
			// independent arrays before the clone is returned.
			FunctionExpInterpolation newObject = new FunctionExpInterpolation( C0, C1, Exponent );
			CopyTo(newObject);
			// A null array stays shared as null; only non-null arrays are duplicated, for example
			// {0.0f} becomes a new one-element array.
			if (c0 != null)
			{
				newObject.c0 = new float[c0.Length];
				Array.Copy( c0, newObject.c0, c0.Length );
			}
			if (c1 != null)
			{
				newObject.c1 = new float[c1.Length];
				Array.Copy( c1, newObject.c1, c1.Length );
			}

			newObject.exponent = this.exponent;

			return newObject;
		}
		#endregion

		#region Private variables

		/// <summary>
		/// The defaults describe one-component output running from 0 to 1 with exponent 1, a
		/// straight linear ramp.
		/// </summary>
		private float[] c0 = {0.0f};
		private float[] c1 = {1.0f};
		private float exponent = 1;

		#endregion
	}
}
