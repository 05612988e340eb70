/*
 * Holds descriptive data for a shape: label, description, owner, tag, width and height, each with
 * a plain getter and setter. The setters do no checks, so null strings, a null owner and negative
 * or NaN sizes are stored as given. No method reads one field while setting another, so the fields
 * may be set in any order.
 */
namespace Aspose.Diagram
{
    internal class ShapeInfo
    {
        private string label;

        private string description;

        private  LayoutOwner owner;

        private string tag;

        private double width;

        private double height;

        /// <summary>
        /// All fields keep their defaults: the strings and owner are null, and width and height are
        /// 0.
        /// </summary>
        public ShapeInfo ()
        {
        }

        public string GetLabel ()
        {
            return label;
        }

        public void SetLabel (string value)
        {
            label = value;
        }

        public string GetDescription ()
        {
            return description;
        }

        public void SetDescription (string value)
        {
            description = value;
        }

        public  LayoutOwner GetOwner ()
        {
            return owner;
        }

        public void SetOwner ( LayoutOwner value)
        {
            owner = value;
        }

        public string GetTag ()
        {
            return tag;
        }

        public void SetTag (string value)
        {
            tag = value;
        }

        public double GetWidth ()
        {
            return width;
        }

        public void SetWidth (double value)
        {
            width = value;
        }

        public double GetHeight ()
        {
            return height;
        }

        public void SetHeight (double value)
        {
            height = value;
        }
    }
}
