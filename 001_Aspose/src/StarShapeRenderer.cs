/*
 * Draws an eight-pointed star shape and its text. GetOutline builds the outline and stores
 * _borderW, the inner radius derived from the first adjustment value. DrawLabel uses that stored
 * width to shrink the text rectangle, so GetOutline must run first; otherwise _borderW is still
 * zero.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StarShapeRenderer : ShapeBase
{
	#region Field
	[DebuggerBrowsable( DebuggerBrowsableState.Never )]
	private float _borderW;
	#endregion

	#region Constructor

	/// <summary>
	/// 初始化 StarShapeRenderer 类的新实例。
	/// </summary>
	/// <param name="para">build graph paras</param>
	/// <param name="w">shape width</param>
	/// <param name="h">shape height</param>
	/// <param name="graph">Shape</param>
	internal StarShapeRenderer( RenderContext para, float w, float h, ShapeRenderer2 graph )
		:
		base( para, w, h, (ShapeObject)graph )
	{}

	#endregion

	#region Method

	internal override System.Drawing.Drawing2D.GraphicsPath GetOutline( System.Drawing.RectangleF b )
	{
		float b1 = b.X;
		float b2 = b.Y;
		float b3 = b.Width;
		float b4 = b.Height;
		// The first adjustment, or 2846 when none is set, scales half the height. An adjustment of
		// half of ShapeScale / 2 makes the inner radius a quarter of the height.
		if ( RenderContext2.GetFrame().Adjustments.Count > 0 )
			_borderW = b4 / 2 * ( 1 - Convert.ToSingle( ( (IndexPair2)RenderContext2.GetFrame().Adjustments[0] ).GetRow() ) / ( ShapeScale / 2f ) );
		else
			_borderW = b4 / 2 * ( 1 - 2846f / ( ShapeScale / 2f ) );
		System.Drawing.Drawing2D.GraphicsPath p0;

		float b5 = b.Height / 2 - _borderW;
		// b6 reduces to 2 * _borderW, so the inner vertical radius equals _borderW and the
		// horizontal one is scaled by width / height. For a 200 by 100 box with _borderW at 25,
		// the radii are 25 and 50.
		float b6 = b4 - 2 * b5;
		float b7 = b6 * b3 / b4;
		p0 = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.PointF[] m;
		int k;
	
		m = new System.Drawing.PointF[3];
		// Each of the eight passes adds two lines: from the outer point at k * 45 degrees, to the
		// inner point 22.5 degrees further on, to the outer point at the next 45. The y coordinate
		// uses minus sine because screen y grows downward, and all coordinates are truncated to
		// whole numbers.
		for ( k = 0; k < 8; k++ )
		{
			m[0] = new System.Drawing.PointF( (int)( b1 + b3 / 2 + Math.Cos( AngleConverter2.ToRadians( k * 45 ) ) * b3 / 2 ), (int)( b2 + b4 / 2 - Math.Sin( AngleConverter2.ToRadians( k * 45 ) ) * b4 / 2 ) );
			m[2] = new System.Drawing.PointF( (int)( b1 + b3 / 2 + Math.Cos( AngleConverter2.ToRadians( ( k + 1 ) * 45 ) ) * b3 / 2 ), (int)( b2 + b4 / 2 - Math.Sin( AngleConverter2.ToRadians( ( k + 1 ) * 45 ) ) * b4 / 2 ) );
			m[1] = new System.Drawing.PointF( (int)( b1 + b3 / 2 + Math.Cos( AngleConverter2.ToRadians( 22.5 + k * 45 ) ) * b7 / 2 ), (int)( b2 + b4 / 2 - Math.Sin( AngleConverter2.ToRadians( 22.5 + k * 45 ) ) * b6 / 2 ) );
			p0.AddLine( m[0], m[1] );
			p0.AddLine( m[1], m[2] );
		}
		return p0;
	}

	internal override void DrawLabel()
	{
		// Restores the canvas before drawing the text.
		GraphicsCanvas.Restore();
		System.Drawing.RectangleF i = RenderContext2.GetRectangle();
		i.Width -= _borderW;
		i.Height -= _borderW;
		// A visible border shrinks the rectangle by half its weight on each side.
		if ( !RenderContext2.GetRightHandle().IsNone() )
			i.Inflate( -( RenderContext2.GetRightHandle().GetWeight() / 2f ), -( RenderContext2.GetRightHandle().GetWeight() / 2f ) );
		float w = BrushFactory2.QuarterValue( RenderContext2.GetFont().Size );
		if ( RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Left || RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Top )
		{
			if ( (int)RenderContext2.GetTextBody().GetLeftMargin() == 0 )
				i.X += w;
		}
		else if ( RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Bottom || RenderContext2.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Right )
		{
			if ( (int)RenderContext2.GetTextBody().GetRightMargin() == 0 )
				i.Width -= w;
		}
		i.X += (float)RenderContext2.GetTextBody().GetLeftMargin() + _borderW / 2;
		i.Y += (float)RenderContext2.GetTextBody().GetTopMargin() + _borderW / 2;
		int fontHeight = RenderContext2.GetFont().Height;
		// A rectangle shorter than the font height is grown to that height, keeping its centre.
		if ( i.Height < fontHeight )
		{
			Single offyW = ( fontHeight - i.Height ) / 2;
			i = new System.Drawing.RectangleF( i.X, i.Y - offyW, i.Width, fontHeight );
		}
		if ( RenderContext2.GetText().Equals( StringTable.GetString( -301373166 ) ) )
			return;
		BrushFactory2.DrawOrientedText( GraphicsCanvas, RenderContext2, i, RenderContext2.GetText(), RenderContext2.GetOrientation(), RenderContext2.GetFont(), RenderContext2.GetFontColor(), RenderContext2.GetHorizontalAlignment(), RenderContext2.GetVerticalAlignment() );
	}

	#endregion
}
