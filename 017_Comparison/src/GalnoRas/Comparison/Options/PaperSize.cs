using System;

namespace GalnoRas.Comparison.Options
{
    /// <summary>
    /// Default is 0, so an unset field is not a paper size. A0 to A8 run 1 to 9: value is the A
    /// number plus one, e.g. A4 is 5.
    /// </summary>
    public enum PaperSize : int
    {
        /// <summary>
        /// Default value, same as for comparison options PaperSize parameter
        /// </summary>
        Default = 0,

        /// <summary>
        /// A0	
        /// </summary>
        A0 = 1,

        /// <summary>
        /// A1	
        /// </summary>
        A1 = 2,

        /// <summary>
        /// A2	
        /// </summary>
        A2 = 3,

        /// <summary>
        /// A3	
        /// </summary>
        A3 = 4,

        /// <summary>
        /// A4
        /// </summary>
        A4 = 5,

        /// <summary>
        /// A5
        /// </summary>
        A5 = 6,

        /// <summary>
        /// A6
        /// </summary>
        A6 = 7,

        /// <summary>
        /// A7
        /// </summary>
        A7 = 8,

        /// <summary>
        /// A8
        /// </summary>
        A8 = 9
    }
}
