/*
 * A pending action on a run, read and written by System.Text.Json under the keys "type" and
 * "submit_tool_outputs"; it contains no logic.
 */
namespace DraneZo.AI
{
  public class RequiredAction
  {
    private string requiredActionType;
    private SubmitToolOutputs submitToolOutputs;

    [System.Text.Json.Serialization.JsonPropertyName("type")]
    public string RequiredActionType
    {
      get => this.requiredActionType;
      set => this.requiredActionType = value;
    }

    [System.Text.Json.Serialization.JsonPropertyName("submit_tool_outputs")]
    public SubmitToolOutputs SubmitToolOutputs
    {
      get => this.submitToolOutputs;
      set => this.submitToolOutputs = value;
    }
  }
}
