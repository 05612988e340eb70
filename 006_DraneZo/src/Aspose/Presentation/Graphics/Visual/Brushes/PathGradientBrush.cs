/*
 * Path gradient brush that stores a centre colour, a list of surround colours and a Blend. The
 * shape and wrap mode are handled by PathGradientBrushBase. Every constructor assigns the default
 * Blend and adds one white surround colour. The surround list is copied out on read and replaced
 * wholesale on write.
 */
using System;
using System.Collections.Generic;

namespace Aspose.Presentation.Graphics.Visual.Brushes
{
    [Serializable]
    internal sealed class PathGradientBrush : PathGradientBrushBase
    {
        private Blend blend;
        /// <summary>
        /// Defaults to white.
        /// </summary>
        private Color centerColor = Color.GetWhite();
        /// <summary>
        /// Readonly: the list instance never changes, only its contents.
        /// </summary>
        private readonly List<Color> surroundColors = new List<Color>();

        public PathGradientBrush( PointF[] points )
            : base( points )
        {
            blend = BrushHelper.CreateDefaultBlend();
            // The surround list starts with a single white entry, so a new brush reports one
            // surround colour.
            surroundColors.Add( Color.GetWhite() );
        }

        public PathGradientBrush( PointF[] points, WrapMode wrapMode )
            : base( points, wrapMode )
        {
            blend = BrushHelper.CreateDefaultBlend();
            surroundColors.Add( Color.GetWhite() );
        }

        public PathGradientBrush( Point[] points )
            : base( points )
        {
            blend = BrushHelper.CreateDefaultBlend();
            surroundColors.Add( Color.GetWhite() );
        }

        public PathGradientBrush( Point[] points, WrapMode wrapMode )
            : base( points, wrapMode )
        {
            blend = BrushHelper.CreateDefaultBlend();
            surroundColors.Add( Color.GetWhite() );
        }

        public PathGradientBrush( GraphicsPath path )
            : base( path )
        {
            blend = BrushHelper.CreateDefaultBlend();
            surroundColors.Add( Color.GetWhite() );
        }

        public Color GetCenterColor()
        {
            return centerColor;
        }

        public void SetCenterColor( Color value )
        {
            centerColor = value;
        }

        public Color[] GetSurroundColors()
        {
            // Returns a new array each time, so a caller editing the result does not change the
            // brush.
            return surroundColors.ToArray();
        }

        public void SetSurroundColors( Color[] value )
        {
            // Null throws ArgumentNullException. An empty array is accepted and leaves the list
            // empty.
            if( value == null )
                throw new ArgumentNullException( Strings.Get( -257225157 ) );
            // The list is cleared before the copy, so the new colours replace the old ones instead
            // of being appended.
            surroundColors.Clear();
            surroundColors.AddRange( value );
        }

        public Blend GetBlend()
        {
            return blend;
        }

        /// <summary>
        /// Null is refused through BrushHelper.CheckNotNull, which keeps the existing blend.
        /// </summary>
        public void SetBlend( Blend value )
        {
            BrushHelper.CheckNotNull( value, Strings.Get( -257774815 ) );
            blend = value;
        }
    }
}
