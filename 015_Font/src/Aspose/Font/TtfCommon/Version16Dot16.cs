/*
 * Holds a 16.16 version number as a major word and a minor word, together with a cached 4-byte raw
 * form. ParseRawBytes sets both numbers from big-endian raw bytes and keeps that array as the
 * cache. The setters clear the cache, and RawBytes rebuilds it on the next read by packing digit
 * characters into nibbles. ToString and ToFloat turn the two numbers into text and a float, and
 * Clone copies the numbers and any cached bytes.
 */
namespace Aspose.Font.TtfCommon
{
    using System;

    /// <summary>
    /// Represents 16.16 version number.
    /// </summary>
    public class Version16Dot16 : ICloneable
    {
        /// <summary>
        /// Value of major version number.
        /// </summary>
        private ushort majorNumber;

        /// <summary>
        /// Value of minor version number.
        /// </summary>
        private ushort minorNumber;

        /// <summary>
        /// Cached byte form; null means it must be rebuilt from the two numbers on the next
        /// RawBytes read.
        /// </summary>
        private byte[] raw;

        /// <summary>
        /// Initializes a new instance of the <see cref="Version16Dot16"/> class.
        /// </summary>
        /// <param name="majorNumber">Major version number.</param>
        /// <param name="minorNumber">Minor version number.</param>
        public Version16Dot16(ushort majorNumber, ushort minorNumber)
        {
            this.majorNumber = majorNumber;
            this.minorNumber = minorNumber;
        }

        /// <summary>
        /// Gets or sets major version number.
        /// </summary>
        public ushort MajorNumber
        {
            get
            {
                return this.majorNumber;
            }

            set
            {
                this.majorNumber = value;
                // Clears the cache so that RawBytes reflects the new value.
                this.raw = null;
            }
        }

        /// <summary>
        /// Gets or sets minor version number.
        /// </summary>
        public ushort MinorNumber
        {
            get
            {
                return this.minorNumber;
            }

            set
            {
                this.minorNumber = value;
                this.raw = null;
            }
        }

        /// <summary>
        /// Gets raw array of bytes.
        /// </summary>
        public byte[] RawBytes
        {
            get
            {
                if (this.raw == null)
                {
                    this.BuildRawBytes();
                }

                return this.raw;
            }
        }

        /// <summary>
        /// Keeps the given array itself as the cache and reads big-endian words: bytes 0 and 1 give
        /// the major number, bytes 2 and 3 the minor number. The array must hold at least four
        /// bytes.
        /// </summary>
        internal void ParseRawBytes(byte[] rawData)
        {
            this.raw = rawData;
            this.majorNumber = (ushort)((this.raw[0] << 8) + this.raw[1]);
            this.minorNumber = (ushort)((this.raw[2] << 8) + this.raw[3]);
        }

        /// <summary>
        /// Returns string representing this version number.
        /// </summary>
        /// <returns>
        /// String representation of current version number.
        /// </returns>
        public override string ToString()
        {
            if (this.minorNumber == 0)
            {
                // With a zero minor part, only the major number and a fixed suffix are written;
                // otherwise the minor digits follow a separator, with trailing zeros trimmed.
                return this.majorNumber.ToString(StringDecoder.GetString(1905225109)) + StringDecoder.GetString(1905196232);
            }

            return this.majorNumber.ToString(StringDecoder.GetString(1905225109)) + StringDecoder.GetString(1905222541) + this.minorNumber.ToString(StringDecoder.GetString(1905225109)).TrimEnd(new char[] { '0', });
        }

