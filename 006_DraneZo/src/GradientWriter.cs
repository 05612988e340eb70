// File: GradientWriter.cs
using System;
using System.IO;
using System.Text;

/// <summary>
/// All output goes through MarkupWriter. Coordinates, widths, dash lengths and transform
/// translations are divided by 0.75 before they are written, so 3 becomes 4.
/// </summary>
internal static class GradientWriter
{
    /// <summary>
    /// Same as the six-argument overload with DrawMode.Normal, so the mode attribute is never
    /// written.
    /// </summary>
    public static void WriteElement(TextWriter writer, string prefix, string data, RenderState state, string id)
    {
        WriteElement(writer, prefix, data, state, id, DrawMode.Normal);
    }

    /// <summary>
    /// Writes an outer element carrying id, then one child with an optional transform, the data
    /// attribute and, in NonScaling mode, one extra fixed attribute. The transform is written only
    /// when it exists and is not identity. The child is closed with the one-argument
    /// WriteEndElement and the outer element with prefix and name, so these calls must stay paired
    /// in this order.
    /// </summary>
    public static void WriteElement(TextWriter writer, string prefix, string data, RenderState state, string id, DrawMode mode)
    {
        MarkupWriter.WriteStartElement(writer, prefix, StringTable5.Lookup(-844954574));
        MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844728622), id);
        MarkupWriter.CloseStartTag(writer);
        MarkupWriter.WriteStartElement(writer, prefix, StringTable5.Lookup(-844994159));
        if (state.GetTransform() != null)
        {
            if (!state.GetTransform().IsIdentity())
            {
                MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844755432), ToUserSpace(state.GetTransform()));
            }
        }

        MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844883714), data);
        if (mode == DrawMode.NonScaling)
        {
            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844954430), StringTable5.Lookup(-844990793));
        }

        MarkupWriter.WriteEndElement(writer);
        MarkupWriter.WriteEndElement(writer, prefix, StringTable5.Lookup(-844954574));
    }

    /// <summary>
    /// Builds small writer delegates and then picks a path from stroke and fill. In each tuple,
    /// Item1 is the paint value and Item2 selects the writeRadial path. When both tuples exist and
    /// neither is flagged, one element gets both the fill and the stroke attributes. Otherwise
    /// fill, if present, goes through dispatch or writeRadial, and a flagged stroke gets its own
    /// writeRadial. An unflagged stroke that comes with a flagged or missing fill is not written.
    /// </summary>
    public static void WriteGradient(TextWriter writer, string tagName, FilterPrimitiveState paint, string gradientId, Tuple<string, bool> stroke, Tuple<string, bool> fill, Func<string> textProvider, DrawMode options)
    {
        // Every path ends here. It writes one element that references gradientId through a table
        // prefix, lets the given writer add its attributes, then closes the element.
        Action<Action<string[]>, string[]> dispatch = (write, args) =>
        {
            MarkupWriter.WriteStartElement(writer, tagName, StringTable5.Lookup(-844939683));
            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844710528), StringTable5.Lookup(-844751025) + gradientId);
            write.Invoke(args);
            MarkupWriter.WriteEndElement(writer);
        };

        // Writes a named element whose id comes from textProvider, invoked once per call, so
        // separate calls can get separate ids. Inside it, the passed writer receives a fixed table
        // string as args[0], not the caller's value. A second element then sits at the owner's
        // bounds, with Y reduced by GetOffsetY; it refers to that id through a format string and
        // carries the caller's args[0].
        Action<Action<string[]>, string[]> writeRadial = (write, args) =>
        {
            string text = textProvider.Invoke();
            MarkupWriter.WriteStartElement(writer, tagName, StringTable5.Lookup(-844711913));
            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844728622), text);
            MarkupWriter.CloseStartTag(writer);
            dispatch.Invoke(write, new string[] { StringTable5.Lookup(-844913486) });
            MarkupWriter.WriteEndElement(writer, tagName, StringTable5.Lookup(-844711913));
            MarkupWriter.WriteStartElement(writer, tagName, StringTable5.Lookup(-844991376));
            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844726322), ToUserSpace(paint.GetOwner().X));
            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844726311), ToUserSpace(paint.GetOwner().Y - paint.GetOwner().GetOffsetY()));
            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844738425), ToUserSpace(paint.GetOwner().GetWidth()));
            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844736841), ToUserSpace(paint.GetOwner().GetHeight()));
            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844711913), string.Format(StringTable5.Lookup(-844913502), text));
            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844722672), args[0]);
            MarkupWriter.WriteEndElement(writer);
        };

        // Writes the transform and opacity attributes shared by every writer variant. A matrix
        // whose first four entries are 1, 0, 0, 1 only translates, so just entries 4 and 5 are
        // scaled into a short format. Any other non-identity matrix is written whole with its
        // translation scaled. Opacity is written only when it is not 1.
        Action beginAction = () =>
        {
            if (paint.GetTransform() != null && !paint.GetTransform().IsIdentity())
            {
                float[] matrix = paint.GetTransform().ToArray();
                if (matrix[0] == 1f && matrix[1] == 0f && matrix[2] == 0f && matrix[3] == 1f)
                {
                    MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844755432), string.Format(CultureHolder2.Invariant, StringTable5.Lookup(-844913340), ToUserSpace(matrix[4]), ToUserSpace(matrix[5])));
                }
                else
                {
                    MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844755432), ToUserSpace(paint.GetTransform()));
                }
            }

            if (paint.GetOpacity() != 1f)
            {
                MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844954746), paint.GetOpacity());
            }
        };

        // Line attributes are skipped when value equals one fixed table string. Otherwise it
        // writes the scaled width, the join, the cap, and the miter limit only when the join is 0.
        // Dash offset and dash list are written only for a non-empty pattern, and the offset is
        // not divided by 0.75. The value attribute is always written last.
        Action<string> onSecondary = value =>
        {
            if (value != StringTable5.Lookup(-844747028))
            {
                MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844957277), ToUserSpace(paint.GetLineWidth()));
                MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844952121), paint.GetLineJoin());
                if (paint.GetLineJoin() == 0)
                {
                    MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844952111), paint.GetMiterLimit());
                }

                MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844952276), paint.GetLineCap());
                if (paint.GetDashPattern() != null && paint.GetDashPattern().Length != 0)
                {
                    MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844952300), paint.GetDashOffset());
                    MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844952197), FormatDashes(paint));
                }
            }

            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844994138), value);
        };

        // Writes the primary value, plus one fixed extra attribute in NonScaling mode.
        Action<string> onPrimary = value =>
        {
            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844722672), value);
            if (options == DrawMode.NonScaling)
            {
                MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844954069), StringTable5.Lookup(-844990793));
            }
        };

        // Reads args[0] as the fill value and args[1] as the stroke value, matching the array
        // built for the combined case.
        Action<string[]> writePair = args =>
        {
            beginAction.Invoke();
            onPrimary.Invoke(args[0]);
            onSecondary.Invoke(args[1]);
        };

        Action<string[]> writeFirst = args =>
        {
            beginAction.Invoke();
            onPrimary.Invoke(args[0]);
        };

        Action<string[]> writeSecond = args =>
        {
            beginAction.Invoke();
            onSecondary.Invoke(args[0]);
        };

        // A non-empty label or tag opens a wrapping element. Both go through the same format
        // string, and the wrapper is closed after all shapes are written.
        bool hasLabel = !string.IsNullOrEmpty(paint.GetLabel()) || !string.IsNullOrEmpty(paint.GetTag());
        if (hasLabel)
        {
            MarkupWriter.WriteStartElement(writer, tagName, StringTable5.Lookup(-844755262));
            if (!string.IsNullOrEmpty(paint.GetLabel()))
            {
                MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844736820), string.Format(StringTable5.Lookup(-845016430), paint.GetLabel()));
            }

            if (!string.IsNullOrEmpty(paint.GetTag()))
            {
                MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844711913), string.Format(StringTable5.Lookup(-845016430), paint.GetTag()));
            }

            MarkupWriter.CloseStartTag(writer);
        }

        // Combined case: both tuples are present and neither is flagged, so one element carries
        // both values.
        if (stroke != null && !stroke.Item2 && fill != null && !fill.Item2)
        {
            dispatch.Invoke(writePair, new string[] { fill.Item1, stroke.Item1 });
        }
        else
        {
            if (fill != null)
            {
                (fill.Item2 ? writeRadial : dispatch).Invoke(writeFirst, new string[] { fill.Item1 });
            }

            // A flagged stroke is written even when fill was already written, which gives two
            // separate structures.
            if (stroke != null && stroke.Item2)
            {
                writeRadial.Invoke(writeSecond, new string[] { stroke.Item1 });
            }
        }

        if (hasLabel)
        {
            MarkupWriter.WriteEndElement(writer, tagName, StringTable5.Lookup(-844755262));
        }
    }

    /// <summary>
    /// Writes an outer element, then a child carrying id, an optional scale transform and data. A
    /// scale of 1 writes no transform; a scale of 1.5 is formatted as 2 after ToUserSpace.
    /// </summary>
    public static void WriteStop(TextWriter writer, string prefix, string data, string id, float scale)
    {
        MarkupWriter.WriteStartElement(writer, prefix, StringTable5.Lookup(-844785490));
        MarkupWriter.CloseStartTag(writer);
        MarkupWriter.WriteStartElement(writer, prefix, StringTable5.Lookup(-844994159));
        MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844728622), id);
        if (scale != 1f)
        {
            MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844755432), string.Format(CultureHolder2.Invariant, StringTable5.Lookup(-844913317), ToUserSpace(scale)));
        }

        MarkupWriter.WriteAttribute(writer, StringTable5.Lookup(-844883714), data);
        MarkupWriter.WriteEndElement(writer);
        MarkupWriter.WriteEndElement(writer, prefix, StringTable5.Lookup(-844785490));
    }

    /// <summary>
    /// An identity matrix is returned as passed. For any other matrix, E and F are divided by 0.75
    /// on the Clone result rather than on the passed matrix, so E = 6 becomes 8. The scale and skew
    /// entries stay as they are.
    /// </summary>
    private static IMatrix ToUserSpace(IMatrix matrix)
    {
        if (matrix.IsIdentity())
        {
            return matrix;
        }

        IMatrix copy = matrix.Clone();
        copy.SetE(copy.GetE() / 0.75f);
        copy.SetF(copy.GetF() / 0.75f);
        return copy;
    }

    private static float ToUserSpace(float value)
    {
        return value / 0.75f;
    }

    /// <summary>
    /// Joins the dash lengths, each divided by 0.75 and passed through FormatFloatClamped, with
    /// single spaces and no trailing space; dashes {3, 6} give the formatted 4 and 8.
    /// </summary>
    private static string FormatDashes(FilterPrimitiveState paint)
    {
        StringBuilder builder = new StringBuilder();
        float[] dashes = paint.GetDashPattern();
        for (int n = 0; n < dashes.Length; n++)
        {
            builder.Append(TextConvert.FormatFloatClamped(ToUserSpace(dashes[n])));
            if (n < dashes.Length - 1)
            {
                builder.Append(' ');
            }
        }

        return builder.ToString();
    }
}
