namespace DraneZo.AI
{
  /// <summary>
  /// Provides OpenAI model identifiers.
  /// </summary>
  public static class OpenAIModels
  {
    /// <summary>
    /// The GPT-3.5 Turbo model.
    /// </summary>
    public static string Gpt35Turbo => "gpt-3.5-turbo";
    
    /// <summary>
    /// The GPT-3.5 Turbo model version 0125.
    /// </summary>
    public static string Gpt35Turbo0125 => "gpt-3.5-turbo-0125";
    
    /// <summary>
    /// The GPT-3.5 Turbo model version 1106.
    /// </summary>
    public static string Gpt35Turbo1106 => "gpt-3.5-turbo-1106";
    
    /// <summary>
    /// The GPT-3.5 Turbo 16K model version 0613.
    /// </summary>
    public static string Gpt35Turbo16K0613 => "gpt-3.5-turbo-16k-0613";
    
    /// <summary>
    /// The GPT-4O model.
    /// </summary>
    public static string Gpt4O => "gpt-4o";
    
    /// <summary>
    /// The GPT-4 Turbo model.
    /// </summary>
    public static string Gpt4Turbo => "gpt-4-turbo";
    
    /// <summary>
    /// The GPT-4O Mini model.
    /// </summary>
    public static string Gpt4OMini => "gpt-4o-mini";
  }
}
