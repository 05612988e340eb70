/// <summary>
/// Converts a glyph's outline points into closed figures of straight and quadratic Bezier segments,
/// and holds a set of unrelated parser, graphics and script-engine types. The other types are a
/// list wrapper, a dash-pattern attribute parsed from text, a type marker, the in-head insertion
/// mode of an HTML tree builder, an XPath node-set result, a text-output command, a certificate
/// bundle reader with a platform fallback, a safe-bag entry, an SVG mpath element, an
/// animated-value binder, BigInt prototype functions and an endpoint value struct. In the path
/// builder, points are scaled once through the PointList, and BuildPath then walks them, closing a
/// figure whenever it passes a contour end. CertificateBundle first walks its ASN.1 sequence
/// itself, filling the shared key and certificate lists through ReadSafeBag, and hands the raw
/// input to X509Certificate2 when that parsing throws.
/// </summary>
internal sealed class PathBuilder4 {
  /// <summary>
  /// First point of the contour being walked. StartContour replaces it, and its old value is
  /// returned so that the contour can be closed back to it.
  /// </summary>
  private PathPoint contourStart;
  private readonly PointList points;
  internal PathBuilder4(int unitsPerEm) {
    // The scale factor maps font units onto a 1024-unit em: with unitsPerEm 2048 the factor is
    // 0.5, with 1000 it is 1.024. A zero unitsPerEm gives positive infinity from the float
    // division rather than an exception.
    points = new PointList(1024f / unitsPerEm);
  }
  internal PointList GetPoints() {
    return points;
  }
  public PathResult BuildPath() {
    PathPoint current;
    int index;
    PathPoint previous;
    IEventArgs figure;
    PathPoint next;
    PathResult result = new PathResult();
    figure = new IEventArgs();
    // The first stored point opens the first contour. With no points, contourStart stays as it was
    // and the loop below does not run.
    if (points.GetCount()>0) {
      contourStart = points[0];
      contourStart.SetContourStart(true);
    }
    previous = contourStart;
    // Every emitted coordinate has its Y negated, which flips the vertical axis of the outline.
    if (contourStart!=null) {
      figure.Add(new PointArraySegment(new float[2]{
contourStart.GetX(),
-contourStart.GetY()
}))
;
    }
    // The loop runs one step past the last point (index equals the count). At that step, or after
    // a contour end, StartContour returns the previous contour start, so the segment emitted here
    // closes the contour back to its first point.
    for (index = 1; index<=points.GetCount(); index++ ) {
      current = (index>=points.GetCount() || previous.IsContourEnd())?StartContour(points[index]):points[index];
      // On-curve and corner points become plain points. Off-curve points are control points of a
      // quadratic curve.
      if (current.IsOnCurve() || current.IsCorner()) {
        figure.Add(new PointArraySegment(new float[2]{
current.GetX(),
-current.GetY()
}))
;
      }else {
        // The point after a control point follows the same wrap rule: at a contour end or past the
        // list, the contour's start is used as the curve's end point.
        next = (index+1>=points.GetCount() || current.IsContourEnd())?StartContour(points[index+1]):points[index+1];
        // Control point followed by an on-curve point: one curve from previous through current to
        // next. The extra index++ consumes next so it is not emitted a second time.
        if (next.IsOnCurve()) {
          figure.Add(new BezierSegment(new System.Drawing.PointF((float)previous.GetX(), (float)(-previous.GetY())), new System.Drawing.PointF((float)current.GetX(), (float)(-current.GetY())), new System.Drawing.PointF((float)next.GetX(), (float)(-next.GetY()))))
;
          previous = current;
          current = next;
          index++ ;
        }
        else {
          // Two control points in a row imply an on-curve point halfway between them. For current
          // (100,0) and next (200,50), the offsets are 50 and 25, giving the implied point
          // (150,25).
          PathPoint midPoint;
          int offsetX=BinaryHelpers.RoundToInt((next.GetX()-current.GetX())/2.0f);
          int offsetY=BinaryHelpers.RoundToInt((next.GetY()-current.GetY())/2.0f);
          midPoint = new PathPoint(offsetX, offsetY, current.GetX()+offsetX, current.GetY()+offsetY, true, false);
          figure.Add(new BezierSegment(new System.Drawing.PointF((float)previous.GetX(), (float)(-previous.GetY())), new System.Drawing.PointF((float)current.GetX(), (float)(-current.GetY())), new System.Drawing.PointF((float)midPoint.GetX(), (float)(-midPoint.GetY()))))
;
          // The implied midpoint becomes the start of the following curve. Because index is not
          // advanced here, the next iteration uses next as its control point.
          previous = current;
          current = midPoint;
        }
      }
      // Once the last consumed point ends a contour, the figure is closed and a fresh one is
      // started. Current is reset to the point at index, so it becomes previous for the next step.
      if (previous.IsContourEnd()) {
        figure = CloseFigure(figure, result);
        if (index<points.GetCount()) {
          current = points[index];
        }
      }
      previous = current;
    }
    // The last contour is closed back to its start and added like the others.
    if (contourStart!=null) {
      figure.Add(new PointArraySegment(new float[2]{
contourStart.GetX(),
-contourStart.GetY()
}))
;
    }
    CloseFigure(figure, result);
    // Only the marker left by the final CloseFigure decides the result: if that last figure had no
    // segments, null is returned. The marker is cleared either way.
    bool empty=result.GetMarker()==null;
    result.SetMarker(null);
    if (!empty) {
      return result;
    }
    return null;
  }
  /// <summary>
  /// Marks the figure closed and appends it to the result even when it is empty. The marker is set
  /// non-null only for a non-empty figure. The caller continues with the new, empty figure that is
  /// returned.
  /// </summary>
  private static IEventArgs CloseFigure(IEventArgs figure, PathResult result) {
    figure.SetClosed(true);
    string marker=null;
    if (figure.GetCount()>0L) {
      marker = StringTable.GetString(391525026);
    }
    result.SetMarker(marker);
    result.Add(figure);
    return new IEventArgs();
  }
  /// <summary>
  /// Returns the contour start that was in effect, and records a non-null point as the next start.
  /// A null point leaves the start unchanged.
  /// </summary>
  private PathPoint StartContour(PathPoint point) {
    PathPoint previousStart=contourStart;
    if (point!=null) {
      contourStart = point;
      contourStart.SetContourStart(true);
    }
    return previousStart;
  }
}
internal sealed class ItemListWrapper {
  /// <summary>
  /// The constructor replaces this initial list with the caller's list, so the wrapper shares that
  /// list rather than copying it.
  /// </summary>
  private readonly System.Collections.Generic.List<ListItem> items=new System.Collections.Generic.List<ListItem>();
  internal ItemListWrapper(System.Collections.Generic.List<ListItem> items) {
    this.items = items;
  }
  public ListItem[] GetItemArray() {
    // Each call copies the current items into a new array.
    return items.ToArray();
  }
}
internal sealed class FloatListAttribute : ResolverBase2 {
  internal float[] values;
  public override string Name {
    get {
      return StringTable.GetString(392055814);
    }
  }
  public float[] GetValues() {
    return values;
  }
  public void SetValues(float[] values) {
    this.values = values;
  }
  public override int ParseAttribute(string text) {
    // The first two characters are skipped and the rest is split on a delimiter from the string
    // table. Text of two or fewer characters leaves values unchanged. The result is 0 in every
    // case.
    if (text.Length>2) {
      StringTokenizer tokens=new StringTokenizer(text.Substring(2), StringTable.GetString(392056540));
      values = new float[tokens.CountTokens()];
      int index=0;
      while (tokens.HasMoreTokens()) {
        // Numbers are parsed with the shared resolver culture. A token that is not a number makes
        // float.Parse throw.
        values[index++ ] = float.Parse(tokens.NextToken(), (System.IFormatProvider)ResolverBase2.Culture);
      }
    }
    return 0;
  }
  public override void Apply(IRenderContext context) {
    IGraphicsCanvas canvas=context.GetCompressionState();
    // The stored values, possibly null, are handed to the canvas as its dash pattern.
    canvas.SetDashPattern(false, values);
  }
  public override string ToString() {
    // Output starts with the attribute name. Each value is followed by a comma, the last comma is
    // removed, and a semicolon ends the text. A null array gives the name followed by the
    // semicolon only.
    System.Text.StringBuilder builder=new System.Text.StringBuilder(StringTable.GetString(392055814));
    if (values!=null) {
      foreach (float value in GetValues()) {
        builder.Append(FormatValue(value, null));
        builder.Append(',');
      }
      builder.Remove(builder.Length-1, 1);
    }
    builder.Append(';');
    return builder.ToString();
  }
}
internal sealed class NullableMarker : TypeMarker {
  internal override string GetName() {
    return StringTable.GetString(391535633);
  }
  internal override MarkerKind GetKind() {
    return MarkerKind.Nullable;
  }
}
internal sealed class InHeadInsertionMode : TokenHandler {
  /// <summary>
  /// Whitespace characters go straight into the tree. A false return means the token was rejected
  /// with a parse error and ignored.
  /// </summary>
  public override bool Process(Token token, TreeBuilder builder) {
    if (token.GetKind()==TokenKind.Character && ((Token.CharacterToken)(object)token).IsWhitespace()) {
      builder.Insert((Token.CharacterToken)(object)token);
      return true;
    }
    TokenKind kind=token.GetKind();
    Token.StartTagToken startTag;
    ParsedValue name;
    switch (kind) {
    case TokenKind.Comment:
      builder.Insert((Token.CommentToken)(object)token);
      break;
    // A doctype here is a parse error and is dropped.
    case TokenKind.Doctype:
      builder.ParseError(this);
      return false;
    case TokenKind.StartTag:
      startTag = (Token.StartTagToken)(object)token;
      name = startTag.GetName(builder.NameTable);
      if (ElementNames.Tags.Html.Equals(name)) {
        // An html start tag is handled by the in-body rules, without leaving this mode.
        return TokenHandler.InBody.Process(token, builder);
      }else if (ElementNames.Tags.Base.Equals(name) || ElementNames.Tags.Basefont.Equals(name) || ElementNames.Tags.Bgsound.Equals(name) || ElementNames.Tags.Command.Equals(name) || ElementNames.Tags.Link.Equals(name)) {
        // These elements take no content, so each is inserted and popped at once, and the
        // self-closing flag is acknowledged.
        builder.Insert(startTag);
        builder.PopCurrentNode();
        builder.AcknowledgeSelfClosingFlag();
      }else if (ElementNames.Tags.Meta.Equals(name)) {
        // Meta is inserted and popped like the void elements above, then passed to
        // ProcessMetaElement.
        builder.Insert(startTag);
        builder.PopCurrentNode();
        builder.ProcessMetaElement();
      }else if (ElementNames.Tags.Title.Equals(name)) {
        builder.ParseTextElement(TokenizerState.Rcdata);
      }else if (ElementNames.Tags.Noframes.Equals(name) || ElementNames.Tags.Style.Equals(name)) {
        // Noframes and style switch the tokenizer to raw text, while title above uses RCDATA.
        builder.ParseTextElement(TokenizerState.Rawtext);
      }else if (ElementNames.Tags.Noscript.Equals(name)) {
        // With scripting on, noscript content is raw text. Otherwise the element is inserted and
        // its own insertion mode takes over.
        if (builder.ScriptingEnabled()) {
          builder.ParseTextElement(TokenizerState.Rawtext);
        }else {
          builder.Insert(startTag);
          builder.SetInsertionMode(TokenHandler.InHeadNoscript);
        }
      }else if (ElementNames.Tags.Script.Equals(name)) {
        // The script element is created and flagged as parser-inserted and blocking. In fragment
        // parsing it is also flagged already started. The tokenizer enters script-data state, and
        // the current mode is saved so the text mode can return to it.
        Element2 script = builder.CreateElementForToken(startTag);
        script.Flags.Set(NodeFlags.Flag.ParserInserted);
        script.Flags.Clear(NodeFlags.Flag.NonBlocking);
        if (builder.IsFragmentParsing()) {
          script.Flags.Set(NodeFlags.Flag.AlreadyStarted);
        }
        builder.GetTokenizer().SetState(TokenizerState.ScriptData);
        builder.Insert(script);
        builder.SaveOriginalInsertionMode();
        builder.SetInsertionMode(TokenHandler.Text);
      }else if (ElementNames.Tags.Template.Equals(name)) {
        // Template inserts a marker and clears frameset-ok. The template mode is set both as the
        // current mode and on the template mode stack.
        builder.Insert(startTag);
        builder.InsertMarker();
        builder.SetFramesetOk(false);
        builder.SetInsertionMode(TokenHandler.InTemplate);
        builder.GetTemplateModes().Push(TokenHandler.InTemplate);
      }else if (ElementNames.Tags.Head.Equals(name)) {
        // A second head start tag is a parse error and is ignored.
        builder.ParseError(this);
        return false;
      }else {
        return ProcessAnythingElse(token, builder);
      }
      break;
    case TokenKind.EndTag:
      name = ((Token.TagToken)(object)token).GetName(builder.NameTable);
      if (ElementNames.Tags.Head.Equals(name)) {
        // The head end tag pops the head element and moves on to after-head.
        builder.PopCurrentNode();
        builder.SetInsertionMode(TokenHandler.AfterHead);
      }else if (ElementNames.Tags.Body.Equals(name) || ElementNames.Tags.Html.Equals(name) || ElementNames.Tags.Br.Equals(name)) {
        return ProcessAnythingElse(token, builder);
      }else if (ElementNames.Tags.Template.Equals(name)) {
        // A template end tag with no template on the stack is a parse error and is ignored. Unlike
        // the other errors here, this one returns true.
        if (builder.FindTemplateInStack()==null) {
          builder.ParseError(this);
          return true;
        }
        // Implied end tags are closed, a mismatch is reported, and elements are popped up to the
        // template. Formatting entries are then cleared to the marker, the template mode is
        // popped, and the insertion mode is recomputed.
        builder.GenerateAllImpliedEndTagsThoroughly();
        if (!builder.GetCurrentNode().Is(ElementNames.Tags.Template)) {
          builder.ParseError(this);
        }
        builder.PopUntil(new ParsedValue[]{ElementNames.Tags.Template});
        builder.ClearFormattingToLastMarker();
        builder.GetTemplateModes().Pop();
        builder.ResetInsertionMode(false);
      }else {
        // Any other end tag is ignored with a parse error.
        builder.ParseError(this);
        return false;
      }
      break;
    case TokenKind.Character:
    // Non-whitespace characters, end-of-file and any other token kinds leave the head.
    default:
      return ProcessAnythingElse(token, builder);
    }
    return true;
  }
  public override bool ProcessAnythingElse(Token token, TreeBuilder builder) {
    // Pops the current node (head), switches to after-head and returns the result of reprocessing
    // the same token in that mode.
    builder.PopCurrentNode();
    builder.SetInsertionMode(TokenHandler.AfterHead);
    return builder.Reprocess(token);
  }
}
internal sealed class XPathNodeSetResult : XPathResultBase {
  private readonly System.Xml.XPath.XPathNodeIterator iterator;
  internal XPathNodeSetResult(object value, System.Xml.XPath.XPathResultType resultType, Document3 document) {
    // Only node-set results are accepted. Any other result type goes to Guards.ThrowNotSupported.
    // The as cast leaves the iterator null if the value is not an iterator.
    if (resultType==System.Xml.XPath.XPathResultType.NodeSet) {
      iterator = value as System.Xml.XPath.XPathNodeIterator;
    }else {
      Guards.ThrowNotSupported();
    }
  }
  public override System.Xml.XPath.XPathNodeIterator Iterator {
    get {
      return iterator;
    }
  }
}
internal sealed class CommandExecutor : CommandBase {
  protected override void Execute() {
    CommandArgument argument=(object)GetArgument() as CommandArgument;
    // Raw arguments are written unchanged and no other check is made.
    if (argument.IsRaw()) {
      GetContext().GetWriter().WriteRaw(argument.GetRawText());
      return;
    }
    TextMode mode;
    // Escaped output happens only when the TextMode option is present and equals Escaped. The
    // escaped text is then written with WriteRaw. In every other case the text goes through
    // WriteText.
    if (GetContext().TryGetOption(OutputOption.TextMode, out mode) && mode==TextMode.Escaped) {
      GetContext().GetWriter().WriteRaw(TextEscaper.Escape(argument.GetText()));
      return;
    }
    GetContext().GetWriter().WriteText(argument.GetText());
  }
}
internal sealed class CertificateBundle : Sequence {
  /// <summary>
  /// Set by Parse and read by GetPasswordBytes, so Parse must store it before any decryption.
  /// </summary>
  private string password;
  private System.Collections.Generic.List<System.Security.Cryptography.AsymmetricAlgorithm> privateKeys;
  private System.Security.Cryptography.X509Certificates.X509CertificateCollection certificates;
  /// <summary>
  /// Taken from the first byte of a named element's value, so it holds 0 to 255.
  /// </summary>
  private int iterations;
  public CertificateBundle(byte[] data, string password) : base(data) {
    privateKeys = new System.Collections.Generic.List<System.Security.Cryptography.AsymmetricAlgorithm>();
    certificates = new System.Security.Cryptography.X509Certificates.X509CertificateCollection();
    // Any exception from the built-in parse falls back to the platform loader on the same input,
    // which may add to lists already partly filled.
    try {
      Parse(password);
    }
    catch{
      LoadWithPlatform(data, password);
    }
  }
  public CertificateBundle(System.IO.Stream stream, string password) : base(stream) {
    privateKeys = new System.Collections.Generic.List<System.Security.Cryptography.AsymmetricAlgorithm>();
    certificates = new System.Security.Cryptography.X509Certificates.X509CertificateCollection();
    // Rewinding lets the fallback read the stream from its start if parsing fails.
    if (stream.CanSeek) {
      stream.Seek((long)0, System.IO.SeekOrigin.Begin);
    }
    try {
      Parse(password);
    }
    catch{
      LoadWithPlatform(stream, password);
    }
  }
  public CertificateBundle(string path, string password) : base(path) {
    privateKeys = new System.Collections.Generic.List<System.Security.Cryptography.AsymmetricAlgorithm>();
    certificates = new System.Security.Cryptography.X509Certificates.X509CertificateCollection();
    try {
      Parse(password);
    }
    catch{
      LoadWithPlatform(path, password);
    }
  }
  /// <summary>
  /// Encodes the password as big-endian UTF-16 ending in one two-byte zero. A password that already
  /// ends in a NUL character gets no extra zero. For "ab" the six bytes are 00 61 00 62 00 00. A
  /// null or empty password gives an empty array.
  /// </summary>
  public byte[] GetPasswordBytes() {
    if (password==null || password.Length==0) {
      return new byte[0];
    }
    byte terminator=0;
    if (password[password.Length-1]!=0x0000) {
      terminator = 1;
    }
    byte[] bytes=new byte[(password.Length+terminator)<<1];
    System.Text.Encoding.BigEndianUnicode.GetBytes(password, 0, password.Length, bytes, 0);
    return bytes;
  }
  public System.Collections.Generic.List<System.Security.Cryptography.AsymmetricAlgorithm> GetPrivateKeys() {
    return privateKeys;
  }
  public System.Security.Cryptography.X509Certificates.X509CertificateCollection GetCertificates() {
    return certificates;
  }
  public int GetIterations() {
    return iterations;
  }
  /// <summary>
  /// The bag's first element is an OID that selects how its second element is read. The first OID
  /// checked is skipped, and an unknown OID throws ArgumentException.
  /// </summary>
  private void ReadSafeBag(Sequence bag) {
    Sequence bagValue=bag[1];
    string bagId=bag[0].GetOid();
    if (bagId==StringTable.GetString(391910558)) {
      return;
    }
    if (bagId==StringTable.GetString(391910591)) {
      EncryptedPrivateKeyInfo encryptedKey=new EncryptedPrivateKeyInfo(bagValue.GetValue());
      // The encrypted key is decrypted with the password bytes. The first byte of the decrypted
      // data is then checked: 0x30, the DER SEQUENCE tag, is accepted; 0x02, the INTEGER tag, and
      // any other value throw.
      PrivateKeyInfo keyInfo=new PrivateKeyInfo(encryptedKey.Decrypt(GetPasswordBytes()));
      byte tag=keyInfo.GetData()[0];
      if (tag==0x02) {
        throw new System.Exception(StringTable.GetString(391913203));
      }
      if (tag!=0x030) {
        throw new System.Security.Cryptography.CryptographicException(StringTable.GetString(391912734));
      }
      privateKeys.Add((System.Security.Cryptography.AsymmetricAlgorithm)keyInfo.GetKey());
      return;
    }
    if (bagId==StringTable.GetString(391910620)) {
      // Certificate bags must carry the expected content type. The certificate is built from the
      // first content element's bytes.
      ContentInfo certificateBag=new ContentInfo(bag[1][0]);
      if (certificateBag.GetTypeOid()!=StringTable.GetString(391912210)) {
        throw new System.NotSupportedException(StringTable.GetString(391912758));
      }
      System.Security.Cryptography.X509Certificates.X509Certificate certificate=new System.Security.Cryptography.X509Certificates.X509Certificate(certificateBag.GetContent()[0].GetValue());
      certificates.Add(certificate);
      return;
    }
    throw new System.ArgumentException(StringTable.GetString(391912788));
  }
  private void LoadWithPlatform(byte[] data, string password) {
    System.Security.Cryptography.X509Certificates.X509Certificate2 certificate;
    // Loading into the user key set is tried first. On a CryptographicException, the machine key
    // set is used instead.
    try {
      certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(data, password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.UserKeySet);
    }
    catch (System.Security.Cryptography.CryptographicException) {
      certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(data, password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.MachineKeySet);
    }
    // Revocation is not checked. Every element of the built chain, starting with the loaded
    // certificate itself, is added to the certificate list.
    System.Security.Cryptography.X509Certificates.X509Chain chain=new System.Security.Cryptography.X509Certificates.X509Chain(){ChainPolicy={RevocationMode=System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck, RevocationFlag=System.Security.Cryptography.X509Certificates.X509RevocationFlag.EntireChain}};
    chain.Build(certificate);
    using (System.Security.Cryptography.X509Certificates.X509ChainElementEnumerator enumerator=chain.ChainElements.GetEnumerator()){while (enumerator.MoveNext()) {
      System.Security.Cryptography.X509Certificates.X509ChainElement element=enumerator.Current;
      certificates.Add((System.Security.Cryptography.X509Certificates.X509Certificate)element.Certificate);
    }}
    chain.Dispose();
    if (certificate.HasPrivateKey) {
      privateKeys.Add(certificate.PrivateKey);
    }
  }
  private void LoadWithPlatform(System.IO.Stream stream, string password) {
    // Reads Length bytes from the current position into a new array and passes them to the
    // byte-array loader.
    int length=(int)stream.Length;
    byte[] data=new byte[length];
    stream.Read(data, 0, length);
    LoadWithPlatform(data, password);
  }
  private void LoadWithPlatform(string path, string password) {
    // The file is opened read-only and disposed after loading, even when loading throws.
    System.IO.FileStream stream=new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
    try {
      LoadWithPlatform((System.IO.Stream)stream, password);
    }
    finally{
      ((System.IDisposable)stream).Dispose();
    }
  }
  private void Parse(string password) {
    this.password = password;
    // The outer content type must match an expected identifier. That same identifier later marks
    // plain-data contents.
    iterations = this[StringTable.GetString(391912818)].GetValue()[0];
    if (this[StringTable.GetString(391912843)].GetOid()!=StringTable.GetString(391911103)) {
      throw new System.Exception(StringTable.GetString(391912838));
    }
    ContentInfo authenticatedSafe=new ContentInfo(this[StringTable.GetString(391912871)]);
    int index, bagIndex;
    SafeBagEntry entry;
    int keyIndex;
    Sequence contents=new Sequence(authenticatedSafe.GetContent()[0].GetValue());
    // An authenticated safe with no contents is rejected.
    if (contents.GetCount()==0L) {
      throw new System.Exception(StringTable.GetString(391912892));
    }
    for (index = 0; index<contents.GetCount(); index++ ) {
      ContentInfo contentInfo=new ContentInfo(contents[index]);
      string contentType=contentInfo.GetTypeOid();
      if (contentType==StringTable.GetString(391911103)) {
        // Plain-data contents hold safe bags directly.
        Sequence bags=new Sequence(contentInfo.GetContent()[0].GetValue());
        for (bagIndex = 0; bagIndex<bags.GetCount(); bagIndex++ ) {
          ReadSafeBag(bags[bagIndex]);
        }
      }else if (contentType==StringTable.GetString(391910710)) {
        // Encrypted contents are decrypted with a password-based cipher. The cipher receives the
        // password bytes, the algorithm OID, the first parameter's bytes and the second
        // parameter's integer. The output is then read as a sequence of safe bags.
        entry = new SafeBagEntry(contentInfo.GetContent()[0]);
        PbeCipher cipher=new PbeCipher(GetPasswordBytes(), entry.GetBagValue().GetTypeOid(), entry.GetBagValue().GetContent()[0].GetValue(), entry.GetBagValue().GetContent()[1].GetInteger(), entry.GetBagData());
        Sequence decrypted=new Sequence(cipher.Decrypt());
        for (keyIndex = 0; keyIndex<decrypted.GetCount(); keyIndex++ ) {
          ReadSafeBag(decrypted[keyIndex]);
        }
      }else {
        // Any other content type throws ArgumentException.
        throw new System.ArgumentException(StringTable.GetString(391912942));
      }
    }
  }
}
internal sealed class SafeBagEntry : Sequence {
  private int version;
  private string bagType;
  private AlgorithmIdentifier bagValue;
  private byte[] bagData;
  /// <summary>
  /// Version is the first byte of element 0. Element 1 holds, in order, a type OID, an algorithm
  /// identifier and the data bytes.
  /// </summary>
  public SafeBagEntry(Sequence sequence) : base(sequence) {
    version = sequence[0].GetValue()[0];
    Sequence content=sequence[1];
    bagType = content[0].GetOid();
    bagValue = new AlgorithmIdentifier(content[1]);
    bagData = content[2].GetValue();
  }
  public int GetVersion() {
    return version;
  }
  public string GetBagType() {
    return bagType;
  }
  public AlgorithmIdentifier GetBagValue() {
    return bagValue;
  }
  public byte[] GetBagData() {
    return bagData;
  }
}
[System.Runtime.InteropServices.ComVisible(true)][Export][DomName("SVGMPathElement")][ComVisibleAttribute(CompatibilityLevel.Level3)]internal sealed class SvgMPathElement : IResource, IAnchorElement {
  private readonly LabelConverter href;
  internal SvgMPathElement(ElementContext2 context, Document3 document) : base(context, document) {
    // The converter is bound to this element, with two entries from the string table and no
    // default value. Href reads its current value on each access.
    href = new LabelConverter(this, StringTable.GetString(391559446), (string)null, StringTable.GetString(391353658));
  }
  public StyleValue Href {
    get {
      return href.GetValue();
    }
  }
}
internal sealed class SvgAnimatedLengthBinder : AnimatedPropertyBinder<AngleValue, AngleInput> {
  /// <summary>
  /// Wraps the base value together with the animation function that transforms it.
  /// </summary>
  protected override AngleValue CreateAnimator(AngleInput baseValue, System.Func<AngleInput, AngleInput> animator) {
    return new AngleValue(baseValue, animator);
  }
  protected override void SetValue(AngleInput value) {
    // Copies the string form of the new value into the base value, which then parses it.
    GetValue().BaseVal.ValueAsString = value.ValueAsString;
  }
}
internal sealed class BigIntegerFunctions : BuiltinObjectBase {
  private readonly ModuleScope scope;
  private readonly FunctionObject constructorFunction;
  internal BigIntegerFunctions(EmitContext context, ModuleScope scope, FunctionObject constructorFunction, ObjectPrototype prototype) : base(context, ScriptValueKind.Object, JsValueKind2.BigInt) {
    Prototype = prototype;
    this.scope = scope;
    this.constructorFunction = constructorFunction;
  }
  protected override void RegisterFunctions() {
    // Four prototype properties are registered: constructor, toString, toLocaleString and valueOf.
    // Each descriptor uses the same three flags, true, false and true.
    PropertyTable properties=new PropertyTable(4, false);
    ReferenceKey constructorKey=(ReferenceKey)StringTable.GetString(391864470);
    properties[constructorKey] = new PropertyDescriptor((ValueDefinition)constructorFunction, new bool?(true), new bool?(false), new bool?(true));
    ReferenceKey toStringKey=(ReferenceKey)StringTable.GetString(391863270);
    properties[toStringKey] = new PropertyDescriptor((ValueDefinition)new NativeFunction(GetRealm(), StringTable.GetString(391863270), new System.Func<ValueDefinition, ValueDefinition[], ValueDefinition>(ToStringFunction), 0, PropertyFlags.Configurable), new bool?(true), new bool?(false), new bool?(true));
    ReferenceKey toLocaleStringKey=(ReferenceKey)StringTable.GetString(391863281);
    properties[toLocaleStringKey] = new PropertyDescriptor((ValueDefinition)new NativeFunction(GetRealm(), StringTable.GetString(391863281), new System.Func<ValueDefinition, ValueDefinition[], ValueDefinition>(ToLocaleStringFunction), 0, PropertyFlags.Configurable), new bool?(true), new bool?(false), new bool?(true));
    ReferenceKey valueOfKey=(ReferenceKey)StringTable.GetString(391862346);
    properties[valueOfKey] = new PropertyDescriptor((ValueDefinition)new NativeFunction(GetRealm(), StringTable.GetString(391862346), new System.Func<ValueDefinition, ValueDefinition[], ValueDefinition>((ValueDefinition thisValue, ValueDefinition[] arguments) => {
              // The valueOf function unwraps a BigInt object, returns a primitive BigInt
              // unchanged, and raises a TypeError for anything else.
              BigIntObject wrapper=(object)thisValue as BigIntObject;
              if (wrapper!=null) {
                return wrapper.GetPrimitive();
              }
              if ((object)thisValue is BigIntValue) {
                return thisValue;
              }
              ScriptErrors.ThrowTypeError(scope, null);
              return null;
            }), 0, PropertyFlags.Configurable), new bool?(true), new bool?(false), new bool?(true));
    SetProperties(properties);
    SymbolTable symbols=new SymbolTable(1);
    SymbolKey toStringTag=WellKnownSymbols.ToStringTag;
    // The ToStringTag symbol gets a string value from the table, with its first two flags false.
    symbols[toStringTag] = new PropertyDescriptor((ValueDefinition)StringTable.GetString(390342779), new bool?(false), new bool?(false), new bool?(true));
    SetSymbols(symbols);
  }
  private ValueDefinition ToLocaleStringFunction(ValueDefinition thisValue, ValueDefinition[] arguments) {
    // Primitive and wrapped BigInts are accepted, and anything else raises a TypeError. Formatting
    // uses the same format string as the radix-10 path of ToStringFunction.
    if (!ValueChecks.IsBigInt(thisValue) && !((object)thisValue is BigIntObject)) {
      ScriptErrors.ThrowTypeError(scope, null);
    }
    return (ValueDefinition)Conversions.ToBigInteger(thisValue).ToString(StringTable.GetString(391555460));
  }
  private ValueDefinition ToStringFunction(ValueDefinition thisValue, ValueDefinition[] arguments) {
    BigIntValue value=GetThisBigInt(thisValue);
    ValueDefinition radixArgument=ArgumentHelpers.GetArgument(arguments, 0);
    int radix;
    // An undefined radix defaults to 10. Any other value is converted to an integer and must lie
    // in 2 to 36, or a RangeError is raised.
    if (ValueChecks.IsUndefined(radixArgument)) {
      radix = 10;
    }else {
      radix = (int)Conversions.ToInteger(radixArgument);
    }
    if (radix<2 || radix>36) {
      ScriptErrors.ThrowRangeError(scope, StringTable.GetString(390342885));
    }
    System.Numerics.BigInteger number=value.Value;
    // Zero is returned as a shared string, since the digit loop below would produce nothing for
    // it.
    if (number==System.Numerics.BigInteger.Zero) {
      return ScriptStrings.Zero;
    }
    if (radix==10) {
      return (ValueDefinition)number.ToString(StringTable.GetString(391555460));
    }
    char[] digits;
    System.Text.StringBuilder builder;
    // The magnitude is converted, and a sign prefix is added at the end. Digits come out least
    // significant first and are reversed afterwards: 255 in radix 16 gives remainders 15 and 15,
    // then the loop stops at 0.
    bool negative=number<0L;
    if (negative) {
      number = -number;
    }
    // The pooled builder is leased, and the lease is released when the using block ends, including
    // on return.
    using (StringBuilderPool.Lease lease=StringBuilderPool.Rent()) {
              builder = lease.Builder;
              while (number>0L) {
                int digit=(int)(number%(System.Numerics.BigInteger)radix);
                builder.Append(StringTable.GetString(390344478)[digit]);
                number/=(System.Numerics.BigInteger)radix;
              }
              digits = new char[builder.Length];
              builder.CopyTo(0, digits, 0, digits.Length);
              System.Array.Reverse((System.Array)digits);
              return (ValueDefinition)string.Concat((negative)?StringTable.GetString(391523790):string.Empty, new string(digits));}
  }
  private BigIntValue GetThisBigInt(ValueDefinition thisValue) {
    // A primitive BigInt is returned directly and a wrapper is unwrapped. Anything else raises a
    // TypeError, and BigIntValue.Zero is returned only if that call comes back.
    BigIntValue primitive=(object)thisValue as BigIntValue;
    if (primitive!=null) {
      return primitive;
    }
    BigIntObject wrapper=(object)thisValue as BigIntObject;
    if (wrapper!=null) {
      return wrapper.GetPrimitive();
    }
    ScriptErrors.ThrowTypeError(scope, null);
    return BigIntValue.Zero;
  }
}
internal struct EndpointInfo {
  private readonly string name;
  private readonly string namespaceUri;
  private readonly System.Uri uri;
  private readonly ParseMode options;
  public EndpointInfo(string name, string namespaceUri, System.Uri uri, ParseMode options) {
    this.name = name;
    this.namespaceUri = namespaceUri;
    this.uri = uri;
    this.options = options;
  }
  public string GetName() {
    return name;
  }
  public string GetNamespaceUri() {
    return namespaceUri;
  }
  public System.Uri GetUri() {
    return uri;
  }
  public ParseMode GetOptions() {
    return options;
  }
  /// <summary>
  /// Allows tuple-style deconstruction, for example var (name, ns, uri, options) = info.
  /// </summary>
  public void Deconstruct(out string name, out string namespaceUri, out System.Uri uri, out ParseMode options) {
    name = GetName();
    namespaceUri = GetNamespaceUri();
    uri = GetUri();
    options = GetOptions();
  }
}
