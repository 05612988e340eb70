using System;
using DraneZo;
using DraneZo.Text;

namespace DraneZo.Generator
{
    /// <summary>
    /// Class that represents shape defining clipping path.
    /// </summary>
    [System.Obsolete("DraneZo.Generator namespace is obsolete")]
    public class ClippingPath
    {        
        /// <summary>
        /// Starts as an empty collection, so GetPath never returns null unless SetPath is given
        /// null; Clone relies on Count here.
        /// </summary>
        private Shapes clippingPath = new Shapes ();
        internal GraphNotes clippingText = new GraphNotes ();

        /// <summary>
        /// Initializes a new instance of the <see cref="ClippingPath"/> class.
        /// </summary>
        public ClippingPath()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClippingPath"/> class.
        /// </summary>
        /// <param name="clippingShape">The clipping shape.</param>
        public ClippingPath(ClosedShape clippingShape)
        {
            this.clippingPath.Add(clippingShape);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClippingPath"/> class.
        /// </summary>
        /// <param name="clippingText">The clipping text.</param>
        public ClippingPath(GraphNote clippingText)
        {
            this.clippingText.Add(clippingText);
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <returns></returns>
        public Shapes GetPath()
        {
            return this.clippingPath;
        }

        /// <summary>
        /// Sets the path.
        /// </summary>
        /// <param name="clippingPath">The clipping path.</param>
        public void SetPath(Shapes clippingPath)
        {
            // Stores the given collection itself, so later changes by the caller show through;
            // passing null makes Clone throw on Count.
            this.clippingPath = clippingPath;
        }

        /// <summary>
        /// Gets the clipping text.
        /// </summary>
        /// <returns></returns>
        public GraphNotes GetClippingText()
        {
            return this.clippingText;
        }

        /// <summary>
        /// Sets the clipping text.
        /// </summary>
        /// <param name="clippingText">The clipping text.</param>
        public void SetClippingText(GraphNotes clippingText)
        {
            this.clippingText = clippingText;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // A clone made from an empty path and no text is just a new empty instance.
            ClippingPath obj = new ClippingPath();
            if (this.clippingPath.Count > 0)
            {
                // An empty path is not copied, so the clone keeps its own fresh empty collection
                // instead of sharing or cloning this one.
                obj.SetPath(this.clippingPath.Clone() as Shapes);
            }
            if (this.clippingText.Count > 0)
            {
                // Text notes use CompleteClone while shapes use Clone, so the two collections may
                // be copied to different depths.
                obj.SetClippingText(this.clippingText.CompleteClone() as GraphNotes);
            }
            return obj;
        }

        /// <summary>
        /// Same field as GetPath; both accessors must stay on clippingPath.
        /// </summary>
        internal Shapes GetClippingPath()
        {
            return this.clippingPath;
        }

        internal void SetClippingPath(Shapes value)
        {
            this.clippingPath = value;
        }
    }
}
