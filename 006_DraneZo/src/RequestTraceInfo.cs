internal sealed class RequestTraceInfo
{
  private string requestTraceIdValue;
  private string statusValue;

  public string RequestTraceId
  {
    get
    {
      string requestTraceId = this.requestTraceIdValue;
      return requestTraceId;
    }
    set => this.requestTraceIdValue = value;
  }

  public string Status
  {
    get
    {
      string status = this.statusValue;
      return status;
    }
    set => this.statusValue = value;
  }
}
