using System;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represent class for rendering object with radial transition into several coordinate colors systems
    /// such as RGB, CMYK etc.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class GradientRadialShading : ShadingGradientPattern
    {
        /// <summary>
        /// Centres and radii all start at 0 and are not validated, so zero or negative radii are
        /// stored as given.
        /// </summary>
        private float mInnerCenterX;
        private float mInnerCenterY;
        private float mInnerRadius;
        private float mOuterCenterX;
        private float mOuterCenterY;
        private float mOuterRadius;
        private Color mStartColor;
        private Color mEndColor;
        private bool mExtendStart;
        private bool mExtendEnd;

        /// <summary>
        /// This constructor instantiate a new instance of class GradientRadialShading.
        /// </summary>
        public GradientRadialShading()
            : base(ShadingType.Radial)
        {
            // Uses default start and end colours and an exponential-interpolation function. Both
            // circles start at the origin with radius 0 until their properties are set.
            mStartColor = new Color((byte)0);
            mEndColor = new Color((byte)1);
            SetFunction(new FunctionExpInterpolation());
        }

        /// <summary>
        /// This gets or sets the color of starting object in the Shading
        /// </summary>
        /// <param name="startColor"> this is the color of starting object</param>
        /// <param name="endColor">this is the color of ending object</param>
        public GradientRadialShading(Color startColor, Color endColor)
            : base(ShadingType.Radial)
        {
            // Colours passed to a constructor bypass the Pattern colour-space check of the
            // properties. A null colour is accepted here but makes Clone throw.
            mStartColor = startColor;
            mEndColor = endColor;
            SetFunction(new FunctionExpInterpolation());
        }

        /// <summary>
        /// This constructor instantiate a new instance of class GradientRadialShading based on parameters
        /// </summary>
        /// <param name="startColor">This is the starting color range</param>
        /// <param name="endColor">This is the ending color range</param>
        /// <param name="func">This is the value used for function</param>
        public GradientRadialShading(Color startColor, Color endColor, Function func)
            : base(ShadingType.Radial)
        {
            mStartColor = startColor;
            mEndColor = endColor;
            // The supplied function is passed on to SetFunction in place of the default
            // exponential interpolation.
            SetFunction(func);
        }

        /// <summary>
        /// This is the X coordinate of inner center vector relative to the page.
        /// </summary>
        public float InnerCenterX
        {
            get { return this.mInnerCenterX; }
            set
            {
                this.mInnerCenterX = value;
            }
        }

        /// <summary>
        /// This is the Y coordinate of inner center vector relative to the page.
        /// </summary>
        public float InnerCenterY
        {
            get { return this.mInnerCenterY; }
            set
            {
                this.mInnerCenterY = value;
            }
        }

        /// <summary>
        /// This is the Radius of inner area .
        /// </summary>
        public float InnerRadius
        {
            get { return this.mInnerRadius; }
            set
            {
                this.mInnerRadius = value;
            }
        }

        /// <summary>
        /// This is the X coordinate of outer center vector relative to the page.
        /// </summary>
        public float OuterCenterX
        {
            get { return this.mOuterCenterX; }
            set
            {
                this.mOuterCenterX = value;
            }
        }

        /// <summary>
        /// This is the Y coordinate of outer center vector relative to the page.
        /// </summary>
        public float OuterCenterY
        {
            get { return this.mOuterCenterY; }
            set
            {
                this.mOuterCenterY = value;
            }
        }

        /// <summary>
        /// This is the Radius of outer area.
        /// </summary>
        public float OuterRadius
        {
            get { return this.mOuterRadius; }
            set { this.mOuterRadius = value; }
        }

        /// <summary>
        /// This gets or sets the color of starting object in the Shading
        /// </summary>        
        public Color StartColor
        {
            get { return this.mStartColor; }
            set
            {
                // Pattern colour spaces are rejected with ArgumentException, and the previous
                // colour is kept. A null value throws NullReferenceException when its colour space
                // is read.
                if (value.ColorSpaceType.Equals(ColorSpaceType.Pattern))
                {
                    throw new System.ArgumentException(StringTable.GetString(1640808942));
                }
                this.mStartColor = value;
            }
        }

        /// <summary>
        /// This gets or sets the color of ending object in the Shading
        /// </summary>        
        public Color EndColor
        {
            get { return this.mEndColor; }
            set
            {
                if (value.ColorSpaceType.Equals(ColorSpaceType.Pattern))
                {
                    throw new System.ArgumentException(StringTable.GetString(1640808906));
                }
                this.mEndColor = value;
            }
        }

        /// <summary>
        /// This gets or sets flag indicating whether shading should extend beyond the starting point.
        /// </summary>        
        public bool ExtendBeyondStart
        {
            get { return this.mExtendStart; }
            set
            {
                this.mExtendStart = value;
            }
        }

        /// <summary>
        /// This gets or sets flag indicating whether to extend shading beyond the ending point.
        /// </summary>        
        public bool ExtendBeyondEnd
        {
            get { return this.mExtendEnd; }
            set { this.mExtendEnd = value; }
        }

        /// <summary>
        /// Implements cloning of a RadialShading
        /// </summary>        
        public override object Clone()
        {
            // Built from the parameterless constructor, so it starts with default colours and
            // function. CopyTo then transfers the inherited shading state before the circles and
            // colours are copied.
            GradientRadialShading clone = new GradientRadialShading();
            CopyTo(clone);
            clone.mInnerCenterX = this.mInnerCenterX;
            // Reads through the property, which returns the same field value as the other direct
            // copies.
            clone.mInnerCenterY = this.InnerCenterY;
            clone.mInnerRadius = this.mInnerRadius;
            clone.mOuterCenterX = this.mOuterCenterX;
            clone.mOuterCenterY = this.mOuterCenterY;
            clone.mOuterRadius = this.mOuterRadius;
            // Colours are deep-cloned, so the copy and the original never share a Color object. A
            // null colour throws NullReferenceException here.
            clone.mStartColor = (Color)this.mStartColor.DeepClone();
            clone.mEndColor = (Color)this.mEndColor.DeepClone();
            clone.mExtendStart = this.mExtendStart;
            clone.mExtendEnd = this.mExtendEnd;
            return clone;
        }
    }
}
