/*
 * Builds a text value from red, green and blue arguments plus a field argument. Each channel must
 * lie from 0 to 255 and is written as a fraction of 255, then the field name, the field's text and
 * any further arguments follow, ending with ')'. With no field registry, a field name that is not
 * a color keyword sends the first three arguments to ConcatFunction instead. With a registry, an
 * unknown name that is not a color keyword throws.
 */
using System;
using System.Text;

internal sealed class RgbFunction : PathElement
{
    /// <summary>
    /// Gets the index.
    /// 
    /// </summary>
    /// <value>The index.</value>
    public override int GetSize()
    {
        return -4;
    }

    /// <summary>
    /// Gets the argument limits.
    /// 
    /// </summary>
    public override IMeasurable2 GetEntries()
    {
        // RgbLimits gives bounds 0 and 255, matching the range checked below.
        return new RgbFunction.RgbLimits();
    }

    /// <summary>
    /// Processes the red, green and blue arguments and the field argument.
    /// 
    /// </summary>
    /// <param name="arguments">The arguments.</param>
    /// <param name="context">The document.</param>
    public override Value2 __nd0d7b404abbf63b4c5e09b78(Value2[] arguments, ScopeContext context)
    {
        // At least four arguments are needed; the fourth names the field.
        string fieldName = arguments[3].__n0e0ca680fc98242befd8ef07();
        int index;
        float red;
        float green;
        float blue;
        // Registry is null when the context has no cursor.
        FormFieldRegistry registry = context.GetCursor() != null ? context.GetCursor().__na06b8ce792ec2fe4aa6f0450().dpab() : null;
        TextRecord field = null;
        if (registry == null)
        {
            if (!ColorParser3.IsColorKeyword(fieldName))
            {
                Value2[] colorArguments = new Value2[3];
                Array.Copy(arguments, 0, colorArguments, 0, 3);
                // Only the three color arguments are passed; the field argument is dropped.
                return new ConcatFunction().__nd0d7b404abbf63b4c5e09b78(colorArguments, context);
            }
        }
        else
        {
            field = registry.FindField(fieldName);
            if (field == null && !ColorParser3.IsColorKeyword(fieldName))
            {
                var exception = new LabelledItem(StringDecoder2.GetString(1581170391) + fieldName + StringDecoder2.GetString(1579524071));
                // Context details are copied into the exception before it is thrown.
                exception.AssignFrom(context);
                throw exception;
            }
        }

        {
            // A color keyword with no matching field gives empty field text, so its slot below is
            // empty.
            string fieldText = field != null ? field.GetPrimaryText() : string.Empty;
            red = 0;
            green = 0;
            blue = 0;
            red = (float)arguments[0].__nfa0fc88b796ba8dbd02e6541();
            green = (float)arguments[1].__nfa0fc88b796ba8dbd02e6541();
            blue = (float)arguments[2].__nfa0fc88b796ba8dbd02e6541();

            // A value outside 0 to 255 throws before any output is built.
            if (red < 0 || red > 255 || green < 0 || green > 255 || blue < 0 || blue > 255)
            {
                throw new LabelledItem(StringDecoder2.GetString(1579523997));
            }

            var builder = new StringBuilder(StringDecoder2.GetString(1579523690));

            // Each channel is divided as a float: 255 gives 1 and 128 gives about 0.50196,
            // formatted with the current culture.
            builder.Append(red / 255);
            builder.Append(',').Append(green / 255);
            builder.Append(',').Append(blue / 255);

            for (index = 3; index < arguments.Length; index++)
            {
                // Slot 3 writes both the field name and its text; later arguments are written
                // through their ToString.
                if (index == 3)
                {
                    builder.Append(',').Append(fieldName);
                    builder.Append(',').Append(fieldText);
                    continue;
                }

                builder.Append(',').Append((object)arguments[index]);
            }

            builder.Append(')');

            return ValueFactory.Create(context.GetActiveScope(), builder.ToString());
        }
    }

    /// <summary>
    /// Default params
    /// 
    /// </summary>
    private sealed class RgbLimits : IMeasurable2
    {
        /// <summary>
        /// Gets the minimum argument.
        /// 
        /// </summary>
        /// <returns>Return the default value</returns>
        public int Measure(Argument2 argument)
        {
            return 0;
        }

        /// <summary>
        /// Gets the maximum argument.
        /// 
        /// </summary>
        public double GetRatio()
        {
            return 255D;
        }

        /// <summary>
        /// Gets the index of the argument.
        /// 
        /// </summary>
        /// <returns>Returns the index of the argument.</returns>
        public int GetWidth()
        {
            return 0;
        }
    }
}
