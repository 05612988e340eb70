/*
 * Gives readable property names for model identifier strings used as the Model setting; each
 * getter returns a fixed literal.
 */
namespace DraneZo.AI;

public static class OpenAIModels
{
	public static string Gpt35Turbo => "gpt-3.5-turbo";

	public static string Gpt35Turbo0125 => "gpt-3.5-turbo-0125";

	public static string Gpt35Turbo1106 => "gpt-3.5-turbo-1106";

	public static string Gpt35Turbo16K0613 => "gpt-3.5-turbo-16k-0613";

	public static string Gpt4O => "gpt-4o";

	public static string Gpt4Turbo => "gpt-4-turbo";

	public static string Gpt4OMini => "gpt-4o-mini";
}
