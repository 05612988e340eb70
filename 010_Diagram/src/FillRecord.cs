/*
 * TextNodeBase named "Ellipsoid" with code 0x40AA, whose GetOpacity returns 122.
 */
using Aspose.Diagram;

	internal sealed class FillRecord : TextNodeBase
	{
		public FillRecord() : base(0X0, "Ellipsoid", 0x40AA)
		{
		}
        protected override byte GetOpacity()
		{
		    return 122;
		}
    }
