/*
 * Wraps a single content object, taken from one of several input kinds, and Open delegates to it.
 * GetInstance turns arbitrary content into a Decoder2 by trying, in order: an existing Decoder2, a
 * byte stream source, a cell range expression matching column 0, a BodyBlock, and a BinaryObject.
 * It returns null when none fits. ByteReader and BodyBlock inputs are stored inside a TaggedObject
 * with tag 0 and a false flag, which is the form GetKeyIdentifier looks for first.
 */
using System;

internal sealed class Decoder2 : WritableContent, IAsn1Choice {
  private readonly WritableContent content;

  public Decoder2(ByteStreamSource source) {
    content = source ?? throw new ArgumentNullException(StringTable.GetString(-301989772));
  }

  public Decoder2(ByteReader reader) {
    content = new TaggedObject(false, 0, reader);
  }

  [Obsolete("Use constructor taking a 'SubjectKeyIdentifier' instead")]
  public Decoder2(BodyBlock block) {
    content = new TaggedObject(false, 0, block);
  }

  [Obsolete("Will be removed")]
  public Decoder2(BinaryObject binaryObject) {
    content = binaryObject ?? throw new ArgumentNullException(StringTable.GetString(-301989791));
  }

  /// <summary>
  /// The first matching test wins. For example, content that ByteStreamSource.FromObject accepts is
  /// never treated as a BodyBlock. Null input throws instead of returning null.
  /// </summary>
  public static Decoder2? GetInstance(WritableContent source) {
    if (source == null) {
      throw new ArgumentNullException(StringTable.GetString(-301989794));
    }
    Decoder2? decoder = source as Decoder2;
    if (decoder != null) {
      return decoder;
    }
    ByteStreamSource? streamSource = ByteStreamSource.FromObject(source);
    if (streamSource != null) {
      return new Decoder2(streamSource);
    }
    CellRangeExpression expression = CellRangeExpression.FromSourceStrict(source);
    if (expression != null && expression.MatchesColumn(0)) {
      return new Decoder2(ByteReader.FromExpression(expression, false));
    }
    BodyBlock? block = source as BodyBlock;
    if (block != null) {
      return new Decoder2(block);
    }
    BinaryObject? binaryObject = source as BinaryObject;
    if (binaryObject != null) {
      return new Decoder2(binaryObject);
    }
    return null;
  }

  public bool IsSequenceEncoded() {
    return content is CellRangeExpression;
  }

  /// <summary>
  /// First tries to read tag 0 of the content as a BodyBlock. Otherwise it falls back to
  /// ByteStreamSource.FromObject, whose result may be null.
  /// </summary>
  public WritableContent GetKeyIdentifier() {
    BodyBlock block;
    if (Helper.TryGetTagged<bool, BodyBlock>(content, 0, false, out block, BodyBlock.FromExpression)) {
      return block;
    }
    return ByteStreamSource.FromObject(content);
  }

  public override BinaryObject Open() {
    return content.Open();
  }
}
