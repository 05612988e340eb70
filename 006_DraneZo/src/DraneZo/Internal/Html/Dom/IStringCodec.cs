/*
 * Text codec contract: Encode and Decode both take bytes, lqw options and a charset and return
 * strings; ReadText and LoadText read a stream with a charset, and WriteText writes text to one.
 * TryGetValue passes its value by ref, so the caller must initialise it first.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IStringCodec
	{
		rym GetEncoder();
		string Encode(byte[] data, lqw options, string charset);
		string Decode(byte[] data, lqw options, string charset);

		bool TryGetValue(string key, ref string value);
		void SetValue(string key, string value);
		string ReadText(System.IO.Stream stream, string charset);
		void WriteText(System.IO.Stream stream, string text);
		string FormatRange(int start, int end);
		string LoadText(System.IO.Stream stream, string charset);
		string GetName();
	}
}
