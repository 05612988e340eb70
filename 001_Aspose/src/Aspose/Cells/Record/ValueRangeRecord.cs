/*
 * Writes a value axis scale record. Minimum, maximum, major unit, minor unit and crossing point go
 * as 8-byte doubles at offsets 0, 8, 16, 24 and 32, with flags at byte 40. The constructor marks
 * all five values automatic. SetValueAxis stores each explicit value and clears its automatic bit,
 * converting dates to OLE dates and, for logarithmic axes, values to base-10 exponents.
 */
using System;
using System.Text;
using Aspose.Cells.Charts;
namespace Aspose.Cells.Record
{
    /// <summary>
    /// 这个每轴记录的范围的值，内容单位，最大，最小，交叉点，反转
    /// </summary>
    internal class ValueRangeRecord : BIFFRecord
    {
        internal ValueRangeRecord()
        {
            this.Identifier = 0x101F;
            this.Length = 42;
            data = new byte[42];
            // Byte 40 bits 0x01 to 0x10 flag minimum, maximum, major, minor and crossing as
            // automatic; 0x20 marks logarithmic, 0x40 reversed order and 0x80 crossing at maximum.
            // Byte 41 keeps 0x01 and is never changed here.
            data[40] = 0x1F;
            data[41] = 0x01;
        }


        /// <summary>
        /// 填充record数据
        /// </summary>
        /// <param name="axis">图表轴.</param>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        internal void SetValueAxis(Axis axis)
        {
            try
            {
                // write the minimum category.
                if (!axis._IsAutoMinValue)
                {
                    double tmpValue;
                    // A non-double value is cast to DateTime; any other type throws, and like
                    // every exception here it is rethrown by the catch below with the log-chart
                    // message.
                    if (axis.minValue is double)
                    {
                        tmpValue = (double)(axis.minValue);
                    }
                    else
                    {
                        tmpValue = ((DateTime)(axis.minValue)).ToOADate();
                    }

                    if (axis.IsLogarithmic)
                    {
                        // A log minimum must be positive, and its exponent is rounded down: 50
                        // gives 1.699 then 1, and 0.05 gives -1.301 then -2.
                        if (!(tmpValue > 0)) throw new ArgumentOutOfRangeException("axis");
                        tmpValue = Math.Log10(tmpValue);
                        tmpValue = GetMinScaleForLog(tmpValue);
                    }

                    // This three-argument Array.Copy writes the 8 bytes at offset 0.
                    Array.Copy(BitConverter.GetBytes(tmpValue), data, 8);
                    data[40] &= 0xfe;
                }

                // write the maximum category.
                if (!axis.IsMaxValueAuto)
                {
                    double tmpValue;
                    if (axis.maxValue is double)
                    {
                        tmpValue = (double)(axis.maxValue);
                    }
                    else
                    {
                        tmpValue = ((DateTime)axis.maxValue).ToOADate();
                    }

                    if (axis.IsLogarithmic)
                    {
                        // The log maximum's exponent is rounded up, so 500 gives 3 and 1000 stays
                        // 3.
                        tmpValue = Math.Log10(tmpValue);
                        tmpValue = GetMaxScaleForLog(tmpValue);
                    }

                    Array.Copy(BitConverter.GetBytes(tmpValue), 0, data, 8, 8);
                    data[40] &= 0xfd;
                }

                // write the major unit.
                if (!axis.IsMajorUnitAuto)
                {
                    double majorUnitValue = axis.MajorUnit;
                    // Log axes store units as exponents without rounding, so a unit of 10 is
                    // stored as 1.
                    if (axis.IsLogarithmic) majorUnitValue = Math.Log10(majorUnitValue);
                    Array.Copy(BitConverter.GetBytes(majorUnitValue), 0, data, 16, 8);
                    data[40] &= 0xfb;
                }


                // write the minor unit.
                if (!axis.IsMinorUnitAuto)
                {
                    double minorUnitValue = axis.MinorUnit;
                    if (axis.IsLogarithmic) minorUnitValue = Math.Log10(minorUnitValue);
                    Array.Copy(BitConverter.GetBytes(minorUnitValue), 0, data, 24, 8);
                    data[40] &= 0xf7;
                }


                // write the crossAt category.
                if (axis.CrossType == CrossType.Custom)
                {
                    // Only a custom crossing stores a value, also as an exponent on log axes;
                    // Maximum sets bit 0x80 instead, and any other type keeps the automatic bit.
                    double crossValue = axis.CrossAt;
                    if (axis.IsLogarithmic) crossValue = Math.Log10(crossValue);
                    Array.Copy(BitConverter.GetBytes(crossValue), 0, data, 32, 8);
                    data[40] &= 0xef;
                }
                else if (axis.CrossType == CrossType.Maximum)
                    data[40] |= 0x80;


                if (axis.IsLogarithmic) data[40] |= 0x20;

                if (axis.IsPlotOrderReversed) data[40] |= 0x40;
            }
            catch (Exception ex)
            {
                throw new Exception("Negative or zero values cannot be plotted correctly on log charts.", ex);
            }

        }

        /// <summary>
        /// Returns the ceiling of val: 2.4 gives 3, 3 stays 3, and -1.3 gives -1.
        /// </summary>
        private double GetMaxScaleForLog(double val)
        {
            bool isPositive = true;
            if (val < 0)
            {
                isPositive = false;
            }
            val = Math.Abs(val);
            if (isPositive)
            {
                double v = (int)Math.Floor(val);
                if (v != val)
                {
                    v++;
                }
                return v;
            }
            else
            {
                double v = (int)Math.Floor(val);
                return -v;
            }
        }

        /// <summary>
        /// Returns the floor of val: 1.7 gives 1, and -1.3 gives -2.
        /// </summary>
        private static double GetMinScaleForLog(double val)
        {
            bool isPositive = true;
            if (val < 0)
            {
                isPositive = false;
            }
            val = Math.Abs(val);
            if (!isPositive)
            {
                double v = (int)Math.Floor(val);
                if (v != val)
                {
                    v++;
                }
                return -v;
            }
            else
            {
                double v = (int)Math.Floor(val);
                return v;
            }
        }
    }
}
