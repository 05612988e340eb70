/*
 * Models one cross-section of a 3D view as a PDF dictionary plus cached typed values: center
 * point, cutting plane opacity, orientation, two colors and a visibility flag. The public
 * constructor builds a fresh dictionary with defaults in the document's container. The internal
 * constructor reads an existing dictionary and falls back to defaults for missing entries. Each
 * property setter updates both the cached field and the matching dictionary entry, and
 * PDF3DCrossSectionArray later fills objectNumber, _view and _csai when the section is added to a
 * view.
 */
using System;

namespace DraneZo.Annotations
{
    public class PDF3DCrossSection
    {
        /// <summary>
        /// The dictionary that setters write to; PDF3DCrossSectionArray registers it as an indirect
        /// object under objectNumber.
        /// </summary>
        internal INamedNodeCollection annotationDictionary;
        private INodeContainer _actdoc;
        /// <summary>
        /// Assigned by PDF3DCrossSectionArray.Add, and passed on to a replacing section when one is
        /// set through the array's indexer.
        /// </summary>
        internal int objectNumber;
        internal PDF3DView _view;
        private Point3D _center;
        /// <summary>
        /// Reference object built from objectNumber and annotationDictionary; this reference, not
        /// the dictionary, is appended to the view's cross-section array.
        /// </summary>
        internal IFlowNode _csai;
        private double _opacity;
        private PDF3DCuttingPlaneOrientation _orientation;
        private Color _cuttingPlaneColor;
        private Color _textIntersectionColor;
        private bool _visibility;

        /// <summary>
        /// Only the dictionary is filled here, with a type name, center (0,0,0), orientation [null
        /// 0 0], opacity 0.5, visibility true and two color arrays of a color-space name followed
        /// by 0.75, 0.86 and 1. The cached fields keep their default values until a setter assigns
        /// them.
        /// </summary>
        public PDF3DCrossSection(Document doc)
        {
            _actdoc = doc.coreDocument.GetContainer();
            annotationDictionary = new PdfDictionary(_actdoc);

            annotationDictionary.Set(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-844181580)));

            PdfArray2 cn = new PdfArray2(_actdoc);
            cn.Append(new PdfNumber(0d));
            cn.Append(new PdfNumber(0d));
            cn.Append(new PdfNumber(0d));
            annotationDictionary.Set(StringTable5.Lookup(-844881923), cn);

            PdfArray2 cn1 = new PdfArray2(_actdoc);
            cn1.Append(new PdfNull());
            cn1.Append(new PdfNumber(0d));
            cn1.Append(new PdfNumber(0d));
            annotationDictionary.Set(StringTable5.Lookup(-844883891), cn1);

            annotationDictionary.Set(StringTable5.Lookup(-844189519), new PdfNumber(0.5));

            PdfArray2 cn3 = new PdfArray2(_actdoc);
            cn3.Append(new PdfName(StringTable5.Lookup(-844685064)));
            cn3.Append(new PdfNumber(0.75));
            cn3.Append(new PdfNumber(0.86));
            cn3.Append(new PdfNumber(1d));
            annotationDictionary.Set(StringTable5.Lookup(-844938385), cn3);

            annotationDictionary.Set(StringTable5.Lookup(-844183473), new PdfBoolean(true));

