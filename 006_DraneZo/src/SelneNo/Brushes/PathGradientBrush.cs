/*
 * Path gradient with a center color, a list of surround colors and a Blend, layered on the point
 * geometry of its base. Every constructor starts the surround list with a single white entry and
 * creates a fresh Blend, and the center color also starts white.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SelneNo.AsposeIgnore;

namespace SelneNo.Brushes
{
    [Serializable]
    internal sealed class PathGradientBrush : PathGradientBrushBase
    {
        #region Fields
        /// <summary>
        /// Readonly, so the list instance itself never changes; SetSurroundColors refills it rather
        /// than replacing it.
        /// </summary>
        private readonly List<Color> surroundColors = new List<Color>();
        private Color centerColor = Color.White;
        private Blend blend;
        #endregion

        #region Constructors
		public PathGradientBrush(PointF[] points) : base(points)
        {
            blend = new Blend();
            this.surroundColors.Add(Color.White);
        }

        public PathGradientBrush(PointF[] points, WrapMode wrapMode) : base(points, wrapMode)
        {
            blend = new Blend();
            this.surroundColors.Add(Color.White);
        }

		public PathGradientBrush(Point[] points) : base(points)
		{
            blend = new Blend();
            this.surroundColors.Add(Color.White);
		}
		
        public PathGradientBrush(Point[] points, WrapMode wrapMode) : base(points, wrapMode)
        {
            blend = new Blend();
            this.surroundColors.Add(Color.White);
        }

        [OutlinedMethod]
        public PathGradientBrush(GraphicsPath path) : base(path)
        {
            blend = new Blend();
            this.surroundColors.Add(Color.White);
        }
        #endregion
        #region Methods_Public

        public Color GetCenterColor()
        {
            return this.centerColor;
        }

        public void SetCenterColor(Color value)
        {
            this.centerColor = value;
        }

        /// <summary>
        /// Returns a new array each call, so changing the result does not touch the brush.
        /// </summary>
        public Color[] GetSurroundColors()
        {
            return this.surroundColors.ToArray();
        }


        /// <summary>
        /// An empty array is accepted and leaves no surround colors; duplicates are kept as given,
        /// in order.
        /// </summary>
        public void SetSurroundColors(Color[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            this.surroundColors.Clear();
            this.surroundColors.AddRange(value);
        }

        public Blend GetBlend()
        {
            return this.blend;
        }

        /// <summary>
        /// The Blend is stored as given, not copied.
        /// </summary>
        public void SetBlend(Blend value)
        {
            CheckDispose(value);
            this.blend = value;
        }
        #endregion
    }
}
