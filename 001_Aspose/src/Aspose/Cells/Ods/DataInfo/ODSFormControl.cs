using System.Collections;

namespace Aspose.Cells.Ods.DataInfo
{
    /// <summary>
    /// Represents the common control shape of the hoster shape.
    /// </summary>
    internal class ODSFormControl : ODSGeometry
    {
        /// <summary>
        /// The type of the control.
        /// </summary>
        internal string ControlType;

        /// <summary>
        /// The value of the name attribute indicates the name of the shape which hold the control.
        /// </summary>
        internal string Name;

        /// <summary>
        /// Every attribute is kept as the raw string read, or null when absent. Numeric ones are
        /// parsed only where used, as the scroll bar does.
        /// </summary>
        internal string ControlImplementation;

        internal string Id;

        internal string Label;

        internal string TargetFrame;

        internal string ImageData;

        internal string DelayForRepeat;

        internal string ImagePosition;

        internal string CurrentValue;
        
        internal string MinValue;
        
        internal string MaxValue;
        
        internal string LinkedCell;

        internal ArrayList Properties;

        /// <summary>
        /// Gets the display value of the control.
        /// </summary>
        internal virtual string DisplayString 
        {
            get
            {
                // Subclasses may override this. Here it returns null while CurrentValue is unset.
                return this.CurrentValue;
            }
        }
    }
}