            PdfArray2 cn4 = new PdfArray2(_actdoc);
            cn4.Append(new PdfName(StringTable5.Lookup(-844685064)));
            cn4.Append(new PdfNumber(0.75));
            cn4.Append(new PdfNumber(0.86));
            cn4.Append(new PdfNumber(1d));
            annotationDictionary.Set(StringTable5.Lookup(-844186339), cn4);
        }

        internal PDF3DCrossSection(PdfObject actCrossSectionDict)
        {
            // Each entry is read only when present; the center additionally needs an array value,
            // otherwise it becomes (0,0,0).
            annotationDictionary = actCrossSectionDict.AsDictionary();
            if (annotationDictionary.Get(StringTable5.Lookup(-844881923)) != null && annotationDictionary.Get(StringTable5.Lookup(-844881923)).AsArray() != null)
            {
                IItemList3 p = annotationDictionary.Get(StringTable5.Lookup(-844881923)).AsArray();
                _center = new Point3D(p[0].AsNumber().ToDouble(), p[1].AsNumber().ToDouble(), p[2].AsNumber().ToDouble());
            }
            else
            {
                _center = new Point3D(0, 0, 0);
            }

            if (annotationDictionary.Get(StringTable5.Lookup(-844189519)) != null)
            {
                _opacity = annotationDictionary.Get(StringTable5.Lookup(-844189519)).AsNumber().ToDouble();
            }
            else
            {
                _opacity = 0.5;
            }

            // Starts from the default orientation object, then overwrites all three angles when
            // the array exists. A PDF null element becomes a null angle and any other element is
            // read as a number; e.g. [null 30 0] gives AngleX null, AngleY 30, AngleZ 0.
            _orientation = new PDF3DCuttingPlaneOrientation();
            if (annotationDictionary.Get(StringTable5.Lookup(-844883891)) != null && annotationDictionary.Get(StringTable5.Lookup(-844883891)).AsArray() != null)
            {
                IItemList3 p = annotationDictionary.Get(StringTable5.Lookup(-844883891)).AsArray();
                if (p[0].IsNull())
                    _orientation.AngleX = null;
                else
                    _orientation.AngleX = p[0].AsNumber().ToDouble();
                if (p[1].IsNull())
                    _orientation.AngleY = null;
                else
                    _orientation.AngleY = p[1].AsNumber().ToDouble();
                if (p[2].IsNull())
                    _orientation.AngleZ = null;
                else
                    _orientation.AngleZ = p[2].AsNumber().ToDouble();
            }
            else
            {
                // Same values as a newly constructed PDF3DCuttingPlaneOrientation.
                _orientation.AngleX = null;
                _orientation.AngleY = 0;
                _orientation.AngleZ = 0;
            }

            if (annotationDictionary.Get(StringTable5.Lookup(-844938385)) != null)
            {
                // The stored layout is a leading element followed by three components, so indexes
                // 1 to 3 are read and index 0 is skipped; the array needs at least four elements.
                IItemList3 p = annotationDictionary.Get(StringTable5.Lookup(-844938385)).AsArray();
                _cuttingPlaneColor = new Color(new[] {
                    p[1].AsNumber().ToDouble(),
                    p[2].AsNumber().ToDouble(),
                    p[3].AsNumber().ToDouble()
                });
            }
            else
            {
                // Missing color entries fall back to White for the plane and Green for
                // intersections, whereas the public constructor writes 0.75, 0.86, 1 for both.
                _cuttingPlaneColor = Color.White;
            }

            if (annotationDictionary.Get(StringTable5.Lookup(-844186339)) != null)
            {
                IItemList3 p = annotationDictionary.Get(StringTable5.Lookup(-844186339)).AsArray();
                _textIntersectionColor = new Color(new[] {
                    p[1].AsNumber().ToDouble(),
                    p[2].AsNumber().ToDouble(),
                    p[3].AsNumber().ToDouble()
                });
            }
            else
            {
                _textIntersectionColor = Color.Green;
            }

            // A missing visibility entry reads as false, although the public constructor writes
            // true.
            if (annotationDictionary.Get(StringTable5.Lookup(-844183473)) != null)
                _visibility = annotationDictionary.Get(StringTable5.Lookup(-844183473)).AsBoolean().GetValue();
            else
                _visibility = false;
        }

        public Point3D Center
        {
            get { return _center; }
            // Builds a new three-number array on each set and replaces the entry instead of
            // editing the old array.
            set
            {
                _center = value;
                PdfArray2 cor = new PdfArray2(_actdoc);
                cor.Append(new PdfNumber(value.X));
                cor.Append(new PdfNumber(value.Y));
                cor.Append(new PdfNumber(value.Z));
                annotationDictionary.Set(StringTable5.Lookup(-844881923), cor);
            }
        }

        public double CuttingPlaneOpacity
        {
            get { return _opacity; }
            set
            {
                // Accepts the closed range 0 to 1; e.g. 0 and 1 are stored, while 1.01 or -0.1
                // throws and leaves both the field and the dictionary unchanged.
                if (value >= 0 && value <= 1)
                {
                    _opacity = value;
                    annotationDictionary.Set(StringTable5.Lookup(-844189519), new PdfNumber(value));
                }
                else
                {
                    throw new Exception(StringTable5.Lookup(-844183466));
                }
            }
        }

        public PDF3DCuttingPlaneOrientation CuttingPlaneOrientation
        {
            get { return _orientation; }
            set
            {
                // Exactly one angle must be null, and that axis is written as PDF null in its
                // slot; e.g. (10, 20, null) becomes [10 20 null]. All three set, or two or three
                // null, throws without changing anything.
                if (!value.AngleX.HasValue && value.AngleY.HasValue && value.AngleZ.HasValue)
                {
                    _orientation = value;
                    PdfArray2 cor = new PdfArray2(_actdoc);
                    cor.Append(new PdfNull());
                    cor.Append(new PdfNumber(value.AngleY.Value));
                    cor.Append(new PdfNumber(value.AngleZ.Value));
                    annotationDictionary.Set(StringTable5.Lookup(-844883891), cor);
                }
                else if (value.AngleX.HasValue && value.AngleY.HasValue && !value.AngleZ.HasValue)
                {
                    _orientation = value;
                    PdfArray2 cor = new PdfArray2(_actdoc);
                    cor.Append(new PdfNumber(value.AngleX.Value));
                    cor.Append(new PdfNumber(value.AngleY.Value));
                    cor.Append(new PdfNull());
                    annotationDictionary.Set(StringTable5.Lookup(-844883891), cor);
                }
                else if (value.AngleX.HasValue && !value.AngleY.HasValue && value.AngleZ.HasValue)
                {
                    _orientation = value;
                    PdfArray2 cor = new PdfArray2(_actdoc);
                    cor.Append(new PdfNumber(value.AngleX.Value));
                    cor.Append(new PdfNull());
                    cor.Append(new PdfNumber(value.AngleZ.Value));
                    annotationDictionary.Set(StringTable5.Lookup(-844883891), cor);
                }
                else
                    throw new Exception(StringTable5.Lookup(-844183432));
            }
        }

        public Color CuttingPlaneColor
        {
            get { return _cuttingPlaneColor; }
            set
            {
                // Writes the color-space name first and then the first three entries of
                // value.Data, which is the layout the reading constructor skips past at index 0.
                _cuttingPlaneColor = value;
                PdfArray2 cor1 = new PdfArray2(_actdoc);
                cor1.Append(new PdfName(StringTable5.Lookup(-844685064)));
                cor1.Append(new PdfNumber(value.Data[0]));
                cor1.Append(new PdfNumber(value.Data[1]));
                cor1.Append(new PdfNumber(value.Data[2]));
                annotationDictionary.Set(StringTable5.Lookup(-844938385), cor1);
            }
        }

        public Color CuttingPlanesIntersectionColor
        {
            get { return _textIntersectionColor; }
            set
            {
                // Same layout as CuttingPlaneColor, stored under its own key.
                _textIntersectionColor = value;
                PdfArray2 cor1 = new PdfArray2(_actdoc);
                cor1.Append(new PdfName(StringTable5.Lookup(-844685064)));
                cor1.Append(new PdfNumber(value.Data[0]));
                cor1.Append(new PdfNumber(value.Data[1]));
                cor1.Append(new PdfNumber(value.Data[2]));
                annotationDictionary.Set(StringTable5.Lookup(-844186339), cor1);
            }
        }

        public bool Visibility
        {
            get { return _visibility; }
            set
            {
                _visibility = value;
                // Replaces the entry with a PDF boolean on every set, including when the value is
                // unchanged.
                annotationDictionary.Set(StringTable5.Lookup(-844183473), new PdfBoolean(value));
            }
        }
    }
}
