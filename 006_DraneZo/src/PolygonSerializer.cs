                /*
                 * Converts BitmapElement shapes to and from a serialized form made of one color
                 * attribute followed by a repeated point element. WritePoints and ReadShape use
                 * the same two names from the string table, so output written by one can be read
                 * back by the other.
                 */
                using System.Collections.Generic;
                using System.Drawing;

                internal sealed class PolygonSerializer : ElementConverter
                {
                    protected override string ElementName()
                    {
                        return StringTable5.Lookup(-844187857);
                    }

                    public override bool CanSerialize(Element4 element)
                    {
                        return element is BitmapElement;
                    }

                    protected override void WritePoints(Element4 element, ElementWriter2 writer)
                    {
                        BitmapElement bitmap = element as BitmapElement;
                        writer.Output().WriteColor(StringTable5.Lookup(-844388805), bitmap.GetColor());
                        foreach (PointF point in bitmap.GetPoints())
                        {
                            writer.Output().WritePoint(StringTable5.Lookup(-844220767), point);
                        }
                    }

                    protected override Element4 ReadShape(IAttributeSource source)
                    {
                        List<PointF> points = new List<PointF>();
                        ColorValue6 color;
                        // Without a readable color no shape is built, and null is returned.
                        if (!source.TryReadColor(StringTable5.Lookup(-844388805), out color))
                        {
                            return null;
                        }

                        foreach (var item in source.ReadElements(StringTable5.Lookup(-844220767)))
                        {
                            // Each point is read while the scope of its own element is active;
                            // points that fail to read are skipped, so the result may hold fewer
                            // points than elements, or none at all.
                            using (new ContextScope(item))
                            {
                                PointF point;
                                if (source.TryReadPoint(out point))
                                {
                                    points.Add(point);
                                }
                            }
                        }
                        return new BitmapElement(points.ToArray(), color);
                    }
                }
