/*
 * Handles the \definecolor command. It splits the text after the command into a color name, a
 * color model and its components, then registers the resulting color with the box factory under
 * that name. It records the end of the command in lastIndex and returns no argument list.
 */
namespace FormulaLayout
{
    using ns0;
    using ns10;
    using System;
    using System.Collections;
    using System.Globalization;

    internal class DefineColorCommand : DecoratorCommandBase
    {
        public override bool IsExclusive()
        {
            return false;
        }

        public override IList ReadArguments(string text, ParseContext context, BoxFactory.Position position, int index)
        {
            // Skip the command name so that the split below starts at its first argument.
            index += @"\definecolor".Length;
            string str = text.Substring(index);
            string[] strArray = BoxMeasure.RemoveEmpty(str.Split(new char[] { ',', '{', '}' }));
            string key = strArray[0];
            string str3 = strArray[1];
            if ("rgb".Equals(str3))
            {
                string str4 = strArray[2];
                // Components are fractions scaled to 0–255 and truncated by the int cast, so 0.5
                // gives 127 and 1 gives 255; the invariant culture keeps '.' as the decimal point
                // in every locale.
                int num = (int) (float.Parse(str4, CultureInfo.InvariantCulture) * 255f);
                string str5 = strArray[3];
                int num2 = (int) (float.Parse(str5, CultureInfo.InvariantCulture) * 255f);
                string str6 = strArray[4];
                int num3 = (int) (float.Parse(str6, CultureInfo.InvariantCulture) * 255f);
                this.boxFactory.RegisterColor(key, new FontKey(num, num2, num3));
            }
            else
            {
                // Only the rgb and gray models are accepted; any other model name throws.
                if (!"gray".Equals(str3))
                {
                    throw new ArgumentException("Specified color model: <" + str3 + "> hasn't supported yet");
                }
                // A gray level fills all three channels with one value.
                int num5 = (int) (float.Parse(strArray[2], CultureInfo.InvariantCulture) * 255f);
                this.boxFactory.RegisterColor(key, new FontKey(num5, num5, num5));
            }
            int num4 = BoxMeasure.IndexAfterGroups(str, BoxMeasure.DelimiterSet.Braces, 3);
            // Since index was already moved past the command, adding the offset measured in str
            // gives a position in the full text.
            lastIndex = index + num4 - 1;
            return null;
        }

        public override bool Matches(string text)
        {
            return @"\definecolor".Equals(text);
        }
    }
}
