using System;
using System.Text.RegularExpressions;
using System.Collections;
using Aspose.Cells.Rendering;
using System.Globalization;
using GarmenixPath = Aspose.Cells.Internal.Rendering.GarmenixPath;
using GarmenixPathFigure = Aspose.Cells.Internal.Rendering.GarmenixPathFigure;
using GarmenixImage = Aspose.Cells.Internal.Rendering.GarmenixImage;
using GarmenixCanvas = Aspose.Cells.Internal.Rendering.GarmenixCanvas;
using GarmenixBezierSegment = Aspose.Cells.Internal.Rendering.GarmenixBezierSegment;
using GarmenixPolyLineSegment = Aspose.Cells.Internal.Rendering.GarmenixPolyLineSegment;
using GarmenixGeometryUtils = Aspose.Cells.Internal.Rendering.GarmenixGeometryUtils;
using ConvertUtilCore = Aspose.Cells.Internal.Rendering.ConvertUtilCore;
using CellsTextHandler = Aspose.Cells.PdfFD.CellsTextHandler;
#if MOBILE
using System.Drawing;
using SkiaSharp.Views.Desktop;
#else
using System.Drawing;
#endif
using Aspose.Cells.Svg;
using Aspose.Cells.Svg.Helpers;
using Aspose.Cells.Svg.Model;
#if MOBILE
using SkiaSharp;
using SkiaSharp.Views.Desktop;
#endif
using System.Runtime.CompilerServices;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Svg.Garmenix
{
	/// <summary>
	/// Builds GarmenixPath object from SvgNode `path` element.
	/// </summary>
	internal class GarmenixPathBuilder : System.Object
	{
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
		private SvgSizeCalculator sizeCalculator;

		private GarmenixFigureBuilder figureBuilder;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
		private readonly GarmenixCoordinatTransformator coordinatTransformator;

		private GarmenixPathAttributesBuilder pathAttributesBuilder;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
		private SvgToGarmenixConverter garmenixConverter;

		private readonly System.Collections.Hashtable pdfLinePoints = new System.Collections.Hashtable();
		private readonly System.Collections.Hashtable clipTable = new System.Collections.Hashtable();
		
		internal GarmenixPathBuilder(
			SvgToGarmenixConverter garmenixConverter,
			SvgSizeCalculator sizeCalculator,
			GarmenixCoordinatTransformator coordinatTransformator)
			: base()
		{
			this.garmenixConverter = garmenixConverter;
			this.sizeCalculator = sizeCalculator;
			this.figureBuilder = new GarmenixFigureBuilder(this.sizeCalculator, coordinatTransformator);
			this.coordinatTransformator = coordinatTransformator;
			this.pathAttributesBuilder = new GarmenixPathAttributesBuilder(this, this.sizeCalculator, this.coordinatTransformator);
		}

		public Hashtable ClipTable
		{
			get { return clipTable; }
		}

		internal SvgSizeCalculator SizeCalculator
		{
			get
			{
				return sizeCalculator;
			}
		}

		public GarmenixFigureBuilder FigureBuilder
		{
			get { return figureBuilder; }
		}

		public GarmenixPathAttributesBuilder PathAttributesBuilder
		{
			get { return pathAttributesBuilder; }
		}

		public SvgToGarmenixConverter GarmenixConverter
		{
			get { return garmenixConverter; }
		}

		/// <summary>
		/// Parse SvgNode `path` element and convert to GarmenixPath.
		/// </summary>
		/// <param name="element">SvgNode `path` element</param>
		/// <returns>GarmenixPath object, which contain parsed path</returns>
		internal GarmenixPath GetPath(SvgNode element)
		{
			GarmenixPath garmenixPath = new GarmenixPath();
			PathCommand lastPathCommand = PathCommand.None;
			bool pointSetSwapedCoordinate = false;

			string pathString = element.Properties["d"].ToString();
			ArrayList pathStrings = ParsingPath(pathString);

			Hashtable pathCommands = new Hashtable();
			
			bool isMoveToRelative = false;
			int number = 0;

			foreach (string s in pathStrings)
			{
				PathCommand pathCommand = SvgPathCommandType(s);

				if (isMoveToRelative && number == 3 && pathCommand == PathCommand.None)
				{
					SvgPathCommand svgCommand = new SvgPathCommand(PathCommand.LineToRelative, new Hashtable());
					pathCommands.Add(pathCommands.Count, svgCommand);
					lastPathCommand = PathCommand.LineToRelative;
					isMoveToRelative = false;
				}

				if (pathCommand != PathCommand.None) //s is a command key
				{
					if (pathCommands.Count == 0 && pathCommand == PathCommand.MoveToRelative)
					{
						pathCommand = PathCommand.MoveToAbsolute;
						isMoveToRelative = true;
					}

					SvgPathCommand svgCommand = new SvgPathCommand(pathCommand, new Hashtable());
					pathCommands.Add(pathCommands.Count, svgCommand);
					lastPathCommand = pathCommand;
					pointSetSwapedCoordinate = false;
				}
				else
					if (pathCommands.Count != 0) //s is a value key
					{
						int valueKey = ((SvgPathCommand)pathCommands[pathCommands.Count - 1]).pathPoints.Count;
						if (pointSetSwapedCoordinate)
						{
							((SvgPathCommand)pathCommands[pathCommands.Count - 1]).pathPoints.Add(valueKey, sizeCalculator.SvgSize(s, string.Empty, element));
							pointSetSwapedCoordinate = false;
						}
						else
						{
							((SvgPathCommand)pathCommands[pathCommands.Count - 1]).pathPoints.Add(valueKey, sizeCalculator.SvgSize(s, string.Empty, element));
							if (lastPathCommand != PathCommand.ElipticalArcAbsolute && lastPathCommand != PathCommand.ElipticalArcRelative)
							{
								pointSetSwapedCoordinate = true;
							}
						}
					}
				CheckMutipleCoordinateSet(ref pathCommands, ref lastPathCommand); //if points set has many coordinates, split them into a new command
				number = number + 1;
			}
			
			LinePoints linePoints = new LinePoints();

			float nextPosX = 0;
			float nextPosY = 0;
			float startPosX = 0;
			float startPosY = 0;
			int closePathPoint = 0;
			GarmenixPathFigure pathfigure = new GarmenixPathFigure();//Dummy
			for (int i = 0; i < pathCommands.Count; i++)
			{
				pdfLinePoints.Clear();

				SvgPathCommand prevCommand = null;//command[i-1]
				SvgPathCommand command = (SvgPathCommand)pathCommands[i];
				SvgPathCommand nextCommand = null;//command[i+1]
				if (i < pathCommands.Count - 1)
					nextCommand = (SvgPathCommand)pathCommands[i + 1];
				if (i > 0)
					prevCommand = (SvgPathCommand)pathCommands[i - 1];

				if (command.pathCommandType == PathCommand.MoveToAbsolute)
				{
					if (linePoints.CanBuildPolyLine)
					{
						pathfigure.Add(linePoints.BuildPolyLine());
						pathfigure.IsClosed = true;
						linePoints.Clear();
						if (pathfigure.Count > 0)
						{
							garmenixPath.Add(pathfigure);
						}

						pathfigure = new GarmenixPathFigure();
					}
					for (int item = 0; item < command.pathPoints.Count; item += 2)
					{
						if (linePoints.AddPoint((float)command.pathPoints[item], (float)command.pathPoints[item + 1]))
						{
							nextPosX = linePoints.LastXPos;
							nextPosY = linePoints.LastYPos;
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosX);
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosY);
						}
					}
					startPosX = nextPosX;
					startPosY = nextPosY;
				}
				else if (command.pathCommandType == PathCommand.MoveToRelative)
				{
					if (linePoints.CanBuildPolyLine)
					{
						pathfigure.Add(linePoints.BuildPolyLine());
						pathfigure.IsClosed = true;
						linePoints.Clear();
						if (pathfigure.Count > 0)
						{
							garmenixPath.Add(pathfigure);
						}

						pathfigure = new GarmenixPathFigure();
					}
					for (int num = 0; num < command.pathPoints.Count; num += 2)
					{
						if (linePoints.AddPoint((nextPosX + (float)command.pathPoints[num]), (nextPosY + (float)command.pathPoints[num + 1])))
						{
							nextPosX = linePoints.LastXPos;
							nextPosY = linePoints.LastYPos;
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosX);
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosY);
						}
					}
					startPosX = nextPosX;
					startPosY = nextPosY;
				}
				else if (command.pathCommandType == PathCommand.LineToAbsolute)
				{
					if (command.pathPoints.Count < 2) throw new System.ArgumentException("Path-command 'LineTo' must have at least 2 values of coordinates");
					if (prevCommand != null && linePoints.IsEmpty)
					{
						linePoints.AddPoint(nextPosX, nextPosY);
					}
					float x = (float)command.pathPoints[0];
					float y = (float)command.pathPoints[1];
					for (int item = 0; item < command.pathPoints.Count; item += 2)
					{
						x = (float)command.pathPoints[item];
						y = (float)command.pathPoints[item + 1];
						if (linePoints.AddPoint(x, y))
						{
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosX);
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosY);
						}
					}
					nextPosX = x;
					nextPosY = y;
				}
				else if (command.pathCommandType == PathCommand.LineToRelative)
				{
					if (prevCommand != null && linePoints.IsEmpty)
					{
						linePoints.AddPoint(nextPosX, nextPosY);
					}
					for (int item = 0; item < command.pathPoints.Count; item += 2)
					{
						if (linePoints.AddPoint((nextPosX + (float)command.pathPoints[item]), (nextPosY + (float)command.pathPoints[item + 1])))
						{
							nextPosX = linePoints.LastXPos;
							nextPosY = linePoints.LastYPos;
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosX);
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosY);
						}
					}
				}
				else if (command.pathCommandType == PathCommand.HorizontalLineToAbsolute)
				{
					if (prevCommand != null)
					{
						linePoints.AddPoint(nextPosX, nextPosY);
					}
					for (int item = 0; item < command.pathPoints.Count; item++)
					{
						if (linePoints.AddPoint((float)command.pathPoints[item], nextPosY))
						{
							nextPosX = linePoints.LastXPos;
							nextPosY = linePoints.LastYPos;
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosX);
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosY);
						}
					}
				}
				else if (command.pathCommandType == PathCommand.HorizontalLineToRelative)
				{
					if (prevCommand != null)
					{
						linePoints.AddPoint(nextPosX, nextPosY);
						for (int item = 0; item < command.pathPoints.Count; item++)
						{
							if (linePoints.AddPoint((nextPosX + (float)command.pathPoints[item]), nextPosY))
							{
								nextPosX = linePoints.LastXPos;
								nextPosY = linePoints.LastYPos;
								command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosX);
								command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosY);
							}
						}
					}
				}
				else if (command.pathCommandType == PathCommand.VerticalLineToAbsolute)
				{
					if (prevCommand != null)
					{
						linePoints.AddPoint(nextPosX, nextPosY);
						for (int item = 0; item < command.pathPoints.Count; item++)
						{
							if (linePoints.AddPoint(nextPosX, (float)command.pathPoints[item]))
							{
								nextPosX = linePoints.LastXPos;
								nextPosY = linePoints.LastYPos;
								command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosX);
								command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosY);
							}
						}
					}
				}
				else if (command.pathCommandType == PathCommand.VerticalLineToRelative)
				{
					if (prevCommand != null)
					{
						linePoints.AddPoint(nextPosX, nextPosY);
						for (int item = 0; item < command.pathPoints.Count; item++)
						{
							if (linePoints.AddPoint(nextPosX, (nextPosY + (float)command.pathPoints[item])))
							{
								nextPosX = linePoints.LastXPos;
								nextPosY = linePoints.LastYPos;
								command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosX);
								command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosY);
							}
						}
					}
				}

				else if ((command.pathCommandType == PathCommand.ElipticalArcAbsolute ||
					command.pathCommandType == PathCommand.ElipticalArcRelative))
				{
					if (linePoints.CanBuildPolyLine)
					{
						pathfigure.Add(linePoints.BuildPolyLine());
					}
					for (int item = 0; item < command.pathPoints.Count; item += 7)
					{
						float pointOffsetX = 0;
						float pointOffsetY = 0;
						if ((command.pathCommandType == PathCommand.ElipticalArcRelative))
						{
							pointOffsetX = nextPosX;
							pointOffsetY = nextPosY;
						}
						GarmenixGeometryUtils.ArcToBezier(
							new PointF(nextPosX, nextPosY),
							new PointF(
							(float)command.pathPoints[(int)(item + 5)] + pointOffsetX,
							(float)command.pathPoints[(int)(item + 6)] + pointOffsetY),
							new SizeF(
								(float)command.pathPoints[item],
								(float)command.pathPoints[(int)(item + 1)]),
							(float)command.pathPoints[(int)(item + 2)],
							((float)command.pathPoints[(int)(item + 3)] != 0.0f),
							((float)command.pathPoints[(int)(item + 4)] != 0.0f)
							, pathfigure);
						nextPosX = (float)command.pathPoints[(int)(item + 5)] + pointOffsetX;
						nextPosY = (float)command.pathPoints[(int)(item + 6)] + pointOffsetY;
					}
					linePoints.Clear();
				}
				else if (command.pathCommandType == PathCommand.CurveToAbsolute
						|| command.pathCommandType == PathCommand.CurveToRelative
						|| command.pathCommandType == PathCommand.SmoothCurveToAbsolute
						|| command.pathCommandType == PathCommand.SmoothCurveToRelative
						|| command.pathCommandType == PathCommand.QuadraticCurveToAbsolute
						|| command.pathCommandType == PathCommand.QuadraticCurveToRelative
						|| command.pathCommandType == PathCommand.SmoothQuadraticCurveToAbsolute
						|| command.pathCommandType == PathCommand.SmoothQuadraticCurveToRelative
						)
				{
					if (linePoints.CanBuildPolyLine)
					{
						pathfigure.Add(linePoints.BuildPolyLine());
					}
					ArrayList garmenixBezierSegments = figureBuilder.GetCurve(element, ref command, prevCommand, true, nextPosX, nextPosY);
					foreach (GarmenixBezierSegment garmenixBezierSegment in garmenixBezierSegments)
					{
						pathfigure.Add(garmenixBezierSegment);
					}
					if (nextCommand != null) //put next command to next pathfigure
					{
						if (nextCommand.pathCommandType == PathCommand.MoveToAbsolute ||
						nextCommand.pathCommandType == PathCommand.MoveToRelative)
						{
							if (pathfigure.Count > 0)
							{
								garmenixPath.Add(pathfigure);
							}
							pathfigure = new GarmenixPathFigure();
						}
					}

					linePoints.Clear();
					GarmenixBezierSegment lastBezie = (GarmenixBezierSegment)garmenixBezierSegments[garmenixBezierSegments.Count - 1];
					nextPosX = lastBezie.Curve.EndPoint.X;
					nextPosY = lastBezie.Curve.EndPoint.Y;

				}

				else if (command.pathCommandType == PathCommand.ClosePath)
				{
					linePoints.AddPoint(nextPosX, nextPosY); 
					if (closePathPoint == 0)
					{
						if (linePoints.AddPoint((float)((SvgPathCommand)pathCommands[0]).pathPointsCalculated[0], (float)((SvgPathCommand)pathCommands[0]).pathPointsCalculated[1]))
						{
							nextPosX = linePoints.LastXPos;
							nextPosY = linePoints.LastYPos;
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosX);
							command.pathPointsCalculated.Add(command.pathPointsCalculated.Count, nextPosY);
						}
					}
					if (linePoints.CanBuildPolyLine)
					{
						pathfigure.Add(linePoints.BuildPolyLine());
					}
					pathfigure.IsClosed = true;
					if (pathfigure.Count > 0)
					{
						garmenixPath.Add(pathfigure);
					}
					pathfigure = new GarmenixPathFigure();
					nextPosX = linePoints.LastXPos;
					nextPosY = linePoints.LastYPos;
					float lastX = startPosX;
					float lastY = startPosY;
					startPosX = nextPosX;
					startPosY = nextPosY;
					nextPosX = lastX;
					nextPosY = lastY;
					linePoints.Clear();
					//return to last MovePosition,first posytion in pathcommands group before next MoveTo Command
					if (i < pathCommands.Count - 1)
						closePathPoint = i + 1;

				}
			}

			if (linePoints.CanBuildPolyLine)
			{
				pathfigure.Add(linePoints.BuildPolyLine());
			}
			if (pathfigure.Count > 0)
			{
				garmenixPath.Add(pathfigure);
			}

			if (element.Properties.ContainsKey("transform"))
				coordinatTransformator.Transform(element, garmenixPath);

			return garmenixPath;
		}

		#region Convert
		internal void AddPath(
			SvgNode element, 
			GarmenixCanvas canvas,
			ref RectangleF drawingRect,
			ISvgToGarmenixConverter svgToGarmenixConverter)
		{
			string translate = string.Empty;
			if (element.Properties.ContainsKey("x") || element.Properties.ContainsKey("y"))
			{
				float x = 0f;
				float y = 0f;
				if (element.Properties.ContainsKey("x"))
				{
					x = sizeCalculator.SvgSize(element.Properties["x"].ToString(), "x", element);
				}
				if (element.Properties.ContainsKey("y"))
				{
					y = sizeCalculator.SvgSize(element.Properties["y"].ToString(), "y", element);
				}
				translate =
								" translate(" + (x).ToString(CultureInfo.InvariantCulture) +
								", " + (y).ToString(CultureInfo.InvariantCulture) + ")";
				if (element.Properties.ContainsKey("transform"))
				{
					string attr = element.Properties["transform"]?.ToString() + translate;
					element.Properties["transform"] = attr;
				}
				else
				{
					element.Properties.Add("transform", translate);
				}
			}

			GarmenixPath path = GetPath(element);
			
			if (element.Properties.ContainsKey("clip-path") ||
				element.Properties.ContainsKey("view-clip-id"))
			{
				path.Clip = AddClipInfo(element);
			}

			pathAttributesBuilder.AddGraphInfo(path, element, canvas, svgToGarmenixConverter);
						
			if (path.Pen != null)
			{
				if (path.Pen.Width == 0)
				{
					path.Pen.Width=1;
				}
			}

			if (element.Properties.Contains("filter"))
			{
				string filterData = (string)element.Properties["filter"];
				AddFilter(filterData, canvas, path);
			}
			else
			{
				canvas.Add(path);
			}

			new MarkerStart().AddMark(element, path, canvas, ref drawingRect, this, sizeCalculator, svgToGarmenixConverter);
			new MarkerMid().AddMark(element, path, canvas, ref drawingRect, this, sizeCalculator, svgToGarmenixConverter);
			new MarkerEnd().AddMark(element, path, canvas, ref drawingRect, this, sizeCalculator, svgToGarmenixConverter);

			RectangleF rect = GetGarmenixNodeBoundingBox(path, true);

			SvgCommonHelper.UpdateDrawingArea(path.RenderTransform, rect, ref drawingRect);
		}

		private PathCommand SvgPathCommandType(string commandString)
		{
			PathCommand pathCommandType;
			switch (commandString)
			{
				case "M":
					pathCommandType = PathCommand.MoveToAbsolute;
					break;
				case "m":
					pathCommandType = PathCommand.MoveToRelative;
					break;
				case "Z":
					pathCommandType = PathCommand.ClosePath;
					break;
				case "z":
					pathCommandType = PathCommand.ClosePath;
					break;
				case "L":
					pathCommandType = PathCommand.LineToAbsolute;
					break;
				case "l":
					pathCommandType = PathCommand.LineToRelative;
					break;
				case "H":
					pathCommandType = PathCommand.HorizontalLineToAbsolute;
					break;
				case "h":
					pathCommandType = PathCommand.HorizontalLineToRelative;
					break;
				case "V":
					pathCommandType = PathCommand.VerticalLineToAbsolute;
					break;
				case "v":
					pathCommandType = PathCommand.VerticalLineToRelative;
					break;
				case "C":
					pathCommandType = PathCommand.CurveToAbsolute;
					break;
				case "c":
					pathCommandType = PathCommand.CurveToRelative;
					break;
				case "S":
					pathCommandType = PathCommand.SmoothCurveToAbsolute;
					break;
				case "s":
					pathCommandType = PathCommand.SmoothCurveToRelative;
					break;
				case "Q":
					pathCommandType = PathCommand.QuadraticCurveToAbsolute;
					break;
				case "q":
					pathCommandType = PathCommand.QuadraticCurveToRelative;
					break;
				case "T":
					pathCommandType = PathCommand.SmoothQuadraticCurveToAbsolute;
					break;
				case "t":
					pathCommandType = PathCommand.SmoothQuadraticCurveToRelative;
					break;
				case "A":
					pathCommandType = PathCommand.ElipticalArcAbsolute;
					break;
				case "a":
					pathCommandType = PathCommand.ElipticalArcRelative;
					break;
				default:
					pathCommandType = PathCommand.None;
					break;
			}
			return pathCommandType;
		}

		internal static void CheckMutipleCoordinateSet(ref Hashtable pathCommands, ref PathCommand pathCommandType)
		{
			SvgPathCommand svgPathCommand = (SvgPathCommand)pathCommands[pathCommands.Count - 1];
			// Multiple points of MoveTo commands are turned into a polyline
			if ((pathCommandType == PathCommand.MoveToRelative || pathCommandType == PathCommand.MoveToAbsolute)
				&& svgPathCommand.pathPoints.Count > 2)
			{
				SvgPathCommand newCommand = new SvgPathCommand(pathCommandType, new Hashtable());
				// moveTo commands with multiple coordinates are interpreted as a lineTo
				if (pathCommandType == PathCommand.MoveToRelative)
					newCommand.pathCommandType = PathCommand.LineToRelative;
				if (pathCommandType == PathCommand.MoveToAbsolute)
					newCommand.pathCommandType = PathCommand.LineToAbsolute;

				pathCommandType = newCommand.pathCommandType;
				newCommand.pathPoints.Add(newCommand.pathPoints.Count, svgPathCommand.pathPoints[(int)(svgPathCommand.pathPoints.Count - 1)]);
				svgPathCommand.pathPoints.Remove(svgPathCommand.pathPoints.Count - 1);
				pathCommands.Add(pathCommands.Count, newCommand);
			}

			if (
				(pathCommandType == PathCommand.CurveToRelative || pathCommandType == PathCommand.CurveToAbsolute)
				&& svgPathCommand.pathPoints.Count > 6)
			{
				SvgPathCommand newCommand = new SvgPathCommand(pathCommandType, new Hashtable());
				if (pathCommandType == PathCommand.CurveToRelative)
					newCommand.pathCommandType = PathCommand.CurveToRelative;
				if (pathCommandType == PathCommand.CurveToAbsolute)
					newCommand.pathCommandType = PathCommand.CurveToAbsolute;

				pathCommandType = newCommand.pathCommandType;
				newCommand.pathPoints.Add(newCommand.pathPoints.Count, svgPathCommand.pathPoints[(int)(svgPathCommand.pathPoints.Count - 1)]);
				svgPathCommand.pathPoints.Remove(svgPathCommand.pathPoints.Count - 1);
				pathCommands.Add(pathCommands.Count, newCommand);
			}
		}	
		
		/// <summary>
		/// Parsing Circle SvgNode and draw Circle in an GarmenixPath.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="canvas"></param>
		/// <param name="drawingRect"></param>
		/// <param name="useTagShape"></param>
		/// <param name="svgToGarmenixConverter"></param>

		internal void AddCircle(
			SvgNode element, 
			GarmenixCanvas canvas, 
			ref RectangleF drawingRect,
			bool useTagShape, 
			ISvgToGarmenixConverter svgToGarmenixConverter)
		{
			GarmenixPath path = new GarmenixPath();
			path.Add(figureBuilder.GetCircle(element, useTagShape));
			
			if (element.Properties.ContainsKey("clip-path")
				|| element.Properties.ContainsKey("view-clip-id"))
			{
				path.Clip = AddClipInfo(element);
			}
			
			if (element.Properties.ContainsKey("transform"))
				coordinatTransformator.Transform(element, path);

			pathAttributesBuilder.AddGraphInfo(path, element, canvas, svgToGarmenixConverter);

			if (element.Properties.Contains ("filter"))
			{
				string filterData = (string)element.Properties ["filter"];
				AddFilter(filterData, canvas, path);
			}
			else
			{
				canvas.Add(path);
			}

			RectangleF rect = GetGarmenixNodeBoundingBox(path, true);

			SvgCommonHelper.UpdateDrawingArea(path.RenderTransform, rect, ref drawingRect);
		}

		/// <summary>
		/// Parsing Rectangle SvgNode and draw Rectangle in an GarmenixPath.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="canvas"></param>
		/// <param name="drawingRect"></param>
		/// <param name="translateAxis"></param>
		/// <param name="svgToGarmenixConverter"></param>
		internal void AddRectangle(
			SvgNode element, 
			GarmenixCanvas canvas, 
			ref RectangleF drawingRect,
			bool translateAxis, 
			ISvgToGarmenixConverter svgToGarmenixConverter)
		{
			GarmenixPathFigure figure = figureBuilder.GetRectangleFigure (element);

			GarmenixPath path = new GarmenixPath();
			path.Add(figure);

			pathAttributesBuilder.AddGraphInfo(path, element, canvas, svgToGarmenixConverter);
					
			if (element.Properties.ContainsKey("clip-path")
				|| element.Properties.ContainsKey("view-clip-id"))
			{
				path.Clip = AddClipInfo(element);
			}
			if (element.Properties.Contains("filter"))
			{
				string filterData = (string)element.Properties["filter"];
				AddFilter(filterData, canvas, path);
			}
			else
			{
				canvas.Add(path);
			}

			RectangleF rect = GetGarmenixNodeBoundingBox(path, true);

			SvgCommonHelper.UpdateDrawingArea(path.RenderTransform, rect, ref drawingRect);
		}

		/// <summary>
		/// Parse array of points and create a polygon in an GarmenixPath.			
		/// </summary>
		/// <param name="element"></param>
		/// <param name="canvas"></param>
		/// <param name="drawingRect"></param>
		/// <param name="closePath"></param>
		/// <param name="svgToGarmenixConverter"></param>

		internal void AddPolygon(
			SvgNode element, 
			GarmenixCanvas canvas, 
			ref RectangleF drawingRect,
			bool closePath, 
			ISvgToGarmenixConverter svgToGarmenixConverter)
		{
			GarmenixPath path = figureBuilder.GetPolygon(element, closePath);

			if (element.Properties.ContainsKey("clip-path")
				|| element.Properties.ContainsKey("view-clip-id"))
			{
				path.Clip = AddClipInfo(element);
			}

			pathAttributesBuilder.AddGraphInfo(path, element, canvas, svgToGarmenixConverter);
			if (element.Properties.Contains("filter"))
			{
				string filterData = (string)element.Properties["filter"];
				AddFilter(filterData, canvas, path);
			}
			else
			{
				canvas.Add(path);
			}

			new MarkerStart().AddMark(element, path, canvas, ref drawingRect, this, sizeCalculator, svgToGarmenixConverter);
			new MarkerMid().AddMark(element, path, canvas, ref drawingRect, this, sizeCalculator, svgToGarmenixConverter);
			new MarkerEnd().AddMark(element, path, canvas, ref drawingRect, this, sizeCalculator, svgToGarmenixConverter);

			RectangleF rect = GetGarmenixNodeBoundingBox(path, true);

			SvgCommonHelper.UpdateDrawingArea(path.RenderTransform, rect, ref drawingRect);
		}

		/// <summary>
		/// Parsing Ellipse SvgNode and draw Ellipse in an GarmenixPath.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="canvas"></param>
		/// <param name="drawingRect"></param>
		/// <param name="svgToGarmenixConverter"></param>

		internal void AddEllipse(
			SvgNode element, 
			GarmenixCanvas canvas, 
			ref RectangleF drawingRect, 
			ISvgToGarmenixConverter svgToGarmenixConverter)
		{
			GarmenixPath path = new GarmenixPath();
			path.Add(figureBuilder.GetEllipse(element));

			if (element.Properties.ContainsKey("clip-path")
				|| element.Properties.ContainsKey("view-clip-id"))
			{
				path.Clip = AddClipInfo(element);
			}
			
			if (element.Properties.ContainsKey("transform"))
				coordinatTransformator.Transform(element, path);

			pathAttributesBuilder.AddGraphInfo(path, element, canvas, svgToGarmenixConverter);

			if (element.Properties.Contains("filter"))
			{
				string filterData = (string)element.Properties["filter"];
				AddFilter(filterData, canvas, path);
			}
			else
			{
				canvas.Add(path);
			}

			RectangleF rect = GetGarmenixNodeBoundingBox(path, true);

			SvgCommonHelper.UpdateDrawingArea(path.RenderTransform, rect, ref drawingRect);
		}

		/// <summary>
		/// Parsing Line SvgNode and draw Line in an GarmenixPath.
		/// </summary>
		internal void AddLine(
			SvgNode element, 
			GarmenixCanvas canvas, 
			ref RectangleF drawingRect,
			ISvgToGarmenixConverter svgToGarmenixConverter)
		{
			GarmenixPath path = new GarmenixPath();
			float[] points = new float[] { 0, 0, 0, 0 };

			foreach (object key in element.Properties.Keys)
			{
				string lineCoord = key.ToString();
				switch (lineCoord)
				{
					case "x1":
						points[0] = sizeCalculator.SvgSize(element.Properties["x1"].ToString(), "x1", element);
						break;
					case "y1":
						points[1] = sizeCalculator.SvgSize(element.Properties["y1"].ToString(), "y1", element);
						break;
					case "x2":
						points[2] = sizeCalculator.SvgSize(element.Properties["x2"].ToString(), "x2", element);
						break;
					case "y2":
						points[3] = sizeCalculator.SvgSize(element.Properties["y2"].ToString(), "y2", element);
						break;
				}
			}

			GarmenixPolyLineSegment lineSegment = new GarmenixPolyLineSegment(points);
			GarmenixPathFigure figure = new GarmenixPathFigure();
			figure.Add(lineSegment);
			path.Add(figure);

			if (element.Properties.ContainsKey("transform"))
				coordinatTransformator.Transform(element, path);

			if (element.Properties.ContainsKey("clip-path")
				|| element.Properties.ContainsKey("view-clip-id"))
			{
				path.Clip = AddClipInfo(element);
			}

			pathAttributesBuilder.AddGraphInfo(path, element, canvas, svgToGarmenixConverter);

			canvas.Add(path);
			new MarkerStart().AddMark(element, path, canvas, ref drawingRect, this, sizeCalculator, svgToGarmenixConverter);
			new MarkerEnd().AddMark(element, path, canvas, ref drawingRect, this, sizeCalculator, svgToGarmenixConverter);

			RectangleF rect = GetGarmenixNodeBoundingBox(path, true);
			if (0 >= rect.Width && path.Pen != null)
			{
				rect.Width = path.Pen.Width;
			}
			if (0 >= rect.Height && path.Pen != null)
			{
				rect.Height = path.Pen.Width;
			}
			SvgCommonHelper.UpdateDrawingArea(path.RenderTransform, rect, ref drawingRect);
		}
		#endregion

		/// <summary>
		/// Parse a url data for clip and mask informations
		/// </summary>
		/// <param name="urlData"></param>
		/// <returns></returns>
		public bool CanSvgParseUrl(string urlData)
		{
			bool canParse = false;
			if (urlData != null)
			{
				if (urlData.StartsWith("url(#") || urlData.StartsWith("url('#"))
					canParse = true;
			}
			return canParse;
		}

		public string SvgParseUrl(string urlData)
		{
			string clipId = string.Empty;
			clipId = urlData.Replace("url(", string.Empty);
			int pos = clipId.IndexOf(')');
			if (pos != -1)
			{
				clipId = clipId.Substring(0, pos);
			}
			clipId = clipId.Trim(new char[] { '\'' });
			string ToBeReplace = "#";
			if (clipId[0] == ToBeReplace[0])
			{
				clipId = clipId.Remove(0, ToBeReplace.Length);
			}
			return clipId;
		}

		internal GarmenixPath AddClipInfo(SvgNode element)
		{
			GarmenixPath clipPath = null;
			if (element.Properties.ContainsKey("clip-path"))
			{
				string[] delimiter = { ";" };
				string[] paths = SvgCommonHelper.StringSplit(element.Properties["clip-path"].ToString(), delimiter);
				foreach (string data in paths)
				{
					string clipId = SvgParseUrl(data);
					if (clipTable.ContainsKey(clipId))
					{
						SvgNode clip = (SvgNode)clipTable[clipId];
						bool clipIsNotRelativeToCurrentUserCoordinateSystem = false;
						if (clip.Properties.ContainsKey("clipPathUnits") && clip.Properties["clipPathUnits"].ToString() == "objectBoundingBox")
							clipIsNotRelativeToCurrentUserCoordinateSystem = true;

						RectangleF clipBounds = new RectangleF();

						if (clipIsNotRelativeToCurrentUserCoordinateSystem)
						{
							clipBounds = GetBoundingBox(element);
						}
						clipPath = new GarmenixPath();
						foreach (object key in clip.Children.Keys)
						{
							SvgNode shape = (SvgNode)clip.Children[key];
							Hashtable originalProperties = new Hashtable();
							foreach (object prop in shape.Properties.Keys)
								originalProperties[prop] = shape.Properties[prop];
							// if "clipPathUnits" == objectBoundingBox, the clipping units of the shape are
							// between 0-1, and they are scaled to the size of the element
							if (clipIsNotRelativeToCurrentUserCoordinateSystem)
							{
								switch (shape.SvgName)
								{
									case "circle":
									case "ellipse":
									case "path":
									case "polygon":
									case "rect":
										AdjustClipUnits(ref shape, clipBounds);
										break;
								}
							}

							switch (shape.SvgName)
							{
								case "circle":
									clipPath.Add(FigureBuilder.GetCircle(shape, true));
									break;
								case "ellipse":
									clipPath.Add(FigureBuilder.GetEllipse(shape));
									break;
								case "path":
									clipPath = GetPath(shape);
									break;
								case "polygon":
									clipPath = FigureBuilder.GetPolygon(shape, true);
									break;
								case "rect":
									clipPath.Add(FigureBuilder.GetRectangleFigure(shape));
									break;
							}
							foreach (object prop in new ArrayList(shape.Properties.Keys))
								if (!originalProperties.ContainsKey(prop))
									shape.Properties.Remove(prop);
							foreach (object prop in originalProperties.Keys)
								shape.Properties[prop] = originalProperties[prop];
						}
					}
				}
			}
			if (clipPath == null || clipPath.Count == 0)
				return null;
			return clipPath;
		}

		internal void AddFilter(string filterData, GarmenixCanvas canvas, GarmenixPath path)
		{
			if (filterData.StartsWith("url(#"))
			{
				string filtId = SvgParseUrl(filterData);
				if (pathAttributesBuilder.DefinitionsTable.ContainsKey(filtId))
				{
					SvgNode defsFiltersNode = (SvgNode)pathAttributesBuilder.DefinitionsTable[filtId];
					bool blurAdded = false;
					foreach (object key in defsFiltersNode.Children.Keys)
					{
						SvgNode sizeCalcNode = (SvgNode)defsFiltersNode.Children[key];
						switch (sizeCalcNode.SvgName)
						{
							case "feGaussianBlur":
								AddGaussianBlur(sizeCalcNode, canvas, path);
								blurAdded = true;
								break;

						}

					}
					if (!blurAdded)
					{
						canvas.Add(path);
					}

				}
				else
				{
					canvas.Add(path);
				}

			}
			else
			{
				canvas.Add(path);
			}
		}

		internal void AddGaussianBlur(SvgNode element, GarmenixCanvas canvas, GarmenixPath path)
		{
			Bitmap bitmap = new Bitmap(1, 1);
			Graphics g = Graphics.FromImage(bitmap);
			g.Clear(Color.Transparent);
			g.PageUnit = GraphicsUnit.Pixel;
			Aspose.Cells.Internal.Rendering.GdiRenderer renderer = new Aspose.Cells.Internal.Rendering.GdiRenderer(new CellsTextHandler());
			renderer.Render(path,g);
			RectangleF bounds = new RectangleF(renderer.GraphicsPath.GetBounds().X,renderer.GraphicsPath.GetBounds().Y,renderer.GraphicsPath.GetBounds().Width,renderer.GraphicsPath.GetBounds().Height);
			g.Dispose();
			bitmap.Dispose();
			float stdDeviation = 1.0f;

			if (element.Properties.Contains("stdDeviation"))
			{
				stdDeviation = Convert.ToSingle((string)element.Properties["stdDeviation"],CultureInfo.InvariantCulture);
			}
			bounds.Inflate(stdDeviation, stdDeviation);
			using (Bitmap src = new Bitmap((int)bounds.Width, (int)bounds.Height,System.Drawing.Imaging.PixelFormat.Format32bppArgb))
			{
				using (Graphics g_ = Graphics.FromImage(src))
				{
					Brush brush = new SolidBrush(Color.FromArgb(1,255,255,255));
					SolidBrush solidBrush = path.Brush as SolidBrush;
					if (solidBrush != null)
					{
						brush = (SolidBrush)solidBrush;
					}
					else
					{
						System.Drawing.Drawing2D.LinearGradientBrush linearBrush = path.Brush as System.Drawing.Drawing2D.LinearGradientBrush;
						if (linearBrush != null)
						{
							Int32[] alpha = new Int32[linearBrush.InterpolationColors.Colors.Length];
							for (Int32 i = 0; i < linearBrush.InterpolationColors.Colors.Length; i++)
							{
								Color color = linearBrush.InterpolationColors.Colors[i];
								alpha[i] = color.A;
								color = Color.FromArgb(0, color.R, color.G, color.B);
							}
							brush = (System.Drawing.Drawing2D.LinearGradientBrush)linearBrush.Clone();
							for (Int32 i = 0; i < linearBrush.InterpolationColors.Colors.Length; i++)
							{
								Color color = linearBrush.InterpolationColors.Colors[i];
								color = Color.FromArgb(alpha[i], color.R, color.G, color.B);
							}
						}
					}

					g_.Clear(Color.Transparent);
					g_.PageUnit = GraphicsUnit.Pixel;
					g_.Transform = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, -bounds.X, -bounds.Y);
					Aspose.Cells.Internal.Rendering.GdiRenderer renderer_ = new Aspose.Cells.Internal.Rendering.GdiRenderer(new CellsTextHandler());
					renderer_.Render(path,g_);
				}

				Aspose.Cells.Rendering.GaussianBlur filter = new Aspose.Cells.Rendering.GaussianBlur(src);
				using (Bitmap dst = filter.Process(((int)stdDeviation)))
				{
					System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
					dst.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
					byte[] bitmapData = memoryStream.ToArray();
					bounds.X = (float)ConvertUtilCore.PixelToPoint(bounds.X, dst.HorizontalResolution);
					bounds.Y = (float)ConvertUtilCore.PixelToPoint(bounds.Y, dst.HorizontalResolution);
					bounds.Width = (float)ConvertUtilCore.PixelToPoint(bounds.Width, dst.HorizontalResolution);
					bounds.Height = (float)ConvertUtilCore.PixelToPoint(bounds.Height, dst.HorizontalResolution);
					GarmenixImage img = new GarmenixImage(bounds.Location, bounds.Size, bitmapData);
					canvas.Add(img);
				}
			}
		}

		private void AdjustClipUnits(ref SvgNode shape, RectangleF bounds)
		{
			// An omitted position is 0, which still maps to the bounding box origin.
			foreach (string name in new string[] { "x", "y", "cx", "cy" })
			{
				if (!shape.Properties.ContainsKey(name))
					shape.Properties[name] = "0";
			}
			foreach (object prop in new ArrayList(shape.Properties.Keys))
			{
				string propName = prop.ToString();
				if (propName == "x" || propName == "cx" || propName == "r" || propName == "rx" || propName == "width")
				{
					float scaledValue = Convert.ToSingle((string)shape.Properties[prop],CultureInfo.InvariantCulture);
					scaledValue = scaledValue * bounds.Width;
					if (propName == "x" || propName == "cx")
						scaledValue += bounds.X;
					shape.Properties[propName] = scaledValue.ToString() + "pt";
				}
				else if (propName == "y" || propName == "cy" || propName == "ry" || propName == "height")
				{
					float scaledValue = Convert.ToSingle((string)shape.Properties[prop],CultureInfo.InvariantCulture);
					scaledValue = scaledValue * bounds.Height;
					if (propName == "y" || propName == "cy")
						scaledValue += bounds.Y;
					shape.Properties[propName] = scaledValue.ToString() + "pt";
				}
			}
		}

		internal RectangleF GetBoundingBox(SvgNode svgNode)
		{
			RectangleF clipRect = new RectangleF();
			switch (svgNode.SvgName)
			{
				case "circle":
					GarmenixPath path = new GarmenixPath();
					path.Add(FigureBuilder.GetCircle(svgNode, true));
					clipRect = GetGarmenixNodeBoundingBox(path, false);
					break;
				case "ellipse":
					GarmenixPath path1 = new GarmenixPath();
					path1.Add(FigureBuilder.GetEllipse(svgNode));
					clipRect = GetGarmenixNodeBoundingBox(path1, false);
					break;
				case "path":
					GarmenixPath path2 = GetPath(svgNode);
					clipRect = GetGarmenixNodeBoundingBox(path2, false);
					break;
				case "polygon":
					GarmenixPath path3 = FigureBuilder.GetPolygon(svgNode, true);
					clipRect = GetGarmenixNodeBoundingBox(path3, false);
					break;
				case "polyline":
					GarmenixPath path4 = FigureBuilder.GetPolygon(svgNode, true);
					clipRect = GetGarmenixNodeBoundingBox(path4, false);
					break;
				case "rect":
					GarmenixPathFigure rect = FigureBuilder.GetRectangleFigure(svgNode);
					GarmenixPath path5 = new GarmenixPath();
					path5.Add(rect);
					clipRect = GetGarmenixNodeBoundingBox(path5, false);
					break;

			}
			return clipRect;
		}

		internal RectangleF GetGarmenixNodeBoundingBox(GarmenixPath path,bool returnPt)
		{
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.Transparent);
				g.PageUnit = GraphicsUnit.Pixel;
				Aspose.Cells.Internal.Rendering.GdiRenderer renderer = new Aspose.Cells.Internal.Rendering.GdiRenderer(new CellsTextHandler());
				renderer.Render(path,g);
				if (returnPt)
				{
					return new RectangleF(
					(float)ConvertUtilCore.PixelToPoint(renderer.GraphicsPath.GetBounds().X, 96),
					(float)ConvertUtilCore.PixelToPoint(renderer.GraphicsPath.GetBounds().Y, 96),
					(float)ConvertUtilCore.PixelToPoint(renderer.GraphicsPath.GetBounds().Width, 96),
					(float)ConvertUtilCore.PixelToPoint(renderer.GraphicsPath.GetBounds().Height, 96));
				}
				else
				{
					return new RectangleF((float)renderer.GraphicsPath.GetBounds().X, (float)renderer.GraphicsPath.GetBounds().Y,
						(float)renderer.GraphicsPath.GetBounds().Width, (float)renderer.GraphicsPath.GetBounds().Height);
				}
			}
		}

		/// <summary>
		/// Split Path Strings Into A ArrayList which contains each commond and Position Group
		/// </summary> 
		/// <param name="path"></param>
		/// <returns></returns>
		internal static ArrayList ParsingPath(string path)
		{

			System.Collections.ArrayList resultArray = new System.Collections.ArrayList();
			string pathResult = path.Replace("\r", " ").Replace("\n", " ").Replace("\t", " ") + " ";

			string currentValue = "";

			bool isDecimal = false;
			bool isArc = false;
			int arcParametrs = 0;
			string b = pathResult;
			for (int i = 0; i < b.Length; i++)
			{
				char ch = b[i];
				switch (ch)
				{
					case 'A':
					case 'C':
					case 'H':
					case 'L':
					case 'M':
					case 'Q':
					case 'S':
					case 'T':
					case 'V':
					case 'Z':
					case 'a':
					case 'c':
					case 'h':
					case 'l':
					case 'm':
					case 'q':
					case 's':
					case 't':
					case 'v':
					case 'z':
						if (ch == 'A' || ch == 'a')
						{
							isArc = true;
						}
						else
						{
							isArc = false;
						}
						arcParametrs = 0;
						isDecimal = false;
						if (currentValue != "")
						{
							resultArray.Add(currentValue);
							currentValue = "";
						}

						resultArray.Add(ch.ToString());

						break;
					case '.':
						if (isDecimal)
						{
							if (isArc)
							{
								if (arcParametrs == 7)
								{
									arcParametrs = 0;
								}
								arcParametrs++;
							}
							resultArray.Add(currentValue);
							currentValue = ch.ToString();
						}
						else
						{
							isDecimal = true;
							currentValue += ch.ToString();
						}
						break;
					case '-':
						if ((currentValue != "") && (!currentValue[currentValue.Length-1].Equals('e') && !currentValue[currentValue.Length-1].Equals('E')))
						{
							if (isArc)
							{
								if (arcParametrs == 7)
								{
									arcParametrs = 0;
								}
								arcParametrs++;
							}
							isDecimal = false;
							resultArray.Add(currentValue);
							currentValue = ch.ToString();
						}
						else
						{
							currentValue += ch.ToString();
						}
						break;
					case ' ':
					case ',':
						if (currentValue != "")
						{
							if (isArc)
							{
								if (arcParametrs == 7)
								{
									arcParametrs = 0;
								}
								arcParametrs++;
							}
							isDecimal = false;
							resultArray.Add(currentValue);
							currentValue = "";
						}
						break;

					default:
						if (isArc && (arcParametrs == 3 || arcParametrs == 4))
						{
							isDecimal = false;
							resultArray.Add(ch.ToString());
							currentValue = "";
							arcParametrs++;
						}
						else
						{
							currentValue += ch.ToString();
						}
						break;
				}
			}
			return resultArray;
		}
	}
}
