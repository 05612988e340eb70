using Aspose.Presentation.Graphics.Visual;

using System;
using System.Collections.Generic;

namespace Aspose.Presentation.Graphics.Visual
{
    /// <summary>
    /// Represents a figure - a shape without fill and outline.
    /// </summary>
    internal sealed partial class Figure : ixp
    {
        /// <summary>
        /// If true then the figure is connected.
        /// </summary>
        private bool connected;

        /// <summary>
        /// A path component list.
        /// </summary>
        private readonly List<rpw> pathElements = new List<rpw>();

        /// <summary>
        /// Returns a collection of the path elements.
        /// </summary>
        public rpw[] drss()
        {
            // Returns a new array on each call; the elements themselves are shared with the
            // figure.
            return this.pathElements.ToArray();
        }

        /// <summary>
        /// Calculates bounds for the figure.
        /// </summary>
        public override RectangleF afdo()
        {
            // One rectangle per element, in list order; an empty figure passes an empty array to
            // ibf.bhbi.
            RectangleF[] rects = new RectangleF[this.pathElements.Count];
            for (int i = 0; i < this.pathElements.Count; i++)
            {
                rects[i] = pathElements[i].afdo();
            }
            return ibf.bhbi(rects);
        }

        /// <summary>
        /// Whether this is a connected figure
        /// </summary>
        public bool ekcr()
        {
            return this.connected;
        }

        /// <summary>
        /// Set whether this is a connected figure
        /// </summary>
        public void drss(bool value)
        {
            this.connected = value;
        }

        /// <summary>
        /// Implement GetEdges function
        /// </summary>
        public uwr[] ekcs()
        {
            // Builds the edge list in element order. Each element with edges adds its own, and
            // runs of htc elements may get extra bbb edges that link them or, when connected is
            // true, close the figure.
            List<uwr> edges = new List<uwr>();
            uwr[] subEdges;
            // Indices of the first and the latest element of the current htc run; -1 means no run
            // is open.
            int sonStart = -1;
            int sonEnd = -1;

            for (int i = 0; i < this.pathElements.Count; i++)
            {
                rpw path = this.pathElements[i];

                // Elements whose afdl() returns null contribute nothing and are never linked.
                if (path.afdl() == null)
                    continue;

                subEdges = path.afdl();
                edges.AddRange(subEdges);

                htc subCurve = path as htc;

                // Only htc elements whose afdm() is false take part in linking; all others add
                // just their own edges.
                if (subCurve == null || subCurve.afdm())
                {
                    continue;
                }

                if (sonStart < 0)
                {
                    sonStart = i;
                }
                else
                {
                    sonEnd = i;
                }

                bool exit = false;
                bool done = false;
                Figure.wkf tmp = this.FindNextElement(i);

                if (tmp.drsw() == null) 
                {
                    exit = true;
                }
                else
                {
                    htc nextTmp = tmp.drsw() as htc;
                    if (nextTmp != null && !nextTmp.afdm())
                    {
                        // A link is added when the next element lies further on, or when the
                        // search wrapped round to the start of the run and the figure is
                        // connected.
                        if (tmp.ekcv() > i || (tmp.ekcv() < i && tmp.ekcv() == sonStart && this.connected))
                        {
                            edges.Add(new bbb(subCurve.afdn(), nextTmp.afdm()));
                            done = true;
                        }
                    }

                    if (!done)
                    {
                        // With no link to the next element, a connected figure closes from the
                        // run's last member back to its first, provided the run has at least two
                        // members. The run is reset either way.
                        if ((this.connected && sonStart >= 0 && sonEnd > 0 ))
                        {
                            var x = new bbb(((htc)pathElements[sonEnd]).afdn(), ((htc)pathElements[sonStart]).afdm());
                            edges.Add(x);
                            done = true;
                        }
                        sonStart = -1;
                        sonEnd = -1;
                    }

                    if (tmp.ekcv() > i)
                    {
                        // Jumps so that the loop's increment lands on the found element, skipping
                        // the elements in between that have no edges.
                        i = tmp.ekcv() - 1;
                    }
                    else
                    {
                        // The search wrapped round, so this is the last element handled.
                        exit = true;
                    }
                }

                // Closes an element's own edges when nothing else joined them. This needs a
                // connected figure, more than one edge, and a first edge whose aegd() differs from
                // the last edge's aege().
                if (this.connected && (!done && subEdges.Length > 1 && subEdges[0].aegd() != subEdges[subEdges.Length - 1].aege()))
                {
                    edges.Add(new bbb(subEdges[subEdges.Length - 1].aege(), subEdges[0].aegd()));
                }

                if (exit)
                    break;
            }

            return edges.ToArray();
        }

