/*
 * Formats a point result as text in the form {(c=x,y,m=value} and passes it to ayxg.cvys. For
 * coordinates 4 and 7 with m equal to 3, the text is {(c=4,7,m=3}.
 */
using System.Text;

internal sealed class PointFormatter : SerializerWriter
{
	public override void __n403e4acc69f8940dddeccc9c(CommandResult result)
	{
		pff point = (pff)result;
		StringBuilder stringBuilder = new StringBuilder("{(c=");
		stringBuilder.Append(point.dzaj().ggjk.ToString(GraphicsUtilities.DefaultCulture));
		stringBuilder.Append(',');
		stringBuilder.Append(point.dzaj().ggjl.ToString(GraphicsUtilities.DefaultCulture));
		stringBuilder.Append(",m=");
		stringBuilder.Append(point.dzal());
		stringBuilder.Append('}');
		string text = stringBuilder.ToString();
		ayxg.cvys(text);
	}
}
