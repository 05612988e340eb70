/*
 * Describes one tool entry that serializes to JSON as a "type" string and an optional "function"
 * object. The static members build code interpreter, file search and function tools, and only the
 * function constructor fills ToolFunction.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class Tool
{
	private string _toolType;
	private Function _toolFunction;

	public Tool(string toolType)
	{
		ToolType = toolType;
	}

	public Tool(Function function)
	{
		ToolType = "function";
		ToolFunction = function;
	}

#nullable enable
	[JsonPropertyName("type")]
	public string ToolType
	{
		get => _toolType;
		set => _toolType = value;
	}

	[JsonPropertyName("function")]
	public Function? ToolFunction
	{
		get => _toolFunction;
		set => _toolFunction = value;
	}
#nullable disable

	/// <summary>
	/// This is a property getter, so each read returns a new Tool instance.
	/// </summary>
	public static Tool CodeInterpreter =>
		new Tool("code_interpreter");

	public static Tool FileSearch =>
		new Tool("file_search");

	public static Tool Function(Function function)
	{
		return new Tool(function);
	}
}
