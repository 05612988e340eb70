using System;

namespace DraneZo.Internal.Html.Dom
{
	/// <summary>
	/// Formats chars and ints, each also through a nullable overload, measures a string or char as
	/// an int, and returns a first char, label and title.
	/// </summary>
	internal interface ITextFormatter
	{
		string Format(char value);
		string Format(System.Nullable<char> value);
		string Format(int value);
		string Format(System.Nullable<int> value);
		int Measure(string text);
		int Measure(char value);
		char FirstChar(string text);
		string GetLabel();
		string GetTitle();
	}
}
