/// <summary>
/// Cloneable markup host with an owner and a replaceable list of czp tokens.
/// </summary>
internal interface IMarkupHost {
  object Clone();
  object GetOwner();
  System.Collections.Generic.IList<czp> GetTokens();
  void SetTokens(System.Collections.Generic.IList<czp> tokens);
}
