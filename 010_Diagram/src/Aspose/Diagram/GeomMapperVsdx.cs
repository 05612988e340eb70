/*
 * Loads a Geom section from XML through a table that maps element names to loader methods. The
 * constructor fills the table, and ReadAttributes takes IX and Del from the section element. The
 * five flag cells go to TryLoadExpression. Each Row element goes to NewCoordinate, which reads the
 * row's T attribute and picks one of fifteen coordinate types. The chosen loader builds that
 * coordinate, hands the XML position to the coordinate's own mapper, and appends the result to the
 * Geom's CoordinateCol. Coordinates are therefore kept in the order their rows appear.
 */
using System.Diagnostics;
using Aspose.Diagram.Common;

namespace Aspose.Diagram 
{
	class GeomMapperVsdx :AbsSectionMapperVsdx
	{
		/// <summary>
		/// The Geom being filled; attributes, flag cells and coordinate rows are all written into
		/// it.
		/// </summary>
		Geom m_Geom;
		
		public GeomMapperVsdx(Geom geom, XmlHelperBase xmlHelper) : base( geom.Segment,  xmlHelper) 
		{  
			m_Geom = geom;
			// Called from the constructor, so the key table is populated as soon as the mapper
			// exists.
			this.FillKeyFunc();
			}
			
		protected void FillKeyFunc()
		{

			// A Row key starts a new coordinate. The other keys name the flag cells, which are
			// loaded as expressions rather than decoded from bits.
			this.GetMapperMethods().Add(SolvoRixonstants.Row, new KeyFunc(this, nameof(NewCoordinate)));
			this.GetMapperMethods().Add(SolvoRixonstants.NoFill, new KeyFunc(this, nameof(LoadNoFill)));
			this.GetMapperMethods().Add(SolvoRixonstants.NoLine, new KeyFunc(this, nameof(LoadNoLine)));
			this.GetMapperMethods().Add(SolvoRixonstants.NoShow, new KeyFunc(this, nameof(LoadNoShow)));
			this.GetMapperMethods().Add(SolvoRixonstants.NoSnap, new KeyFunc(this, nameof(LoadNoSnap)));
			this.GetMapperMethods().Add(SolvoRixonstants.NoQuickDrag, new KeyFunc(this, nameof(LoadNoQuickDrag)));
						
		}
		
		//Reads all attributes
		protected override void ReadAttributes()
		{
			// The current IX and Del are passed as defaults, so an absent attribute leaves the
			// existing value unchanged.
			m_Geom.IX = XmlHelper.ReadInt(SolvoRixonstants.Ix, m_Geom.IX);
			m_Geom.Del = XmlHelper.ReadInt(SolvoRixonstants.Del, m_Geom.Del);
		}
		
        public void LoadNoFill()
        {
            // The Geom's own cell is filled in place; the loaders for the other flags follow the
            // same pattern.
            TryLoadExpression(m_Geom.NoFill);
        }

        public void LoadNoLine()
        {
            TryLoadExpression(m_Geom.NoLine);
        }

        public void LoadNoShow()
        {
            TryLoadExpression(m_Geom.NoShow);
        }
        public void LoadNoSnap()
        {
            TryLoadExpression(m_Geom.NoSnap);
        }
        public void LoadNoQuickDrag()
        {
            TryLoadExpression(m_Geom.NoQuickDrag);
        }

        public void NewCoordinate()
        {
            // T selects the coordinate class. When the attribute is absent, the empty string is
            // used.
            string coordType = XmlHelper.ReadString(SolvoRixonstants.T, string.Empty);
            if (coordType.Length == 0)
            {
				// Debug.Fail only reports, and only in debug builds. Execution continues into
				// CreateCoordinateByType with the empty string.
				Debug.Fail( string.Format("Invalid Geom element ({0})", m_Geom.Segment.GetElementName()) );
            }

            CreateCoordinateByType(coordType);
        }

