using System;
using System.Drawing;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represent class for rendering object with axial transition into several coordinate colors systems
    /// such as RGB, CMYK etc.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class GradientAxialShading : ShadingGradientPattern
    {
        private float mStartX;
        private float mStartY;
        private float mEndX;
        private float mEndY;
        private Color mBeginColor;
        private Color mEndColor;
        private bool mExtendBeginning;
        private bool mExtendEnd;        

        /// <summary>
        /// This is the constructor to instantiate a new instance of class GradientAxialShading.
        /// </summary>
        public GradientAxialShading():base(ShadingType.Axial)
        {
            // Uses default start and end colours and an exponential-interpolation function. The
            // coordinates all start at 0, so the axis runs from (0,0) to (0,0) until set.
            mBeginColor = new Color((byte)0);
            mEndColor = new Color((byte)1);
            SetFunction(new FunctionExpInterpolation());
        }

        /// <summary>
        /// This is the costructor for GradientAxialShading
        /// </summary>
        /// <param name="startColor">This is the starting color</param>
        /// <param name="endColor">This is the ending color</param>
        public GradientAxialShading(Color startColor, Color endColor):base(ShadingType.Axial)
        {
            // Colours passed to a constructor are stored without the Pattern colour-space check
            // that StartColor and EndColor apply. A null colour is accepted here but makes Clone
            // throw.
            mBeginColor = startColor;
            mEndColor = endColor;
            SetFunction(new FunctionExpInterpolation());
        }

        /// <summary>
        /// This is the constructor to instantiate a new instance of class GradientAxialShading.
        /// </summary>
        /// <param name="startColor">This is the starting color</param>
        /// <param name="endColor">This is the ending color</param>
        /// <param name="func">Represent function</param>
        public GradientAxialShading(Color startColor, Color endColor, Function func):base(ShadingType.Axial)
        {
            mBeginColor = startColor;
            mEndColor = endColor;
            // The supplied function is passed on to SetFunction in place of the default
            // exponential interpolation.
            SetFunction(func);
        }        

        /// <summary>
        /// This get or set the x coordinate of starting position vector relative to the page 
        /// </summary>        
        public float StartX
        {
            get { return this.mStartX; }
            set
            {
                mStartX = value;
            }
        }

        /// <summary>
        /// This is the y coordinate of starting position vector relative to the page 
        /// </summary>
        public float StartY
        {
            get { return this.mStartY; }
            set
            {
                this.mStartY = value;
            }
        }

        /// <summary>
        /// This is the x coordinate of ending position vector relative to the page
        /// </summary>        
        public float EndX
        {
            get { return this.mEndX; }
            set
            {
                this.mEndX = value;
            }
        }

        /// <summary>
        /// This is the y coordinate of ending position vector relative to the page
        /// </summary>       
        public float EndY
        {
            get { return this.mEndY; }
            set
            {
                this.mEndY = value;
            }
        }

        /// <summary>
        /// This gets or sets the color of starting object in the Shading
        /// </summary>        
        public Color StartColor
        {
            get { return this.mBeginColor; }
            set
            {
                // Pattern colour spaces are rejected with ArgumentException, and the previous
                // colour is kept. A null value throws NullReferenceException when its colour space
                // is read.
                if (value.ColorSpaceType.Equals(ColorSpaceType.Pattern))
                {
                    throw new System.ArgumentException(StringTable.GetString(1640808942));
                }
                this.mBeginColor = value;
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
        /// This gets or sets flag indicating whether shading should extend beyond the starting point of the axis.
        /// </summary>        
        public bool ExtendBeyondStart
        {
            get { return this.mExtendBeginning; }
            set
            {
                this.mExtendBeginning = value;
            }
        }

        /// <summary>
        /// This gets or sets flag indicating whether to extend shading beyond the ending point of the axis.
        /// </summary>        
        public bool ExtendBeyondEnd
        {
            get { return this.mExtendEnd; }
            set { this.mExtendEnd = value; }
        }

        /// <summary>
        /// This copies the image properties of this instance
        /// </summary>
        public override object Clone()
        {
            // Built from the parameterless constructor, so it starts with default colours and
            // function. CopyTo then transfers the inherited shading state before the own fields
            // are copied.
            GradientAxialShading clone = new GradientAxialShading();
            CopyTo(clone);
            clone.mStartX = this.mStartX;
            clone.mStartY = this.mStartY;
            clone.mEndX = this.mEndX;
            clone.mEndY = this.mEndY;
            // Colours are deep-cloned, so editing a colour on the copy leaves the original shading
            // unchanged. A null colour throws NullReferenceException here.
            clone.mBeginColor = (Color)this.mBeginColor.DeepClone();
            clone.mEndColor = (Color)this.mEndColor.DeepClone();
            clone.mExtendBeginning = this.mExtendBeginning;
            clone.mExtendEnd = this.mExtendEnd;            
            return clone;
        }
    }
}
