/*
 * TextNodeBase with first argument 0xA, name "Ellipse" and code 0x406B, and no overrides.
 */
using Aspose.Diagram;

	internal sealed class ThemeRecord : TextNodeBase
	{

		public ThemeRecord() : base(0xA, "Ellipse", 0x406B)
		{

		}

	}
