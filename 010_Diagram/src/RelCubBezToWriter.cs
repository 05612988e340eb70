/*
 * Writes one RelCubBezTo as an XML "Row" element: the T, IX and Del attributes first, then the X,
 * Y, A, B, C and D cells as double-valued children, and then the row is closed.
 */
using Aspose.Diagram;

	/// <summary>
	/// Provide methods for serialization of <see cref="RelCubBezTo"/> instances
	/// </summary>
	internal sealed class RelCubBezToWriter
	{
		private RelCubBezTo point;
		private XmlStreamWriter writer;
		internal RelCubBezToWriter(RelCubBezTo e, XmlStreamWriter f)
		{
		   point = e;
		   writer = f;
		}
		internal void WriteAllCells()
        {
            writer.StartElement("Row");
            // T uses WriteNonEmptyAttribute while IX and Del use WriteAttribute; T's value here is
            // a fixed non-empty string.
            writer.WriteNonEmptyAttribute("T", "RelCubBezTo");
            writer.WriteAttribute("IX", point.IX);
            writer.WriteAttribute("Del", point.Del);
            WriteX();
			WriteY();
			WriteA();
			WriteB();
			WriteC();
			WriteD();
			writer.EndEmptyOrFullElement();
		}
		internal void WriteX()
		{
			writer.WriteDoubleValueElement("X", point.X);
		}
		internal void WriteY()
		{
			writer.WriteDoubleValueElement("Y", point.Y);
		}
		internal void WriteA()
		{
			writer.WriteDoubleValueElement("A", point.A);
		}
		internal void WriteB()
		{
			writer.WriteDoubleValueElement("B", point.B);
		}
		internal void WriteC()
		{
			writer.WriteDoubleValueElement("C", point.C);
		}
		internal void WriteD()
		{
			writer.WriteDoubleValueElement("D", point.D);
		}
	}
