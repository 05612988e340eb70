using System;

internal abstract partial class Option : ElementBase
{
    public sealed class OptionSet : EnumerationBase
    {
        // static array used to store the entry names.
        private static readonly string[] ValueNames = new string[]
        {
            clm.aull(-530995631),
            clm.aull(-530995428)
        };

        public static readonly OptionSet Option01 = new OptionSet(
            clm.aull(-530995212));
        public static readonly OptionSet Option02 = new OptionSet(
            clm.aull(-530995221));
        public static readonly OptionSet Option03 = new OptionSet(
            clm.aull(-530995258));
        public static readonly OptionSet Option04 = new OptionSet(
            clm.aull(-530995294));
        public static readonly OptionSet Option05 = new OptionSet(
            clm.aull(-530995299));
        public static readonly OptionSet Option06 = new OptionSet(
            clm.aull(-530996106));
        public static readonly OptionSet Option07 = new OptionSet(
            clm.aull(-530996144));
        public static readonly OptionSet Option08 = new OptionSet(
            clm.aull(-530983656));
        public static readonly OptionSet Option09 = new OptionSet(
            clm.aull(-530996152));
        public static readonly OptionSet Option10 = new OptionSet(
            clm.aull(-530996192));

        /// <summary>
        /// Appends the given entries and returns this instance.
        /// </summary>
        /// <param name="entries"></param>
        /// <returns></returns>
        public OptionSet WithFlags(uxa[] entries)
        {
            // Mutates this instance. The Option01 to Option10 sets are shared statics, so
            // appending to them changes them globally.
            eeah(entries);

            return this;
        }

        /// <summary>
        /// Appends the first named value with the given number and returns this instance.
        /// </summary>
        public OptionSet WithWidth(int n)
        {
            // Must be at least 1. The message uses the same format as SizedOperator's check.
            if (n <= 0)
                throw new ArgumentException(string.Format(clm.aull(-530984591),
                    n));

            // Each call appends another entry, so calling twice adds two width values rather than
            // replacing the first.
            eeah(new Annotation[] { new NamedValue(ValueNames[0], new IntValue(n)) });
            return this;
        }

        /// <summary>
        /// Appends the second named value with the given number and returns this instance.
        /// </summary>
        public OptionSet WithCount(int n)
        {
            // Same rule as WithWidth, but stored under the second name in ValueNames.
            if (n <= 0)
                throw new ArgumentException(string.Format(clm.aull(-530984591),
                    n));

            eeah(new Annotation[] { new NamedValue(ValueNames[1], new IntValue(n)) });
            return this;
        }
    }
}
