/*
 * Moves one geometry section in both directions between its Geom object and an element reader or
 * writer. ReadSections walks the child rows and maps each row name through a lazily built static
 * table. Depending on the row, it either passes a Geom flag on or builds a coordinate of the
 * matching kind, has its per-row class fill it and appends it to CoordinateCol. ReadCoordinates
 * goes the other way: it emits four flags by name, then dispatches every stored coordinate on its
 * type name, converting relative kinds to absolute ones first. LoadAttributes and SaveAttributes
 * carry IX and Del under the same two attribute names.
 */
using Aspose.Diagram;
using System;
using System.Collections.Generic;

#pragma warning disable
namespace Aspose.Diagram
{
	internal class GeometryRowReader : ElementBase
	{
		private Geom geom;

		/// <summary>
		/// The base class gets this reader too, and every per-row class below is handed the same
		/// instance.
		/// </summary>
		private DisposableBase2 sectionReader;

		public GeometryRowReader(Geom geom_0, DisposableBase2 xmlSectionReader)
			: base(geom_0.adwc(), xmlSectionReader)
		{
			geom = geom_0;
			sectionReader = xmlSectionReader;
		}

		protected override void ReadSections()
		{
			// One TokenReader is reused for every row; a row whose name comes back null is
			// skipped.
			TokenReader tokenReader = new TokenReader();
			while (abap().eyo(tokenReader, StringTable.GetString2(-231465784)))
			{
				string rowName = tokenReader.ooh();
				if (rowName == null)
				{
					continue;
				}
				// The table is static, built on first use and then shared by every instance. It is
				// assigned only after all 15 entries are added.
				if (LookupTables.LookupTable024 == null)
				{
					Dictionary<string, int> rowIndexes = new Dictionary<string, int>(15);
					rowIndexes.Add(StringTable.GetString2(-231466215), 0);
					rowIndexes.Add(StringTable.GetString2(-231466002), 1);
					rowIndexes.Add(StringTable.GetString2(-231466013), 2);
					rowIndexes.Add(StringTable.GetString2(-231466000), 3);
					rowIndexes.Add(StringTable.GetString2(-231466413), 4);
					rowIndexes.Add(StringTable.GetString2(-231466448), 5);
					rowIndexes.Add(StringTable.GetString2(-231420747), 6);
					rowIndexes.Add(StringTable.GetString2(-231466475), 7);
					rowIndexes.Add(StringTable.GetString2(-231451098), 8);
					rowIndexes.Add(StringTable.GetString2(-231450932), 9);
					rowIndexes.Add(StringTable.GetString2(-231466295), 10);
					rowIndexes.Add(StringTable.GetString2(-231466277), 11);
					rowIndexes.Add(StringTable.GetString2(-231466332), 12);
					rowIndexes.Add(StringTable.GetString2(-231466315), 13);
					rowIndexes.Add(StringTable.GetString2(-231466043), 14);
					LookupTables.LookupTable024 = rowIndexes;
				}
				int rowIndex;
				// Names not in the table are ignored, so an unknown row is dropped instead of
				// failing the read.
				if (!LookupTables.LookupTable024.TryGetValue(rowName, out rowIndex))
				{
					continue;
				}
				switch (rowIndex)
				{
				case 0:
					this.WriteNoFill();
					break;
				case 1:
					this.WriteNoLine();
					break;
				case 2:
					this.WriteNoShow();
					break;
				case 3:
					this.WriteNoSnap();
					break;
				case 4:
					this.WriteMoveTo();
					break;
				case 5:
					this.WriteLineTo();
					break;
				case 6:
					this.WriteArcTo();
					break;
				case 7:
					this.WriteInfiniteLine();
					break;
				case 8:
					this.WriteEllipse();
					break;
				case 9:
					this.WriteEllipticalArcTo();
					break;
				case 10:
					this.WriteSplineStart();
					break;
				case 11:
					this.WriteSplineKnot();
					break;
				case 12:
					this.WritePolylineTo();
					break;
				case 13:
					this.WriteNurbsTo();
					break;
				case 14:
					this.WriteNoQuickDrag();
					break;
				}
			}
		}

