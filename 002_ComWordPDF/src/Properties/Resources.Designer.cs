namespace ComWordPDF.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    [CompilerGenerated, DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("ComWordPDF.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static Bitmap _1
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_1", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        public static Bitmap _2
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_2", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        public static Bitmap _3
        {
            get
            {
                object obj2 = ResourceManager.GetObject("_3", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        public static Bitmap exles
        {
            get
            {
                object obj2 = ResourceManager.GetObject("exles", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        public static Bitmap html
        {
            get
            {
                object obj2 = ResourceManager.GetObject("html", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        public static Bitmap pdf
        {
            get
            {
                object obj2 = ResourceManager.GetObject("pdf", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        public static Bitmap pic
        {
            get
            {
                object obj2 = ResourceManager.GetObject("pic", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        public static Bitmap ppt
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ppt", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        public static Bitmap txt
        {
            get
            {
                object obj2 = ResourceManager.GetObject("txt", resourceCulture);
                return (Bitmap) obj2;
            }
        }
    }
}
