/*
 * Holds the settings that control how vector graphics are extracted to SVG: grouping, stroke
 * width, the extraction area, XForm unpacking, and an internal generating flag. The constructor
 * sets the defaults, and GroupStrength is kept within 0 to 1.
 */
using System;

namespace DraneZo.Vector
{
	public class SvgExtractionOptions
	{
		private double _groupStrength;

		private Predicate<XFormPlacement> _unpackXFormPredicate;

		private bool _unpackPageContentXForm;

		private bool _extractEverySubPathToSvg;

		private Rectangle _extractionAreaBound;

		private bool _strictExtractionAreaBoundCheck;

		private bool _autoGrouping;

		private double _minStrokeWidth;
		
		private bool _generating;

		public SvgExtractionOptions()
		{
			// Defaults: grouping is automatic, each subpath is not written on its own, the area
			// check is strict and the minimum stroke width is 0.5.
			ExtractEverySubPathToSvg = false;
			AutoGrouping = true;
			MinStrokeWidth = 0.5;

			GroupStrength = 0.8;

			StrictExtractionAreaBoundCheck = true;

			// By default the predicate accepts every XForm placement. Unpacking still depends on
			// UnpackPageContentXForm, which defaults to false.
			UnpackXFormPredicate = _unpackPredicate;
			
			SetGenerating(false);
		}

		public Predicate<XFormPlacement> UnpackXFormPredicate
		{
			get { return _unpackXFormPredicate; }
			set { _unpackXFormPredicate = value; }
		}

		public bool UnpackPageContentXForm
		{
			get { return _unpackPageContentXForm; }
			set { _unpackPageContentXForm = value; }
		}

		public bool ExtractEverySubPathToSvg
		{
			get { return _extractEverySubPathToSvg; }
			set { _extractEverySubPathToSvg = value; }
		}

		public Rectangle ExtractionAreaBound
		{
			get { return _extractionAreaBound; }
			set { _extractionAreaBound = value; }
		}

		public bool StrictExtractionAreaBoundCheck
		{
			get { return _strictExtractionAreaBoundCheck; }
			set { _strictExtractionAreaBoundCheck = value; }
		}

		public double GroupStrength
		{
			// 0 to 1
			get { return _groupStrength; }
			// Out-of-range values are pinned to the nearest limit, so 1.5 is stored as 1 and -0.2
			// as 0.
			set { _groupStrength = Clamp(value, 0, 1); }
		}

		public bool AutoGrouping
		{
			get { return _autoGrouping; }
			set { _autoGrouping = value; }
		}

		public double MinStrokeWidth
		{
			get { return _minStrokeWidth; }
			set { _minStrokeWidth = value; }
		}

		internal bool IsGenerating()
		{
			return _generating;
		}
		
		/// <summary>
		/// Switched on by the extractor's element-based Extract overloads before they build output.
		/// </summary>
		internal void SetGenerating(bool value)
		{
			_generating = value;
		}

		private static bool _unpackPredicate(XFormPlacement placement)
		{
			return true;
		}
		
		private static double Clamp(double value, double min, double max)
		{
			if (value < min)
				return min;

			if (value > max)
				return max; 

			return value;
		}
	}
}
