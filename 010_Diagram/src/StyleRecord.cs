/*
 * TextNodeBase named "Path" with code 0x40AC, whose GetOpacity returns 122.
 */
using Aspose.Diagram;

    internal sealed class StyleRecord : TextNodeBase
	{
		public StyleRecord() : base(0X0, "Path", 0x40AC)
		{
		}
        protected override byte GetOpacity()
		{
		    return 122;
		}
    }