        private void CreateCoordinateByType(string coordType)
        {
            // Each matching case loads exactly one coordinate and returns at once. A string that
            // no case matches falls through to the Debug.Fail below, and nothing is added.
            switch (coordType)
            {
                case SolvoRixonstants.MoveTo:
                    LoadMoveTo();
                    return;
                case SolvoRixonstants.RelMoveTo:
                    LoadRelMoveTo();
                    return;
                case SolvoRixonstants.LineTo:
                    LoadLineTo();
                    return;
                case SolvoRixonstants.RelLineTo:
                    LoadRelLineTo();
                    return;
                case SolvoRixonstants.ArcTo:
                    LoadArcTo();
                    return;
                case SolvoRixonstants.InfiniteLine:
                    LoadInfiniteLine();
                    return;
                case SolvoRixonstants.Ellipse:
                    LoadEllipse();
                    return;
                case SolvoRixonstants.EllipticalArcTo:
                    LoadEllipticalArcTo();
                    return;
                case SolvoRixonstants.RelEllipticalArcTo:
                    LoadRelEllipticalArcTo();
                    return;
                case SolvoRixonstants.SplineStart:
                    LoadSplineStart();
                    return;
                case SolvoRixonstants.SplineKnot:
                    LoadSplineKnot();
                    return;
                case SolvoRixonstants.PolylineTo:
                    LoadPolylineTo();
                    return;
                case SolvoRixonstants.NURBSTo:
                    LoadNURBSTo();
                    return;
                case SolvoRixonstants.RelCubBezTo:
                    LoadRelCubBezTo();
                    return;
                case SolvoRixonstants.RelQuadBezTo:
                    LoadRelQuadBezTo();
                    return;
            }
			// Reached only when no case matched. The Geom's CoordinateCol is left unchanged.
			Debug.Fail(string.Format("Unknown coordinate type: {0}", coordType));
        }
        public void LoadRelQuadBezTo()
        {
            // The coordinate is created on the Geom's segment, so it belongs to the same section
            // as its siblings.
            RelQuadBezTo coord = new RelQuadBezTo(m_Geom.Segment);
            // The child mapper reads from the same XmlHelper, continuing from the current Row
            // element.
            new RelQuadBezToMapperVsdx(coord, XmlHelper).Load();
            // Appended only after Load returns, so a Load that throws adds nothing to the
            // collection.
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadRelEllipticalArcTo()
        {
            RelEllipticalArcTo coord = new RelEllipticalArcTo(m_Geom.Segment);
            new RelEllipticalArcToMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadRelLineTo()
        {
            RelLineTo coord = new RelLineTo(m_Geom.Segment);
            new RelLineToMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadRelMoveTo()
        {
            RelMoveTo coord = new RelMoveTo(m_Geom.Segment);
            new RelMoveToMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadRelCubBezTo()
        {
            RelCubBezTo coord = new RelCubBezTo(m_Geom.Segment);
            new RelCubBezToMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadMoveTo()
        {
            // MoveTo and the other absolute types use the same create, load and append steps as
            // the relative ones above.
            MoveTo coord = new MoveTo(m_Geom.Segment);
            new MoveToMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadLineTo()
        {
            LineTo coord = new LineTo(m_Geom.Segment);
            new LineToMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadArcTo()
        {
            ArcTo coord = new ArcTo(m_Geom.Segment);
            new ArcToMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadInfiniteLine()
        {
            InfiniteLine coord = new InfiniteLine(m_Geom.Segment);
            new InfiniteLineMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadEllipse()
        {
            Ellipse coord = new Ellipse(m_Geom.Segment);
            new EllipseMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadEllipticalArcTo()
        {
            EllipticalArcTo coord = new EllipticalArcTo(m_Geom.Segment);
            new EllipticalArcToMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadSplineStart()
        {
            SplineStart coord = new SplineStart(m_Geom.Segment);
            new SplineStartMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadSplineKnot()
        {
            SplineKnot coord = new SplineKnot(m_Geom.Segment);
            new SplineKnotMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadPolylineTo()
        {
            PolylineTo coord = new PolylineTo(m_Geom.Segment);
            new PolylineToMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }

        public void LoadNURBSTo()
        {
            // NURBSTo is handled the same way; its mapper alone decides which cells are read.
            NURBSTo coord = new NURBSTo(m_Geom.Segment);
            new NURBSToMapperVsdx(coord, XmlHelper).Load();
            m_Geom.CoordinateCol.Add(coord);
        }
	}
}
