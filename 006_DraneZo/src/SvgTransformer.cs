/*
 * Builds System.Drawing matrices from a transform attribute string and attaches them to elements,
 * and computes the matrix that fits a view box into a target size. ParseTransforms splits the
 * string into an ordered list of named operations with float arguments. BuildMatrix replays that
 * list onto a Matrix. ApplyTransform converts the result and applies it to the element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class SvgTransformer
{
    private LengthConverter2 lengthConverter;
    internal SvgTransformer(LengthConverter2 a) : base() => lengthConverter = a;

    /// <summary>
    /// The attribute is read from a.Attributes under a fixed key. A PathElement that already has a
    /// transform gets the new one multiplied in, one without gets it set, a PathBuilder7 has its
    /// transform replaced, and any other element is left as is.
    /// </summary>
    internal void ApplyTransform(ElementNode7 a, Element4 b, SizeF c)
    {
        PathElement d;
        TransformMatrix2 e = MatrixConverter.FromMatrix(BuildMatrix(a.Attributes[StringTable5.Lookup(-844755432)], c));
        object g;
        object h;
        if ((g = b as PathElement) != null)
        {
            d = (PathElement)g;
            if (d.GetTransform() != null)
            {
                d.GetTransform().Multiply(e);
                return;
            }

            d.SetTransform(e);
            return;
        }

        if ((h = b as PathBuilder7) != null)
        {
            PathBuilder7 f = (PathBuilder7)h;
            f.SetTransform(e);
        }
    }

    /// <summary>
    /// Replays the operations by key 0 to Count-1, the dense order ParseTransforms assigns, and
    /// skips names with no branch. Any exception, including a null string or an unparsable number
    /// inside ParseTransforms, discards all operations and returns an identity matrix.
    /// </summary>
    internal Matrix BuildMatrix(string a, SizeF b)
    {
        try
        {
            Matrix c = new Matrix();
            Dictionary<int, TransformOperation> d = ParseTransforms(a, b);
            for (int e = 0; e < d.Count; e++)
            {
                TransformOperation f = d[e];
                string g = f.Name;
                float[] h = f.Values;
                if (g == StringTable5.Lookup(-844994412))
                {
                    c.Rotate(h[0]);
                }
                else if (g == StringTable5.Lookup(-844994393))
                {
                    c.Translate(h[0], h[1]);
                }
                else if (g == StringTable5.Lookup(-844994432))
                {
                    c.Scale(h[0], h[1]);
                }
                else if (g == StringTable5.Lookup(-844371975))
                {
                    c.Shear(h[0], h[1]);
                }
                else if (g == StringTable5.Lookup(-844952790))
                {
                    // Arguments are degrees: x/180 times pi gives radians before the tangent, so
                    // 45 becomes a shear factor of tan(pi/4) = 1; the next two branches shear one
                    // axis only.
                    c.Shear((float)Math.Tan((h[0] / 180.0f) * 3.14159265358979), (float)Math.Tan((h[1] / 180.0f) * 3.14159265358979));
                }
                else if (g == StringTable5.Lookup(-844939100))
                {
                    c.Shear((float)Math.Tan((h[0] / 180.0f) * 3.14159265358979), 0.0f);
                }
                else if (g == StringTable5.Lookup(-844939120))
                {
                    c.Shear(0.0f, (float)Math.Tan((h[0] / 180.0f) * 3.14159265358979));
                }
                else if (g == StringTable5.Lookup(-844939096))
                {
                    // The six values fill m11, m12, m21, m22, dx, dy; the temporary Matrix wraps a
                    // GDI+ object and is disposed once multiplied in.
                    using (Matrix m = new Matrix(h[0], h[1], h[2], h[3], h[4], h[5]))
                    {
                        c.Multiply(m);
                    }
                }
            }

            return c;
        }
        catch (Exception)
        {
            return new Matrix();
        }
    }

    /// <summary>
    /// Splitting on every operation name leaves only the argument chunks, so each chunk's name is
    /// recovered from the text just before it in a.
    /// </summary>
    internal Dictionary<int, TransformOperation> ParseTransforms(string a, SizeF b)
    {
        Dictionary<int, TransformOperation> c = new Dictionary<int, TransformOperation>();
        string[] d = a.Split(new string[] { StringTable5.Lookup(-844994412), StringTable5.Lookup(-844994393), StringTable5.Lookup(-844994432), StringTable5.Lookup(-844371975), StringTable5.Lookup(-844939100), StringTable5.Lookup(-844939120), StringTable5.Lookup(-844952790), StringTable5.Lookup(-844939096) },
            StringSplitOptions.RemoveEmptyEntries);

        string e;
        int f = 0, g = 0, h;
        int searchStart = 0;
        foreach (string i in d)
        {
            if (i.Trim().Length == 0)
            {
                continue;
            }

            // searchStart moves past each match, so two identical argument chunks are each found
            // at their own place and not both at the first.
            int j = a.IndexOf(i, searchStart);
            searchStart = j + i.Length;

            // Scans left from the chunk start to a space, comma or closing parenthesis, or to
            // index 0. The text between that stop and the chunk, trimmed and with two looked-up
            // strings removed, is the name.
            for (h = j; h >= 0; h--)
            {
                g = h;
                if (a[h] == ' ' || a[h] == ',' || a[h] == ')')
                {
                    break;
                }
            }

            e = a.Substring(g, j - g).Trim().Replace(StringTable5.Lookup(-844758401), string.Empty).Replace(StringTable5.Lookup(-844758521), string.Empty);
            // For the two names excluded here the arguments go through the length converter; all
            // others are parsed as invariant-culture floats.
            bool k = (e != StringTable5.Lookup(-844994393)) && (e != StringTable5.Lookup(-844939096));
            string[] l = i.Replace(StringTable5.Lookup(-844758401), string.Empty).Replace(StringTable5.Lookup(-844758521), string.Empty).Trim().Split(new string[] { StringTable5.Lookup(-844753871), StringTable5.Lookup(-844756260) }, StringSplitOptions.RemoveEmptyEntries);
            // One or two arguments always store a pair; a lone value is repeated, so one argument
            // 3 yields {3, 3}.
            if (l.Length <= 2)
            {
                float m = k ? float.Parse(l[0], System.Globalization.CultureInfo.InvariantCulture) : lengthConverter.ConvertLength(l[0], string.Empty, null);
                float n = 0;
                if (l.Length > 1)
                {
                    n = k ? float.Parse(l[1], System.Globalization.CultureInfo.InvariantCulture) : lengthConverter.ConvertLength(l[1], string.Empty, null);
                }
                else
                {
                    n = m;
                }

                c.Add(f++, new TransformOperation(e, new float[2] { m, n }));
                continue;
            }

            // Three arguments to the name BuildMatrix applies as Rotate expand into a translate by
            // the last two values, the rotation by the first, and the reverse translate, so the
            // rotation turns about that point.
            if ((l.Length == 3) && (e == StringTable5.Lookup(-844994412)))
            {
                c.Add(f++, new TransformOperation(StringTable5.Lookup(-844994393), new float[2] { lengthConverter.ConvertLength(l[1], string.Empty, null), lengthConverter.ConvertLength(l[2], string.Empty, null) }));
                c.Add(f++, new TransformOperation(StringTable5.Lookup(-844994412), new float[1] { float.Parse(l[0], System.Globalization.CultureInfo.InvariantCulture) }));
                c.Add(f++, new TransformOperation(StringTable5.Lookup(-844994393), new float[2] { -lengthConverter.ConvertLength(l[1], string.Empty, null), -lengthConverter.ConvertLength(l[2], string.Empty, null) }));
            }
            else if (e == StringTable5.Lookup(-844939096))
            {
                // Four plain floats then two lengths; fewer than six arguments throw on indexing,
                // which BuildMatrix turns into an identity result. Other names with three or more
                // arguments add no entry.
                c.Add(f++, new TransformOperation(StringTable5.Lookup(-844939096), new float[6] { float.Parse(l[0], System.Globalization.CultureInfo.InvariantCulture),
                    (float.Parse(l[1], System.Globalization.CultureInfo.InvariantCulture)), (float.Parse(l[2], System.Globalization.CultureInfo.InvariantCulture)),
                    (float.Parse(l[3], System.Globalization.CultureInfo.InvariantCulture)), lengthConverter.ConvertLength(l[4], string.Empty, null),
                    lengthConverter.ConvertLength(l[5], string.Empty, null) }));
            }
        }

        return c;
    }

    /// <summary>
    /// a holds view box x, y, width and height, b and c the target width and height, and d an
    /// alignment keyword. One keyword stretches each axis separately. Otherwise the box is scaled
    /// uniformly by the axis that fits, and d moves it by none, half or all of the leftover space
    /// on the other axis.
    /// </summary>
    internal TransformMatrix2 ComputeViewBoxTransform(float[] a, float b, float c, string d)
    {
        TransformMatrix2 e = new TransformMatrix2();
        float f = a[2] / a[3];
        float g = b / c;
        if (d == StringTable5.Lookup(-844747028))
        {
            e.Scale(b / a[2], c / a[3]);
            e.Translate(-a[0], -a[1]);
        }
        else if (f < g)
        {
            // Example: box 0 0 50 100 into 200 by 200 gives scale 2 and slack 50 - 200*100/200 =
            // -50, so x moves by 0, 25 or 50 box units depending on d's group.
            float h = c / a[3];
            e.Scale(h, h);
            if (d == StringTable5.Lookup(-844916391) || d == StringTable5.Lookup(-844916468) || d == StringTable5.Lookup(-844916417))
            {
                e.Translate(-a[0], -a[1]);
            }
            else if (d == StringTable5.Lookup(-844916374) || d == StringTable5.Lookup(-844916451) || d == StringTable5.Lookup(-844916288))
            {
                e.Translate(-a[0] - (a[2] - b * a[3] / c) / 2f, -a[1]);
            }
            else
            {
                e.Translate(-a[0] - (a[2] - b * a[3] / c), -a[1]);
            }
        }
        else
        {
            // The same scheme with width setting the scale and the vertical slack a[3] - c*a[2]/b
            // being shifted.
            float h = b / a[2];
            e.Scale(h, h);
            if (d == StringTable5.Lookup(-844916391) || d == StringTable5.Lookup(-844916374) || d == StringTable5.Lookup(-844916357))
            {
                e.Translate(-a[0], -a[1]);
            }
            else if (d == StringTable5.Lookup(-844916468) || d == StringTable5.Lookup(-844916451) || d == StringTable5.Lookup(-844916434))
            {
                e.Translate(-a[0], -a[1] - (a[3] - c * a[2] / b) / 2f);
            }
            else
            {
                e.Translate(-a[0], -a[1] - (a[3] - c * a[2] / b));
            }
        }

        return e;
    }
}