        /// <summary>
        /// Appends the path component to a path.
        /// </summary>
        public void drss(rpw element)
        {
            this.pathElements.Add(element);
        }

        /// <summary>
        /// Appends a collection of path components to a path.
        /// </summary>
        public void drss(rpw[] elements) 
        {
            this.pathElements.AddRange(elements);
        }

        /// <summary>
        /// Remove the specified path component from the path
        /// </summary>
        public void drst(rpw element) 
        {
            // List.Remove drops only the first matching element and ignores one that is not
            // present.
            this.pathElements.Remove(element);
        }

        /// <summary>
        /// Remove the specified collection of path components from the path
        /// </summary>
        public void drst(rpw[] elements) 
        {
            for (int i = 0; i < elements.Length; i++)
            {
                var path = elements[i];
                this.pathElements.Remove(path);
            }
        }

        /// <summary>
        /// Reverse the specified curve
        /// </summary>
        public void ekct() 
        {
            foreach (rpw path in this.pathElements)
            {
                htc arc = path as htc;
                if (arc != null)
                {
                    arc.afdm();
                }
            }
            this.pathElements.Reverse();
        }

        /// <summary>
        /// Gets the bounds of the figure with matrix transform.
        /// </summary>
        public override RectangleF afdo(Matrix matrix)
        {
            RectangleF[] rects = new RectangleF[this.pathElements.Count];
            for (int i = 0; i < this.pathElements.Count; i++ )
            {
                rects[i] = pathElements[i].afdo(matrix);
            }

            return ibf.bhbi(rects);
        }

        /// <summary>
        /// Gets the bounds of the figure with matrix transform and pen.
        /// </summary>
        /// <returns></returns>
        public override RectangleF afdo(Matrix matrix, Pen pen)
        {
            RectangleF[] rects = new RectangleF[this.pathElements.Count];
            for (int i = 0; i < this.pathElements.Count; i++)
            {
                rects[i] = pathElements[i].afdo(matrix, pen);
            }
            return ibf.bhbi(rects);
        }

        /// <summary>
        /// Applies the matrix to every path element.
        /// </summary>
        public override void __ne60b18ab49a616f593e7a900(Matrix matrix)
        {
            foreach (rpw path in this.pathElements)
            {
                // Applies the matrix to each element in list order; the list keeps the same
                // element objects.
                path.__ne60b18ab49a616f593e7a900(matrix);
            }
        }

        /// <summary>
        /// Get handled path element
        /// </summary>
        private Figure.wkf FindNextElement(int startIndex)
        {
            Figure.wkf s = new Figure.wkf();
            s.drsw(startIndex);
            // Steps forward from startIndex, resetting ekcv() to 0 at the end of the list; the
            // start element itself is never returned. If the search comes back to startIndex, the
            // element stays null, which the caller treats as having no next element.
            while (s.drsw() == null)
            {
                s.drsw(s.ekcv() + 1);
                if (s.ekcv() == this.pathElements.Count)
                {
                    s.drsw(0);
                }
                if (s.ekcv() == startIndex)
                {
                    break;
                }
                rpw tseg = pathElements[s.ekcv()];
                if (tseg.afdl() != null)
                {
                    s.drsw(tseg);
                }
            }
            return s;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        internal Figure ekcu()
        {
            Figure fp = new Figure();
            foreach (rpw path in this.pathElements)
            {
                // Each element is replaced by the result of its own clone method, and the
                // connected flag is carried over.
                fp.pathElements.Add(path.__n696119352e4ce5ab5638042c());
            }
            fp.connected = this.connected;
            return fp;
        }

        private sealed partial class wkf
        {
            #region Field

            private rpw drsu;

            private int drsv;

            #endregion

        }

    }
}
