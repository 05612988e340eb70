using System;
using Aspose.Diagram;

namespace Aspose.Diagram
{
	internal abstract class ShadowEffect
	{
		internal ShadowFormat owner;
		internal ArgbColor lineStyle;
		internal int startValue;
		internal int endValue;

		internal abstract ShadowKind CreateGeometry();

		internal ShadowEffect(ShadowFormat parAtom)
		{
			owner = parAtom;
		}

		/// <summary>
		/// Obtains the start value in double.
		/// </summary>
		/// <returns>Start value.</returns>
		public double GetStartValue()
		{
			return UnitConverter4.ToDisplayUnits(startValue);
		}
		/// <summary>
		/// Sets the start value in double.
		/// </summary>
		/// <param name="indent">Start value.</param>
		public void SetStartValue(double indent)
		{
			startValue = UnitConverter4.FromDisplayUnits(indent);
		}

		/// <summary>
		/// Obtains the end value in double.
		/// </summary>
		/// <returns>End value.</returns>
		public double GetEndValue()
		{
			return UnitConverter4.ToInches(endValue);
		}
		/// <summary>
		/// Sets the end value in double.
		/// </summary>
		/// <param name="indent">End value.</param>
		public void SetEndValue(double indent)
		{
			endValue = UnitConverter4.FromInches(indent);
		}

		public virtual double GetWeight()
		{
			return 0;
		}

		public virtual void SetMeasure(double value)
		{}

		public virtual double GetAngle()
		{
			return 0;
		}

		public virtual void SetAngle(double value)
		{}

        internal virtual bool IsEquivalentTo(ShadowEffect a)
        {
            if (lineStyle != null || a.lineStyle != null)
            {
                if (lineStyle != null && a.lineStyle != null)
                {
                    if (!lineStyle.Equals(a.lineStyle))
                        return false;
                }
                else
                    return false;
            }
            if (startValue != a.startValue)
                return false;
            if (endValue != a.endValue)
                return false;
                
            return true;
        }


	}
}
