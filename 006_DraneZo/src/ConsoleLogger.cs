/*
 * Writes diagnostics to a TextWriter, which is Console.Out unless replaced. Output is either a
 * plain line or a line, a column and a message passed through messageFormat. LogCodedMessage first
 * turns a numeric code into fixed text. The three Log methods add to writeCount after writing;
 * WriteLogEntry and WriteRaw produce the same output without counting.
 */
using System;
using System.IO;
using System.Text;

internal sealed class ConsoleLogger {
	/// <summary>
	/// Counts only the lines written by the Log methods; nothing in this class resets it.
	/// </summary>
	public int writeCount;
	/// <summary>
	/// Public and assignable, so callers can send output elsewhere, for example to a StringWriter.
	/// </summary>
	public TextWriter output = Console.Out;
	/// <summary>
	/// A composite format that receives line, column and message as its three arguments, in that
	/// order.
	/// </summary>
	public string messageFormat = StringDecoder2.GetString(1580842869);
	/// <summary>
	/// Codes 0 to 61 each select fixed text. Any other code, including a negative one, takes the
	/// default branch.
	/// </summary>
	public void LogCodedMessage(int line, int column, int code) {
		string message;
		switch(code) {case 0:
		message = StringDecoder2.GetString(1580842778);
		break;
		case 1:
		message = StringDecoder2.GetString(1580842791);
		break;
		case 2:
		message = StringDecoder2.GetString(1580842802);
		break;
		case 3:
		message = StringDecoder2.GetString(1580842971);
		break;
		case 4:
		message = StringDecoder2.GetString(1580842982);
		break;
		case 5:
		message = StringDecoder2.GetString(1580842888);
		break;
		case 6:
		message = StringDecoder2.GetString(1580842902);
		break;
		case 7:
		message = StringDecoder2.GetString(1580842941);
		break;
		case 8:
		message = StringDecoder2.GetString(1580842574);
		break;
		case 9:
		message = StringDecoder2.GetString(1580842587);
		break;
		case 10:
		message = StringDecoder2.GetString(1580842598);
		break;
		case 11:
		message = StringDecoder2.GetString(1580842611);
		break;
		case 12:
		message = StringDecoder2.GetString(1580842524);
		break;
		case 13:
		message = StringDecoder2.GetString(1580842539);
		break;
		case 14:
		message = StringDecoder2.GetString(1580842544);
		break;
		case 15:
		message = StringDecoder2.GetString(1580842715);
		break;
		case 16:
		message = StringDecoder2.GetString(1580842749);
		break;
		case 17:
		message = StringDecoder2.GetString(1580842631);
		break;
		case 18:
		message = StringDecoder2.GetString(1580842668);
		break;
		case 19:
		message = StringDecoder2.GetString(1580842672);
		break;
		case 20:
		message = StringDecoder2.GetString(1580841304);
		break;
		case 21:
		message = StringDecoder2.GetString(1580841319);
		break;
		case 22:
		message = StringDecoder2.GetString(1580841331);
		break;
		case 23:
		message = StringDecoder2.GetString(1580841244);
		break;
		case 24:
		message = StringDecoder2.GetString(1580841257);
		break;
		case 25:
		message = StringDecoder2.GetString(1580841274);
		break;
		case 26:
		message = StringDecoder2.GetString(1580841415);
		break;
		case 27:
		message = StringDecoder2.GetString(1580841424);
		break;
		case 28:
		message = StringDecoder2.GetString(1580841469);
		break;
		case 29:
		message = StringDecoder2.GetString(1580841358);
		break;
		case 30:
		message = StringDecoder2.GetString(1580841371);
		break;
		case 31:
		message = StringDecoder2.GetString(1580841380);
		break;
		case 32:
		message = StringDecoder2.GetString(1580841393);
		break;
		case 33:
		message = StringDecoder2.GetString(1580841026);
		break;
		case 34:
		message = StringDecoder2.GetString(1580841071);
		break;
		case 35:
		message = StringDecoder2.GetString(1580841080);
		break;
		case 36:
		message = StringDecoder2.GetString(1580840965);
		break;
		case 37:
		message = StringDecoder2.GetString(1580840982);
		break;
		case 38:
		message = StringDecoder2.GetString(1580840994);
		break;
		case 39:
		message = StringDecoder2.GetString(1580841166);
		break;
		case 40:
		message = StringDecoder2.GetString(1580841178);
		break;
		case 41:
		message = StringDecoder2.GetString(1580841190);
		break;
		case 42:
		message = StringDecoder2.GetString(1580841202);
		break;
		case 43:
		message = StringDecoder2.GetString(1580841119);
		break;
		case 44:
		message = StringDecoder2.GetString(1580841128);
		break;
		case 45:
		message = StringDecoder2.GetString(1580841141);
		break;
		case 46:
		message = StringDecoder2.GetString(1580841822);
		break;
		case 47:
		message = StringDecoder2.GetString(1580841835);
		break;
		case 48:
		message = StringDecoder2.GetString(1580841846);
		break;
		case 49:
		message = StringDecoder2.GetString(1580841731);
		break;
		case 50:
		message = StringDecoder2.GetString(1580841772);
		break;
		case 51:
		message = StringDecoder2.GetString(1580841780);
		break;
		case 52:
		message = StringDecoder2.GetString(1580841945);
		break;
		case 53:
		message = StringDecoder2.GetString(1580841963);
		break;
		case 54:
		message = StringDecoder2.GetString(1580841974);
		break;
		case 55:
		message = StringDecoder2.GetString(1580841887);
		break;
		case 56:
		message = StringDecoder2.GetString(1580841890);
		break;
		case 57:
		// Codes 57 to 60 all map to the same text.
		message = StringDecoder2.GetString(1580841545);
		break;
		case 58:
		message = StringDecoder2.GetString(1580841545);
		break;
		case 59:
		message = StringDecoder2.GetString(1580841545);
		break;
		case 60:
		message = StringDecoder2.GetString(1580841545);
		break;
		case 61:
		message = StringDecoder2.GetString(1580841562);
		break;
		default:
		// Unknown codes keep their number: code 75 gives the default text followed by "75".
		message = StringDecoder2.GetString(1580841571) + code.ToString();
		break;}
		// The count goes up only after WriteLine returns, so a writer that throws leaves it
		// unchanged.
		output.WriteLine(messageFormat, (object)line, (object)column, (object)message);
		writeCount++;
	}
	public void LogFormatted(int line, int column, string message) {
		output.WriteLine(messageFormat, (object)line, (object)column, (object)message);
		writeCount++;
	}
	public void LogLine(string message) {
		output.WriteLine(message);
		writeCount++;
	}
	/// <summary>
	/// Same output as LogFormatted, but writeCount is left unchanged.
	/// </summary>
	public void WriteLogEntry(int line, int column, string message) {
		output.WriteLine(messageFormat, (object)line, (object)column, (object)message);
	}
	/// <summary>
	/// Same output as LogLine, but writeCount is left unchanged.
	/// </summary>
	public void WriteRaw(string message) {
		output.WriteLine(message);
	}
}
