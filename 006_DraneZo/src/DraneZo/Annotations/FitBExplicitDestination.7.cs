using System;
namespace DraneZo.Annotations
{
    /// <summary>
    /// Fits the page bounding box to the window both horizontally and vertically. 
    /// </summary>
    public sealed class FitBExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Numbers are formatted with the instance's cultureInfo rather than the current culture,
        /// so the text does not change with the machine's locale.
        /// </summary>
        public override string ToString()
        {
            return string.Format(this.cultureInfo, "[ {0} /FitB ]", this.PageNumber);
        }
    }
    /// <summary>
    /// Fits the width of the page's bounding box to the window horizontally. The top position is adjusted to display the top of the bounding box near the top edge of the window.
    /// </summary>
    public sealed class FitBHExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Index 2 is the first operand after the page and the fit name. For [ 3 /FitBH 700 ], Top
        /// is 700.
        /// </summary>
        public double Top
        {
            get { return this.GetNumber(2); }
        }
        public override string ToString()
        {
            return String.Format(this.cultureInfo, "[ {0} /FitBH {1} ]", this.PageNumber, this.Top);
        }
    }
    /// <summary>
    /// Fits the height of the page's bounding box to the window vertically. The left position is adjusted to display the left of the bounding box near the left edge of the window.
    /// </summary>
    public sealed class FitBVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Left is the single operand at index 2, after the page and the fit name.
        /// </summary>
        public double Left
        {
            get { return this.GetNumber(2); }
        }
        public override string ToString()
        {
            return String.Format(this.cultureInfo, "[ {0} /FitBV {1} ]", this.PageNumber, Left);
        }
    }
    /// <summary>
    /// Fits the page to the window both horizontally and vertically. 
    /// </summary>
    public sealed class FitExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// This destination takes no operands, only the page and /Fit.
        /// </summary>
        public override string ToString()
        {
            return string.Format(this.cultureInfo, "[ {0} /Fit ]", this.PageNumber);
        }
    }
    /// <summary>
    /// Fits the width of the page to the window horizontally. The top position is adjusted to display the top of the page close to the top edge of the window.
    /// </summary>
    public sealed class FitHExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// For [ 1 /FitH 500 ], Top is 500.
        /// </summary>
        public double Top
        {
            get { return this.GetNumber(2); }
        }
        public override string ToString()
        {
            return String.Format(this.cultureInfo, "[ {0} /FitH {1} ]", this.PageNumber, Top);
        }
    }
    /// <summary>
    /// Displays the page with its contents magnified just enough to fit the rectangle 
    /// specified by the coordinates left, bottom, right, and top entirely within the 
    /// window both horizontally and vertically. If the required horizontal and vertical 
    /// magnification factors are different, use the smaller of the two, centering the 
    /// rectangle within the window in the other dimension.
    /// </summary>
    public sealed class FitRExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// The four operands follow the page and the fit name at indices 2 to 5, in the order left,
        /// bottom, right, top.
        /// </summary>
        public double Left
        {
            get { return this.GetNumber(2); }
        }
        public double Bottom
        {
            get { return this.GetNumber(3); }
        }
        public double Right
        {
            get { return this.GetNumber(4); }
        }
        public double Top
        {
            get { return this.GetNumber(5); }
        }
        public override string ToString()
        {
            return String.Format(this.cultureInfo, "[ {0} /FitR {1} {2} {3} {4}]", 
                this.PageNumber, Left, Bottom, Right, Top);
        }
    }
    /// <summary>
    /// Fits the height of the page to the window vertically. 
    /// The left position is adjusted to display the left edge of the page 
    /// near the left edge of the window.
    /// </summary>
    public sealed class FitVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Same layout as FitBV: Left is the single operand at index 2.
        /// </summary>
        public double Left
        {
            get { return this.GetNumber(2); }
        }
        public override string ToString()
        {
            return String.Format(this.cultureInfo, "[ {0} /FitV {1} ]", this.PageNumber, Left);
        }
    }
}
