/*
 * Holds a response format either as a plain string or as an object with a "type" key; both fields
 * can be set at once, and nothing here enforces a choice.
 */
namespace DraneZo.AI
{
  public class ResponseFormat : IStringOrObject<ResponseFormat.ObjectType>
  {
    private string stringValue;
    private ResponseFormat.ObjectType objectValue;

    public string StringValue
    {
      get => this.stringValue;
      set => this.stringValue = value;
    }

    public ResponseFormat.ObjectType ObjectValue
    {
      get => this.objectValue;
      set => this.objectValue = value;
    }

    /// <summary>
    /// Only null is tested, so an empty string still counts as a string value.
    /// </summary>
    public bool IsStringValue => this.StringValue != null;

    public bool IsObjectValue => this.ObjectValue != null;

    public class ObjectType
    {
      private string responseType;

      [System.Text.Json.Serialization.JsonPropertyName("type")]
      public string ResponseType
      {
        get => this.responseType;
        set => this.responseType = value;
      }
    }
  }
}
