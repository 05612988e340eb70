/*
 * Body for updating a run; it carries only metadata, written under "metadata".
 */
using System.Collections.Generic;

namespace DraneZo.AI
{
  public class RunModifyRequest
  {
    private Dictionary<string, string> metadata;

    [System.Text.Json.Serialization.JsonPropertyName("metadata")]
    public Dictionary<string, string> Metadata
    {
      get => this.metadata;
      set => this.metadata = value;
    }
  }
}