        /// <summary>
        /// Majors 0 and 2 have a shortcut for minor 0x5000, which returns .5 directly; other minors
        /// add the fraction from GetDecimalPart. Majors above 3 are formatted and then parsed back
        /// with Convert.ToUInt16.
        /// </summary>
        internal float ToFloat()
        {
            switch (this.majorNumber)
            {
                case 0:
                    switch (this.minorNumber)
                    {
                        case 0: return 0.0f;
                        case 0x5000: return 0.5f;
                        default:
                            return GetDecimalPart(this.minorNumber);
                    }

                case 1:
                    if (this.minorNumber == 0)
                    {
                        return 1.0f;
                    }

                    return 1.0f + GetDecimalPart(this.minorNumber);
                case 2:
                    switch (this.minorNumber)
                    {
                        case 0: return 2.0f;
                        case 0x5000: return 2.5f;
                        default:
                            return 2.0f + GetDecimalPart(this.minorNumber);
                    }

                case 3:
                    if (this.minorNumber == 0)
                    {
                        return 3.0f;
                    }

                    return 3.0f + GetDecimalPart(this.minorNumber);
                default:
                    if (this.minorNumber == 0)
                    {
                        return Convert.ToUInt16(this.majorNumber.ToString(StringDecoder.GetString(1905225109)));
                    }

                    return Convert.ToUInt16(this.majorNumber.ToString(StringDecoder.GetString(1905225109))) + GetDecimalPart(this.minorNumber);
            }
        }

        /// <summary>
        /// Returns deep copy of current object.
        /// </summary>
        /// <returns>An System.Object identical to the current object.</returns>
        public virtual object Clone()
        {
            // The raw cache is copied into a new array, so the clone and the original never share
            // bytes.
            Version16Dot16 cloned = new Version16Dot16(this.majorNumber, this.minorNumber);
            if (this.raw != null)
            {
                cloned.raw = new byte[this.raw.Length];
                Array.Copy(this.raw, cloned.raw, this.raw.Length);
            }

            return cloned;
        }

        /// <summary>
        /// Pads the major text on the left and the minor text on the right to four characters, then
        /// packs each pair of characters into one byte, high nibble first. For example, "0001" and
        /// "5000" become "00015000" and then the bytes 0x00, 0x01, 0x50 and 0x00.
        /// </summary>
        private void BuildRawBytes()
        {
            this.raw = new byte[4];
            string majorVal = this.majorNumber.ToString(StringDecoder.GetString(1905225109));
            if (majorVal.Length < 4)
            {
                int toFill = 4 - majorVal.Length;
                majorVal = new string('0', toFill) + majorVal;
            }

            string minorVal = this.minorNumber.ToString(StringDecoder.GetString(1905225109));
            this.AddZerosIfNumberIsTooShort(ref minorVal);
            string val = majorVal + minorVal;

            int n = 0;
            byte previousSymbol = 0;
            for (int i = 0; i < val.Length; i++)
            {
                // Each character minus '0' gives a nibble; an even position holds the high nibble
                // until the next character completes the byte.
                sbyte currentSymbol = (sbyte)(val[i] - '0');
                if ((i % 2) == 0)
                {
                    previousSymbol = (byte)currentSymbol;
                }
                else
                {
                    byte shiftedSymbol = (byte)currentSymbol;
                    int temp = (previousSymbol << 4) | shiftedSymbol;
                    this.raw[n] = (byte)temp;
                    n++;
                }
            }
        }

        /// <summary>
        /// Zeros are added on the right, so "5" becomes "5000".
        /// </summary>
        private void AddZerosIfNumberIsTooShort(ref string number)
        {
            if (number.Length < 4)
            {
                int toFill = 4 - number.Length;
                string fillPart = new string('0', toFill);
                number = number + fillPart;
            }
        }

        /// <summary>
        /// Parses the formatted digits as a decimal number and divides by 10 raised to the digit
        /// count, so a string of "25" gives 25 / 100 = 0.25.
        /// </summary>
        private float GetDecimalPart(ushort intVal)
        {
            string numberAsString = intVal.ToString(StringDecoder.GetString(1905225109));

            // divider is 10 raised to the count of digits
            double divider = Math.Pow(10, numberAsString.Length);
            return (float)(Convert.ToUInt16(numberAsString) / divider);
        }
    }
}
