/// <summary>
/// A PropertyValue built with 10 that holds a string; the object accessors box and cast that
/// string, and CopyFrom and Clone carry both the text and the jyr value.
/// </summary>
internal sealed class StringValueItem : PropertyValue {

  #region フィールド
  private string text;
  #endregion

  #region 構築
  public StringValueItem() : base(10) {
  }
  #endregion

  #region プロパティ

  public string Text() {
    return text;
  }

  public void Text(string e) {
    text = e;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetValue5() {
    return Text();
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override void SetValue3(object e) {
    // Throws InvalidCastException for a non-string argument; null is accepted.
    Text((string)e);
  }
  #endregion

  #region インターフェイスの実装
  public override PropertyValue CopyFrom(PropertyValue e) {
    // jys runs before the switch, so an unsupported jyq value throws ArgumentOutOfRangeException
    // after that value has already been copied.
    this.jys(e.jyr());

    int f;
    switch (f = e.jyq()) {
      case 10: {
          this.Text(((StringValueItem)e).Text());
        }
          break;
      case 7: {
          this.Text((string)((ObjectCarrier)e).GetPayload());
        }
          break;
      default: {
          throw new System.ArgumentOutOfRangeException();
        }
    }

    return this;
  }
  #endregion

  #region オーバーライド
  public override PropertyValue Clone() {
    StringValueItem result = new StringValueItem();

    result.Text(text);
    result.jys(this.jyr());

    return result;
  }
  #endregion
}
