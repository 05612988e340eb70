using System;

namespace Aspose.Diagram
{
	[Marker]
	internal sealed class MarkerAttribute4 : Attribute
	{
		public MarkerAttribute4()
		{
		}
	}
}
