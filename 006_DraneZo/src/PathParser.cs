/*
 * Converts SVG path data text into geometry elements appended to the list returned by the
 * container's GetGeometry().fmga(). Parse scans the characters and gathers numbers, signs,
 * separators and whitespace into pending text. When a command letter arrives, the previous
 * segment's handler runs on that text, so each command is processed one letter late and the last
 * one is flushed after the loop. Handlers share the current point and the subpath start, and
 * smooth curve commands read the control point stored on the preceding PathSegment. Quadratic
 * curves are emitted as equivalent cubic elements. A PathException ends parsing and leaves
 * elements already added in place.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;

internal sealed partial class PathParser
{
	/// <summary>
	/// Holds the trimmed input, which is also inserted into every parse error message.
	/// </summary>
	string path;
	ShapeContainer graphicsPath;
	/// <summary>
	/// Records whether the last thing scanned was a command letter (CommandRead) or argument text
	/// (Coordinates); SegmentScopeChecking uses this to reject two letters in a row.
	/// </summary>
	ParserState segmentScope;
	/// <summary>
	/// Splits argument text into number strings; all three GetStrArray variants share it.
	/// </summary>
	Regex regex = new Regex(StringDecoder2.GetString(1580467709));

	/// <summary>
	/// The current point in absolute coordinates. Every relative command adds to it, and every
	/// handler leaves it at its segment's end.
	/// </summary>
	double oldPointX;
	double oldPointY;

	/// <summary>
	/// The start of the current subpath, set by M and m and restored by Z.
	/// </summary>
	double subpathStartX;
	double subpathStartY;

	/// <summary>
	/// A number format with a fixed decimal separator, so parsing does not depend on the current
	/// culture.
	/// </summary>
	NumberFormatInfo nfi = new NumberFormatInfo();

	public PathParser(string svgPath , ShapeContainer newSvgPath)
	{
		path = svgPath.Trim();
		nfi.NumberDecimalSeparator = StringDecoder2.GetString(1580704052);

		graphicsPath = newSvgPath;
	}

	public void Parse()
	{
		char c = ' ';
		int currentIndex = 0;

		// Start is neither CommandRead nor Coordinates, so the first command letter passes the
		// double-letter check.
		WriteScope(ParserState.Start);

		string str = string.Empty;
		PathSegment segmentTypeOld = null; //'A' and 'a' do not use previous segment type, so this variable will be null)
		try
		{
			while (currentIndex < path.Length)
			{
				//get next svg path char
				c = path[currentIndex];
				// Signs, digits, dots, commas, exponent letters and whitespace all go into the pending argument
				// text. Splitting them into numbers happens later, in the handler.
				if ((c == '+') || (c == '-') || char.IsDigit(c) || c == '.' || c == ',' || c == 'e' || c == 'E' || char.IsWhiteSpace(c))
				{
					// Marking that argument text was seen lets the next command letter through
					// SegmentScopeChecking.
					WriteScope(ParserState.Coordinates);

					str = str + c;
					currentIndex++;
					continue;
				}
				//analize previous svg path segment
				SegmentScopeChecking(segmentTypeOld, ref str, ref currentIndex);

				//add new segment to path
				switch (c)
				{
					//M     Move to
					case 'M':
						// Each case only records the handler, which runs once the next letter or
						// the end of input supplies its argument text. The continue skips any
						// index advance because SegmentScopeChecking already stepped past the
						// letter.
						segmentTypeOld = new PathSegment(PathCommand.MoveTo, (string text, PathSegment segment) => WriteMoveToScope(text, segment), segmentTypeOld);
						continue;
					case 'm':
						segmentTypeOld = new PathSegment(PathCommand.MoveToRel, (string text, PathSegment segment) => WriteMoveToRelScope(text, segment), segmentTypeOld);
						continue;

					//L     Line to
					case 'L':
						segmentTypeOld = new PathSegment(PathCommand.LineTo, (string text, PathSegment segment) => WriteLineToScope(text, segment), segmentTypeOld);
						continue;
					case 'l':
						segmentTypeOld = new PathSegment(PathCommand.LineToRel, (string text, PathSegment segment) => WriteLineToRelScope(text, segment), segmentTypeOld);
						continue;

					//H     Horizontal Line to
					case 'H':
						// H reuses the single-value overload of WriteMoveToScope, which sets only
						// x. Each value then adds one point, so H 5 10 adds points at x 5 and x 10
						// on the current y.
						segmentTypeOld = new PathSegment(PathCommand.Horizontal, (string text, PathSegment segment) => StringArrayToDoublePointsDesc(GetStrArray(text), new CoordinateSink(new ValueHandler(WriteMoveToScope), new CompletionHandler(WritePoint))), segmentTypeOld);
						continue;
					case 'h':
						segmentTypeOld = new PathSegment(PathCommand.HorizontalRel, (string text, PathSegment segment) => WriteHRelScope(text, segment), segmentTypeOld);
						continue;

					//V     Vertical Line to
					case 'V':
						segmentTypeOld = new PathSegment(PathCommand.Vertical, (string text, PathSegment segment) => WriteVScope(text, segment), segmentTypeOld);
						continue;
					case 'v':
						segmentTypeOld = new PathSegment(PathCommand.VerticalRel, (string text, PathSegment segment) => WriteVRelScope(text, segment), segmentTypeOld);
						continue;

					//C     Curve To                        
					case 'C':
						// Each group of six numbers gives control1, control2 and the end point in
						// absolute coordinates. The last group's control2 is kept for reflection
						// by a following S.
						segmentTypeOld = new PathSegment(PathCommand.CurveTo, (string text, PathSegment segment) =>
						{
							string[] strArray = GetStrArrayNoCheck(text);
							if (strArray.Length % 6 != 0)
							{
								ThrowParseException();
							}
							double control2X = 0.0;
							double control2Y = 0.0;
							for (int i = 0; i < strArray.Length; i += 6)
							{
								double control1X = GetDouble(strArray[i]);
								double control1Y = GetDouble(strArray[i + 1]);

								control2X = GetDouble(strArray[i + 2]);
								control2Y = GetDouble(strArray[i + 3]);

								double endX = GetDouble(strArray[i + 4]);
								double endY = GetDouble(strArray[i + 5]);

								graphicsPath.GetGeometry().fmga().Add(new Transform2D(control1X, control1Y, control2X, control2Y, endX, endY));

								oldPointX = endX;
								oldPointY = endY;
							}
							segment.SetReflection(control2X, control2Y);
						}, segmentTypeOld);
						continue;
					case 'c':
						segmentTypeOld = new PathSegment(PathCommand.CurveToRel, (string text, PathSegment segment) => WriteCRelScope(text, segment), segmentTypeOld);
						continue;

					//Q     Quadratic Bézier curveto command
					case 'Q':
						segmentTypeOld = new PathSegment(PathCommand.QuadTo, (string text, PathSegment segment) => WriteQScope(text, segment), segmentTypeOld);
						continue;
					case 'q':
						// Each group of four numbers is an offset from the current point at the
						// start of that group. The last absolute control point is stored for
						// reflection by a following T.
						segmentTypeOld = new PathSegment(PathCommand.QuadToRel, (string text, PathSegment segment) =>
						{
							string[] strArray = GetStrArray(text);
							if (strArray.Length % 4 != 0)
							{
								ThrowParseException();
							}
							double controlX = 0.0;
							double controlY = 0.0;
							for (int i = 0; i < strArray.Length; i += 4)
							{
								double endPointX = oldPointX;
								double endPointY = oldPointY;

								controlX = endPointX + GetDouble(strArray[i]);
								controlY = endPointY + GetDouble(strArray[i + 1]);

								double pointX = endPointX + GetDouble(strArray[i + 2]);
								double pointY = endPointY + GetDouble(strArray[i + 3]);

								// stroke path like cubic bezier for correct display in PDF-format
								SetQuadToSegment(oldPointX, oldPointY, controlX, controlY, pointX, pointY);

								oldPointX = pointX;
								oldPointY = pointY;
							}
							segment.SetReflection(controlX, controlY);
						}, segmentTypeOld);
						continue;

					//S     Curve To Shorthand
					case 'S':
						segmentTypeOld = new PathSegment(PathCommand.CurveToShorthand, (string text, PathSegment segment) => WriteCSScope(text, segment), segmentTypeOld);
						continue;
					case 's':
						segmentTypeOld = new PathSegment(PathCommand.CurveToShorthandRel, (string text, PathSegment segment) => WriteCSRelScope(text, segment), segmentTypeOld);
						continue;

					//T     Quadratic Bézier curveto command
					case 'T':
						segmentTypeOld = new PathSegment(PathCommand.QuadToShorthand, (string text, PathSegment segment) => WriteTScope(text, segment), segmentTypeOld);
						continue;
					case 't':
						segmentTypeOld = new PathSegment(PathCommand.QuadToShorthandRel, (string text, PathSegment segment) => WriteTRelScope(text, segment), segmentTypeOld);
						continue;

					//Z   Close Path
					case 'z':
					case 'Z':
						segmentTypeOld = new PathSegment(PathCommand.ClosePath, (string text, PathSegment segment) => WriteZScope(text, segment), segmentTypeOld);
						continue;

					// Arc commands set the previous segment to null, so their argument text is
					// dropped at the next letter and they add no geometry. The command after an
					// arc also sees no previous segment to reflect from.
					case 'A':
					case 'a':
						segmentTypeOld = null;
						continue;

					//throw exception    (not find command)
					default:
						// Any other character raises a PathException, which ends parsing through
						// the catch below.
						ThrowParseException();
						break;
				}
			}
			// Flushes the final command. Z runs even without argument text, but other commands run
			// only when text is pending, so a trailing letter with no numbers adds nothing.
			if ((segmentTypeOld != null) && ((segmentTypeOld.Command == PathCommand.ClosePath) || (!string.IsNullOrEmpty(str))))
			{
				segmentTypeOld.Handler(str, segmentTypeOld);
			}
		}
		catch (PathException)
		{
		}
	}

	private void WriteScope(ParserState scope)
	{
		segmentScope = scope;
	}
	//check for analize this path segment
	private void SegmentScopeChecking(PathSegment segnentOld, ref string str, ref int index)
	{
		//if segment not valid
		if ((segmentScope == ParserState.CommandRead) && ((segnentOld == null) || (segnentOld.Command != PathCommand.ClosePath)))
		{
			// This is reached when a letter directly follows another letter with nothing in
			// between, as in "LL". Only Z may be followed immediately by another command, as in
			// "ZM".
			ThrowParseException();
		}
		//analize segment if exist
		if (segnentOld != null)
		{
			// Runs the previous command's handler on the text gathered since its letter.
			segnentOld.Handler(str, segnentOld);
		}
		//new scope`s type
		WriteScope(ParserState.CommandRead);
		// Because the text is cleared and the index steps past the letter here, the switch in
		// Parse must not advance the index again.
		str = string.Empty;
		//go to next char
		index++;
	}

	private void WriteMoveToScope(string str, PathSegment segmentType)
	{
		// Requires an even count of numbers; the first pair is the move target.
		string[] strArray = GetStrArrayEx(str);

		oldPointX = GetDouble(strArray[0]);
		oldPointY = GetDouble(strArray[1]);
		subpathStartX = oldPointX;
		subpathStartY = oldPointY;
		graphicsPath.GetGeometry().fmga().Add(new Point2D3(oldPointX, oldPointY));

		// Pairs after the first are treated as line-to points in the same coordinate mode. For
		// example, M 0 0 10 0 adds a move and then a line point at (10,0).
		if (strArray.Length > 2)
			WriteLineToScope(strArray, 2);
	}

	private void WriteMoveToRelScope(string str, PathSegment segmentType)
	{
		string[] strArray = GetStrArrayEx(str);

		double movetoX = GetDouble(strArray[0]);
		double movetoY = GetDouble(strArray[1]);
		// A relative move is an offset from the current point, which after a Z is the previous
		// subpath start.
		oldPointX += movetoX;
		oldPointY += movetoY;
		subpathStartX = oldPointX;
		subpathStartY = oldPointY;

		graphicsPath.GetGeometry().fmga().Add(new Point2D3(oldPointX, oldPointY));

		if (strArray.Length > 2)
			WriteLineToRelScope(strArray, 2);
	}

	private void WriteZScope(string str, PathSegment segmentType)
	{
		// Closing adds a point at the current position. The current point then returns to the
		// start of the subpath.
		graphicsPath.GetGeometry().fmga().Add(new Point2D(oldPointX, oldPointY));
		// Restoring the subpath start here makes a following relative command measure from it.
		oldPointX = subpathStartX;
		oldPointY = subpathStartY;
	}

	private void WriteLineToScope(string str, PathSegment segmentType)
	{
		WriteLineToScope(GetStrArrayEx(str), 0);
	}
	/// <summary>
	/// num is the index of the first x value to use: 0 for L, and 2 when continuing after a move's
	/// first pair.
	/// </summary>
	private void WriteLineToScope(string[] strArray, int num)
	{
		WriteCoordinateScope(strArray, num, new CoordinateSink(new PairHandler(WriteCoordinateScopeFunc),
							 new CompletionHandler(WritePoint)));
	}

	private void WriteLineToRelScope(string str, PathSegment segmentType)
	{
		string[] strArray = GetStrArrayEx(str);
		WriteLineToRelScope(strArray, 0);
	}
	private void WriteLineToRelScope(string[] strArray, int num)
	{
		// Each pair shifts the current point by its offset and writes the resulting absolute
		// point, so l 5 0 5 0 from (0,0) adds (5,0) and then (10,0).
		WriteCoordinateScope(strArray, num,
			new CoordinateSink(new PairHandler((x_point, y_point) => { oldPointX += x_point; oldPointY += y_point; }),
			new CompletionHandler(WritePoint))
		);
	}

	private void WriteHRelScope(string str, PathSegment segmentType)
	{
		string[] strArray = GetStrArray(str);

		// Each value adds to x and then writes a point at the current y.
		StringArrayToDoublePointsDesc(strArray, new CoordinateSink(new ValueHandler(WriteMoveToRelScope), new CompletionHandler(WritePoint)));
	}

	private void WriteVScope(string str, PathSegment segmentType)
	{
		string[] strArray = GetStrArray(str);

		// Each value replaces y and then writes a point at the current x.
		StringArrayToDoublePointsDesc(strArray, new CoordinateSink(new ValueHandler(DescrOrdinateWritePointY), new CompletionHandler(WritePoint)));
	}

	private void WriteVRelScope(string str, PathSegment segmentType)
	{
		string[] strArray = GetStrArray(str);

		// Each value adds to y and then writes a point at the current x.
		StringArrayToDoublePointsDesc(strArray, new CoordinateSink(new ValueHandler(WriteLineToRelYScope), new CompletionHandler(WritePoint)));
	}

	private void WritePoint()
	{
		// Adds a Point2D2 element at the current point; CoordinateSink calls this once per value
		// or pair.
		graphicsPath.GetGeometry().fmga().Add(new Point2D2(oldPointX, oldPointY));
	}

	//Test comand for Q,q,T,t SVG-path types
	private bool IsQuadCommand(PathCommand x)
	{
		return ((x == PathCommand.QuadTo) || (x == PathCommand.QuadToRel) || (x == PathCommand.QuadToShorthand) || (x == PathCommand.QuadToShorthandRel));
	}
	//Test comand for C,c,S,s SVG-path types
	private bool IsCurveCommand(PathCommand x)
	{
		return ((x == PathCommand.CurveTo) || (x == PathCommand.CurveToRel) || (x == PathCommand.CurveToShorthand) || (x == PathCommand.CurveToShorthandRel));
	}

	//Reflect support point of segment around the given point
	private void ExecutePoint(double xPoint, double yPoint, PathSegment segment, out double point_x, out double point_y)
	{
		// The branches work out to 2·xPoint − ReflectionX, and likewise for y. For example,
		// current point (10,10) with stored control (4,13) gives (16,7).
		double distanceX = Math.Abs(xPoint - segment.ReflectionX);
		double distanceY = Math.Abs(yPoint - segment.ReflectionY);
		point_x = xPoint > segment.ReflectionX ? xPoint + distanceX : xPoint - distanceX;
		point_y = yPoint > segment.ReflectionY ? yPoint + distanceY : yPoint - distanceY;
	}
	//Get support point for Q,q,T,t SVG-path types. Actually convert quad bezier curve to cubic
	private void GetQuadSupportPoint(double x_point, double y_point, double end_x, double end_y, out double xSupportPoint, out double ySupportPoint)
	{
		// The result lies two thirds of the way from the first point toward the second. For
		// example, start (0,0) with quadratic control (3,6) gives (2,4).
		xSupportPoint = (x_point + 2.0 / 3.0 * (end_x - x_point));
		ySupportPoint = (y_point + 2.0 / 3.0 * (end_y - y_point));
	}



	/// <summary>
	/// Here end_x/end_y is the quadratic control point and sp_x/sp_y the end point. Each cubic
	/// control lies two thirds of the way from its curve end toward that control, so start (0,0),
	/// control (3,6) and end (6,0) give controls (2,4) and (4,4) with end (6,0).
	/// </summary>
	private void SetQuadToSegment(double start_x, double start_y, double end_x, double end_y, double sp_x, double sp_y)
	{
		//find support point for cubic bezier curve
		double support_x, support_y;
		GetQuadSupportPoint(start_x, start_y, end_x, end_y, out support_x, out support_y);

		double curve_start_support_x = support_x, curve_start_support_y = support_y;

		double curve_end_support_x = sp_x + 2.0 / 3.0 * (end_x - sp_x);
		double curve_end_support_y = sp_y + 2.0 / 3.0 * (end_y - sp_y);

		graphicsPath.GetGeometry().fmga().Add(new Transform2D(curve_start_support_x,
					curve_start_support_y,
					curve_end_support_x,
					curve_end_support_y,
					sp_x,
					sp_y
		));
	}

	private void WriteCRelScope(string str, PathSegment segmentType)
	{
		int j;
		double[] x;
		double[] y;
		string[] strArray = GetStrArrayNoCheck(str);
		if ((strArray.Length % 6) != 0)
		{
			ThrowParseException();
		}

		// x and y hold control1, control2 and the end point for one group. After the loop they
		// still hold the last group, whose control2 becomes the reflection point.
		x = new double[3];
		y = new double[3];
		for (int i = 0; i < strArray.Length; i += 6)
		{
			double startX = oldPointX,
				startY = oldPointY;

			// Even positions fill x and odd positions fill y, all offset from the group's start.
			// For example, from (10,10) the numbers 1 2 3 4 5 6 give (11,12), (13,14) and (15,16).
			for (j = 0; j < 6; j++)
			{
				if ((j % 2) == 0)
				{
					x[j / 2] = startX + GetDouble(strArray[i + j]);
				}
				else
				{
					y[(j - 1) / 2] = startY + GetDouble(strArray[i + j]);
				}
			}

			graphicsPath.GetGeometry().fmga().Add(new Transform2D(x[0], y[0],
														  x[1], y[1],
														  x[2], y[2]));
			oldPointX = x[2];
			oldPointY = y[2];
		}
		segmentType.SetReflection(x[1], y[1]);
	}

	private void WriteQScope(string str, PathSegment segmentType)
	{
		string[] strArray = GetStrArray(str);
		if ((strArray.Length % 4) != 0)
		{
			ThrowParseException();
		}
		double endx = 0.0;
		double endy = 0.0;
		for (int i = 0; i < strArray.Length; i += 4)
		{
			// endx/endy receive the quadratic control point and sp_x/sp_y the end point. The last
			// control point is stored for reflection by a following T.
			endx = GetDouble(strArray[i]);
			endy = GetDouble(strArray[i + 1]);

			double sp_x = GetDouble(strArray[i + 2]);
			double sp_y = GetDouble(strArray[i + 3]);

			SetQuadToSegment(oldPointX, oldPointY, endx, endy, sp_x, sp_y);

			oldPointX = sp_x;
			oldPointY = sp_y;
		}
		segmentType.SetReflection(endx, endy);
	}

	private void WriteCSScope(string str, PathSegment segmentType)
	{
		int i;
		string[] strArray = GetStrArrayNoCheck(str);
		if ((strArray.Length % 4) != 0)
		{
			ThrowParseException();
		}
		double control2X = 0.0;
		double control2Y = 0.0;
		double endX, endY, control1X, control1Y;
		// find first support point using support point from other segment
		ExecuteSupportPoint(oldPointX, oldPointY, segmentType, oldPointX, oldPointY, IsCurveCommand, out control1X, out control1Y);
		for (i = 0; i < strArray.Length; i += 4)
		{
			// For the second and later groups of an S run, control1 is the reflection of the
			// previous group's control2 about the current point.
			if (i > 3)
			{
				// For example, a previous control2 of (8,2) with the current point at (10,5) gives
				// control1 (12,8).
				control1X = 2 * oldPointX - control2X;
				control1Y = 2 * oldPointY - control2Y;
			}

			control2X = GetDouble(strArray[i]);
			control2Y = GetDouble(strArray[i + 1]);
			endX = GetDouble(strArray[i + 2]);
			endY = GetDouble(strArray[i + 3]);

			graphicsPath.GetGeometry().fmga().Add(new Transform2D(
								control1X, control1Y,
								control2X, control2Y,
								endX, endY)
			);
			oldPointX = endX;
			oldPointY = endY;
		}
		segmentType.SetReflection(control2X, control2Y);
	}

	private void WriteCSRelScope(string str, PathSegment segmentType)
	{
		int i;
		string[] strArray = GetStrArrayNoCheck(str);
		if ((strArray.Length % 4) != 0)
		{
			ThrowParseException();
		}

		double control2X = 0.0;
		double control2Y = 0.0;
		double startX, startY, endX, endY, control1X, control1Y;
		// Uses the same reflection rule as S; only control2 and the end point are offsets from
		// each group's start.
		ExecuteSupportPoint(oldPointX, oldPointY, segmentType, oldPointX, oldPointY, IsCurveCommand, out control1X, out control1Y);
		for (i = 0; i < strArray.Length; i += 4)
		{
			startX = oldPointX;
			startY = oldPointY;
			if (i > 3)
			{
				control1X = 2 * oldPointX - control2X;
				control1Y = 2 * oldPointY - control2Y;
			}

			control2X = startX + GetDouble(strArray[i]);
			control2Y = startY + GetDouble(strArray[i + 1]);
			endX = startX + GetDouble(strArray[i + 2]);
			endY = startY + GetDouble(strArray[i + 3]);

			graphicsPath.GetGeometry().fmga().Add(new Transform2D(
											control1X,
											control1Y,
											control2X,
											control2Y,
											endX,
											endY)
			);
			oldPointX = endX;
			oldPointY = endY;
		}
		segmentType.SetReflection(control2X, control2Y);
	}

	/// <summary>
	/// find first support point
	/// </summary>
	private void ExecuteSupportPoint(double currentX,
		double currentY,
		PathSegment segmentType,
		double pointX,
		double pointY,
		CommandPredicate otherTestMethod,
		out double startx,
		out double starty)
	{
		if (segmentType.Previous != null)
		{
			// Only a directly preceding segment of a kind accepted by otherTestMethod supplies a
			// reflected control point. Otherwise, including at the start of the path, the fallback
			// point is used, and every caller passes the current point as that fallback.
			if (otherTestMethod(segmentType.Previous.Command))
			{
				ExecutePoint(currentX, currentY, segmentType.Previous, out startx, out starty);
				return;
			}
			startx = pointX;
			starty = pointY;
			return;
		}
		startx = pointX;
		starty = pointY;
	}


	private void WriteTScope(string str, PathSegment segmentType)
	{
		string[] strArray = GetStrArray(str);
		if ((strArray.Length % 2) != 0)
		{
			ThrowParseException();
		}

		double endx, endy;
		// For T the first control point is the reflection of the previous Q, q, T or t control, or
		// the current point when there is none, which makes that curve a straight line.
		ExecuteSupportPoint(oldPointX, oldPointY, segmentType, oldPointX, oldPointY, IsQuadCommand, out endx, out endy);

		for (int i = 0; i < strArray.Length; i += 2)
		{
			double cur_x = GetDouble(strArray[i]);
			double cur_y = GetDouble(strArray[i + 1]);

			// Later pairs in a T run reflect the previous control point about the current point.
			if(i > 1)
			{
				endx = 2 * oldPointX - endx;
				endy = 2 * oldPointY - endy;
			}

			SetQuadToSegment(oldPointX,
				oldPointY,
				endx,
				endy,
				cur_x,
				cur_y
			);				

			oldPointX = cur_x;
			oldPointY = cur_y;
		}
		segmentType.SetReflection(endx, endy);
	}

	private void WriteTRelScope(string str, PathSegment segmentType)
	{
		string[] strArray = GetStrArray(str);

		if ((strArray.Length % 2) != 0)
		{
			ThrowParseException();
		}

		double endx, endy;
		// Control points stay absolute; only the end points are offsets from the current point.
		ExecuteSupportPoint(oldPointX, oldPointY, segmentType, oldPointX, oldPointY, IsQuadCommand, out endx, out endy);

		for (int i = 0; i < strArray.Length; i += 2)
		{
			double startX = oldPointX;
			double startY = oldPointY;
			double x_point = startX + GetDouble(strArray[i]);
			double y_point = startY + GetDouble(strArray[i + 1]);

			if (i > 1)
			{
				endx = 2 * oldPointX - endx;
				endy = 2 * oldPointY - endy;
			}

			SetQuadToSegment(oldPointX, oldPointY, endx, endy, x_point, y_point);

			oldPointX = x_point;
			oldPointY = y_point;
		}
		segmentType.SetReflection(endx, endy);
	}

	//split string by separators
	private string[] GetStrArray(string str)
	{
		// Callers check the group size themselves; an empty piece later fails in GetDouble.
		str = str.Trim();
		string[] strArray = regex.Split(str);
		if (strArray.Length == 0)
		{
			ThrowParseException();
		}
		
		return strArray;
	}

	//split string and check for coordinate pairs
	private string[] GetStrArrayEx(string str)
	{
		str = str.Trim();
		string[] strArray = regex.Split(str);
		// An odd count means a coordinate pair is incomplete, and parsing fails.
		if ((strArray.Length == 0) || ((strArray.Length % 2) != 0))
		{
			ThrowParseException();
		}
		return strArray;
	}

	//gets array from string  (by splitting)
	private string[] GetStrArrayNoCheck(string str)
	{
		str = str.Trim();
		string[] strArray = regex.Split(str);
		if (strArray.Length == 0)
		{
			ThrowParseException();
		}
		return strArray;
	}
	//convert string to double
	private double GetDouble(string str)
	{
		double result = 0.0;
		try
		{
			// Any conversion failure, such as an empty or malformed piece, is rethrown as a
			// PathException that carries the original exception.
			double value = Convert.ToDouble(str, nfi);
			result = value;
		}
		catch (Exception exception)
		{
			ThrowParseException(exception);
		}
		return result;
	}

	private void StringArrayToDoublePointsDesc(string[] args, CoordinateSink desc)
	{
		// Each number triggers one handler call and one written point.
		for (int i = 0; i < args.Length; i++)
		{
			double value = GetDouble(args[i]);
			desc.ApplyValue(value);
		}
	}
	private void WriteCoordinateScope(string[] args, int num, CoordinateSink desc)
	{
		int stlen = args.Length;
		// Walks pairs starting at num. The arrays come from GetStrArrayEx, whose even count with
		// num set to 0 or 2 guarantees that args[i + 1] exists.
		for (int i = num; i < stlen; i += 2)
		{
			double x = GetDouble(args[i]);
			double y = GetDouble(args[i + 1]);

			desc.ApplyPair(x, y);
		}
	}

	//delegate funcctions from write scope
	//write any coordinate 
	private void WriteMoveToScope(double x)
	{
		oldPointX = x;
	}
	private void WriteMoveToRelScope(double x)
	{
		oldPointX += x;
	}
	private void DescrOrdinateWritePointY(double y)
	{
		oldPointY = y;
	}
	private void WriteLineToRelYScope(double y)
	{
		oldPointY += y;
	}
	private void WriteCoordinateScopeFunc(double x, double y)
	{
		oldPointX = x;
		oldPointY = y;
	}

	private void ThrowParseException()
	{
		// The message comes from a format string fetched through StringDecoder2, with the path
		// text substituted in.
		throw new PathException(string.Format(StringDecoder2.GetString(1580467696), path));
	}

	private void ThrowParseException(Exception exception)
	{
		throw new PathException(string.Format(StringDecoder2.GetString(1580467696), path), exception);
	}

	/// <summary>
	/// Holds one parsed command: its kind, the handler that consumes its argument text, the control
	/// point that later commands reflect, and a link to the command before it.
	/// </summary>
	private sealed class PathSegment
	{
		public PathCommand Command;
		public double ReflectionX;
		public double ReflectionY;
		public CommandHandler Handler;
		public PathSegment Previous;

		public PathSegment(PathCommand command, CommandHandler handler, PathSegment previous)
		{
			Command = command;
			Handler = handler;
			Previous = previous;
		}

		public void SetReflection(double x, double y)
		{
			ReflectionX = x;
			ReflectionY = y;
		}
	}

	/// <summary>
	/// Pairs a per-value or per-pair handler with a completion step. The constructor used decides
	/// which Apply method may be called, because the other handler stays null.
	/// </summary>
	private sealed class CoordinateSink
	{
		private ValueHandler valueHandler;
		private PairHandler pairHandler;
		private CompletionHandler completionHandler;

		public CoordinateSink(ValueHandler handler, CompletionHandler completion)
		{
			valueHandler = handler;
			completionHandler = completion;
		}

		public CoordinateSink(PairHandler handler, CompletionHandler completion)
		{
			pairHandler = handler;
			completionHandler = completion;
		}

		public void ApplyValue(double value)
		{
			valueHandler(value);
			completionHandler();
		}

		public void ApplyPair(double x, double y)
		{
			pairHandler(x, y);
			completionHandler();
		}
	}

	private delegate void ValueHandler(double value);
	private delegate void PairHandler(double x, double y);
	private delegate bool CommandPredicate(PathCommand command);
	private delegate void CommandHandler(string str, PathSegment segment);
	private delegate void CompletionHandler();
}
