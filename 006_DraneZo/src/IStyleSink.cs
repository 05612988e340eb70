/// <summary>
/// Five Apply overloads taking a declaration, selector, media, font-face or page rule.
/// </summary>
internal interface IStyleSink {
  void Apply ( IStyleDeclaration declaration) ; 
  void Apply    (    IStyleSelector selector) ; 
  void Apply  ( IMediaRule rule ) ; 
  void Apply (            IFontFaceRule rule) ; 
  void Apply     ( IPageRule rule ) ; 
}