		protected override void LoadAttributes()
		{
			geom.IX = abap().eyo(StringTable.GetString2(-231419198), geom.IX);
			geom.Del = abap().eyo(StringTable.GetString2(-231419205), geom.Del);
		}

		protected override void SaveAttributes()
		{
			// Uses the same two attribute names that LoadAttributes reads, so what is saved here
			// can be loaded back into IX and Del.
			abaq().snw(StringTable.GetString2(-231419198), geom.IX);
			abaq().snw(StringTable.GetString2(-231419205), geom.Del);
		}

		protected override void ReadCoordinates()
		{
			// text holds the type name of the coordinate being handled, so the error message can
			// name it. It stays empty if one of the flag writes fails first.
			string text = string.Empty;
			try
			{
				// The four flags are written by name before any coordinate row.
				this.WriteNamedNoFill(StringTable.GetString2(-231466215));
				this.WriteNamedNoLine(StringTable.GetString2(-231466002));
				this.WriteNamedNoShow(StringTable.GetString2(-231466013));
				this.WriteNamedNoSnap(StringTable.GetString2(-231466000));
				foreach (Coordinate coordinate in geom.CoordinateCol)
				{
					text = coordinate.__nb8570371d9e171c0af5c0cd1().wom();
					string text2;
					if ((text2 = text) != null)
					{
						// Its first ten keys are the same strings as entries 4 to 13 of the row
						// table, so absolute kinds use matching names in both directions. The last
						// five keys cover the relative kinds cast below.
						if (LookupTables.LookupTable025 == null)
						{
							Dictionary<string, int> typeIndexes = new Dictionary<string, int>(15);
							typeIndexes.Add(StringTable.GetString2(-231466413), 0);
							typeIndexes.Add(StringTable.GetString2(-231466448), 1);
							typeIndexes.Add(StringTable.GetString2(-231420747), 2);
							typeIndexes.Add(StringTable.GetString2(-231466475), 3);
							typeIndexes.Add(StringTable.GetString2(-231451098), 4);
							typeIndexes.Add(StringTable.GetString2(-231450932), 5);
							typeIndexes.Add(StringTable.GetString2(-231466295), 6);
							typeIndexes.Add(StringTable.GetString2(-231466277), 7);
							typeIndexes.Add(StringTable.GetString2(-231466332), 8);
							typeIndexes.Add(StringTable.GetString2(-231466315), 9);
							typeIndexes.Add(StringTable.GetString2(-231466464), 10);
							typeIndexes.Add(StringTable.GetString2(-231466491), 11);
							typeIndexes.Add(StringTable.GetString2(-231466272), 12);
							typeIndexes.Add(StringTable.GetString2(-231466357), 13);
							typeIndexes.Add(StringTable.GetString2(-231466347), 14);
							LookupTables.LookupTable025 = typeIndexes;
						}
						int typeIndex;
						// A coordinate whose type name is not listed is skipped without being
						// written.
						if (!LookupTables.LookupTable025.TryGetValue(text2, out typeIndex))
						{
							continue;
						}
						switch (typeIndex)
						{
						case 0:
							this.WriteMoveCoordinate(coordinate);
							break;
						case 1:
							this.WriteLineCoordinate(coordinate);
							break;
						case 2:
							this.WriteArcCoordinate(coordinate);
							break;
						case 3:
							this.WriteInfiniteLineCoordinate(coordinate);
							break;
						case 4:
							this.WriteEllipseCoordinate(coordinate);
							break;
						case 5:
							this.WriteEllipticalArcCoordinate(coordinate);
							break;
						case 6:
							this.WriteSplineStartCoordinate(coordinate);
							break;
						case 7:
							this.WriteSplineKnotCoordinate(coordinate);
							break;
						case 8:
							this.WritePolylineCoordinate(coordinate);
							break;
						case 9:
							this.WriteNurbsCoordinate(coordinate);
							break;
						// Relative coordinates are converted through ShapeGeometryHelper using
						// geom. They are then written as MoveTo, LineTo or EllipticalArcTo rows,
						// and both Bezier kinds are written as NURBSTo rows.
						case 10:
							this.WriteMoveCoordinate(ShapeGeometryHelper.ToMoveTo((RelMoveTo)coordinate, geom));
							break;
						case 11:
							this.WriteLineCoordinate(ShapeGeometryHelper.ToLineTo((RelLineTo)coordinate, geom));
							break;
						case 12:
						{
							EllipticalArcTo ellipticalArcTo = ShapeGeometryHelper.ToEllipticalArcTo((RelEllipticalArcTo)coordinate, geom);
							this.WriteEllipticalArcCoordinate(ellipticalArcTo);
							break;
						}
						case 13:
							this.WriteNurbsCoordinate(ShapeGeometryHelper.ToNurbsFromCubicBezier((RelCubBezTo)coordinate, geom));
							break;
						case 14:
							this.WriteNurbsCoordinate(ShapeGeometryHelper.ToNurbsFromQuadBezier((RelQuadBezTo)coordinate, geom));
							break;
						}
					}
				}
			}
			catch (Exception exception)
			{
				// Any failure, including a cast that does not fit the type name, is rethrown as a
				// diagram error. Its localized message carries the coordinate type name and
				// abas().wok(), followed by the original message.
				DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231421885), new string[] { text, abas().wok() }) + exception.Message);
			}
		}

		/// <summary>
		/// Each of these flag methods hands one Geom flag to the base fuq overload that takes no
		/// name; ReadSections calls them when the matching flag row appears.
		/// </summary>
		public void WriteNoQuickDrag()
		{
			base.fuq(geom.NoQuickDrag);
		}

		public void WriteNoFill()
		{
			base.fuq(geom.NoFill);
		}

		public void WriteNoLine()
		{
			base.fuq(geom.NoLine);
		}

		public void WriteNoShow()
		{
			base.fuq(geom.NoShow);
		}

		public void WriteNoSnap()
		{
			base.fuq(geom.NoSnap);
		}

		/// <summary>
		/// Each row method builds a new coordinate tied to geom.adwc() and lets the matching
		/// per-row class fill it from sectionReader via Execute. The coordinate is appended only
		/// after Execute returns, so a row that throws is not added.
		/// </summary>
		public void WriteMoveTo()
		{
			MoveTo moveTo = new MoveTo(geom.adwc());
			new MoveToSerializer(moveTo, sectionReader).Execute();
			geom.CoordinateCol.Add(moveTo);
		}

		public void WriteLineTo()
		{
			LineTo lineTo = new LineTo(geom.adwc());
			new LineToHandler(lineTo, sectionReader).Execute();
			geom.CoordinateCol.Add(lineTo);
		}

		public void WriteArcTo()
		{
			ArcTo arcTo = new ArcTo(geom.adwc());
			new ArcToWriter2(arcTo, sectionReader).Execute();
			geom.CoordinateCol.Add(arcTo);
		}

		public void WriteInfiniteLine()
		{
			InfiniteLine infiniteLine = new InfiniteLine(geom.adwc());
			new InfiniteLineReader(infiniteLine, sectionReader).Execute();
			geom.CoordinateCol.Add(infiniteLine);
		}

		public void WriteEllipse()
		{
			Ellipse ellipse = new Ellipse(geom.adwc());
			new EllipseShapeBinder(ellipse, sectionReader).Execute();
			geom.CoordinateCol.Add(ellipse);
		}

		public void WriteEllipticalArcTo()
		{
			EllipticalArcTo ellipticalArcTo = new EllipticalArcTo(geom.adwc());
			new EllipticalArcMapper(ellipticalArcTo, sectionReader).Execute();
			geom.CoordinateCol.Add(ellipticalArcTo);
		}

		public void WriteSplineStart()
		{
			SplineStart splineStart = new SplineStart(geom.adwc());
			new cby(splineStart, sectionReader).Execute();
			geom.CoordinateCol.Add(splineStart);
		}

		public void WriteSplineKnot()
		{
			SplineKnot splineKnot = new SplineKnot(geom.adwc());
			new SplineKnotRow(splineKnot, sectionReader).Execute();
			geom.CoordinateCol.Add(splineKnot);
		}

		public void WritePolylineTo()
		{
			PolylineTo polylineTo = new PolylineTo(geom.adwc());
			new PolylineToElement(polylineTo, sectionReader).Execute();
			geom.CoordinateCol.Add(polylineTo);
		}

		public void WriteNurbsTo()
		{
			NURBSTo nURBSTo = new NURBSTo(geom.adwc());
			new NurbsToHandler(nURBSTo, sectionReader).Execute();
			geom.CoordinateCol.Add(nURBSTo);
		}

		/// <summary>
		/// These overloads pass a row name with its flag to fuq; ReadCoordinates calls them to emit
		/// the flags.
		/// </summary>
		public void WriteNamedNoFill(string string_0)
		{
			this.fuq(string_0, geom.NoFill);
		}

		public void WriteNamedNoLine(string string_0)
		{
			this.fuq(string_0, geom.NoLine);
		}

		public void WriteNamedNoShow(string string_0)
		{
			this.fuq(string_0, geom.NoShow);
		}

		public void WriteNamedNoSnap(string string_0)
		{
			this.fuq(string_0, geom.NoSnap);
		}

		/// <summary>
		/// Each coordinate method casts to the concrete type and runs the per-row class's Validate
		/// with the shared sectionReader. A coordinate of another type throws InvalidCastException,
		/// which ReadCoordinates turns into a diagram error.
		/// </summary>
		public void WriteMoveCoordinate(Coordinate coordinate_0)
		{
			new MoveToSerializer((MoveTo)coordinate_0, sectionReader).Validate();
		}

		public void WriteLineCoordinate(Coordinate coordinate_0)
		{
			new LineToHandler((LineTo)coordinate_0, sectionReader).Validate();
		}

		public void WriteArcCoordinate(Coordinate coordinate_0)
		{
			new ArcToWriter2((ArcTo)coordinate_0, sectionReader).Validate();
		}

		public void WriteInfiniteLineCoordinate(Coordinate coordinate_0)
		{
			new InfiniteLineReader((InfiniteLine)coordinate_0, sectionReader).Validate();
		}

		public void WriteEllipseCoordinate(Coordinate coordinate_0)
		{
			new EllipseShapeBinder((Ellipse)coordinate_0, sectionReader).Validate();
		}

		public void WriteEllipticalArcCoordinate(Coordinate coordinate_0)
		{
			new EllipticalArcMapper((EllipticalArcTo)coordinate_0, sectionReader).Validate();
		}

		public void WriteSplineStartCoordinate(Coordinate coordinate_0)
		{
			new cby((SplineStart)coordinate_0, sectionReader).Validate();
		}

		public void WriteSplineKnotCoordinate(Coordinate coordinate_0)
		{
			new SplineKnotRow((SplineKnot)coordinate_0, sectionReader).Validate();
		}

		public void WritePolylineCoordinate(Coordinate coordinate_0)
		{
			new PolylineToElement((PolylineTo)coordinate_0, sectionReader).Validate();
		}

		public void WriteNurbsCoordinate(Coordinate coordinate_0)
		{
			new NurbsToHandler((NURBSTo)coordinate_0, sectionReader).Validate();
		}
	}
}
