/*
 * Models an audio element whose source is either a plain URL string or embedded audio data held as
 * an Mp3Audio object, plus four boolean flags kept in fields. FromAttributes turns a src data URL
 * into an Mp3Audio and turns the presence of the flag attributes into booleans, copying every
 * other attribute unchanged. WriteMarkup reverses this before serialization, rebuilding src from
 * whichever source is set and rewriting the flag attributes. Clone copies the URL, the flags and
 * the other attributes.
 */
using System;
using GalnoRas.Editor.Formats;
using GalnoRas.Editor.HtmlCss.Resources.Audio;
using Resources = GalnoRas.Editor.HtmlCss.Resources;

internal sealed class AudioElement : Element3 {
  private bool autoplay;
  private bool controls;
  private bool loop;
  private bool muted;
  private string source;
  private Mp3Audio audio;

  public override string TagName { get { return Resources.Strings.TagNames.Audio; } }

  /// <summary>
  /// Showing controls makes the element interactive, so the Interactive flag is added only when
  /// controls is true.
  /// </summary>
  public override ElementCategory Category {
    get { return this.controls ? ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Embedded | ElementCategory.Interactive
                               : ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Embedded; }
  }

  public override HtmlNode Clone() {
    AudioElement clone = new AudioElement();
    clone.autoplay  = this.autoplay;
    clone.controls  = this.controls;
    clone.loop      = this.loop;
    clone.muted     = this.muted;
    clone.source    = this.source;
    // Src and the flag attributes are excluded because WriteMarkup regenerates them from the
    // fields.
    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), new string[] { Resources.Strings.AttributeNames.Src, Resources.Strings.AttributeNames.Autoplay,
               Resources.Strings.AttributeNames.Controls, Resources.Strings.AttributeNames.Loop, Resources.Strings.AttributeNames.Muted });

    return clone;
  }

  protected internal override void WriteMarkup(ISerializationOptions writer) {
    string source;

    // Embedded audio wins over the URL, and with no audio src is the URL or an empty string. With
    // audio, src is a data URL built from the MIME code and the encoded content. When the writer
    // discards embedded data, src is instead the file name, prefixed with UrlBase when one is set.
    if (this.audio == null) {
      if (StringHelpers.IsBlank(this.source)) {
        source = string.Empty;
      } else {
        source = this.source;
      }
    } else if (!writer.DiscardImageData()) {
      source = string.Format(Consts.DataUrlString, this.audio.Type.MimeCode, this.audio.TextContent);
    } else {
      source = (writer.UrlBase == null) ? this.audio.FilenameWithExtension : (writer.UrlBase + this.audio.FilenameWithExtension);
    }

    this.Attributes.SetAttribute(Resources.Strings.AttributeNames.Src, source);

    // A flag is written when it is true or when the attribute already exists, so an existing
    // attribute is replaced with the current value rather than left stale.
    if (this.Attributes.Contains(Resources.Strings.AttributeNames.Autoplay) || this.autoplay) {
      this.Attributes.ReplaceAttribute(new ListStyleName(Resources.Strings.AttributeNames.Autoplay, this.autoplay));
    }

    if (this.Attributes.Contains(Resources.Strings.AttributeNames.Controls) || this.controls) {
      this.Attributes.ReplaceAttribute(new ListStyleName(Resources.Strings.AttributeNames.Controls, this.controls));
    }

    if (this.Attributes.Contains(Resources.Strings.AttributeNames.Loop) || this.loop) {
      this.Attributes.ReplaceAttribute(new ListStyleName(Resources.Strings.AttributeNames.Loop, this.loop));
    }

    if (this.Attributes.Contains(Resources.Strings.AttributeNames.Muted) || this.muted) {
      this.Attributes.ReplaceAttribute(new ListStyleName(Resources.Strings.AttributeNames.Muted, this.muted));
    }
  }

  protected internal override void PrependText<T>(T data) {
    if (ValueValidator2.IsNull(data)) {
      throw new ArgumentNullException(Resources.Strings.Exceptions.AudioContentParam);
    }

    HtmlNode node = data as HtmlNode;
    // An audio or media element may not be placed inside an audio element.
    if (node.TagName == Resources.Strings.TagNames.Audio || node.TagName == Resources.Strings.TagNames.Media) {
        throw new ArgumentException(Resources.Strings.Exceptions.AudioOrArgumentError, Resources.Strings.ParamNames.AudioContent);
    }
  }

  public bool GetAutoplay() {
    return this.autoplay;
  }

  public void SetAutoplay(bool value) {
    this.autoplay = value;
  }

  public bool GetControls() {
    return this.controls;
  }

  public void SetControls(bool value) {
    this.controls = value;
  }

  public bool GetLoop() {
    return this.loop;
  }

  public void SetLoop(bool value) {
    this.loop = value;
  }

  public bool GetMuted() {
    return this.muted;
  }

  public void SetMuted(bool value) {
    this.muted = value;
  }

  public string GetSource() {
    return this.source;
  }

  /// <summary>
  /// Blank input is stored as null, so WriteMarkup writes an empty src for it.
  /// </summary>
  public void SetSource(string value) {
    if (StringHelpers.IsBlank(value)) {
      this.source = null;
      return;
    }
    this.source = value;
  }

  public Mp3Audio GetAudio() {
    return this.audio;
  }

  public void SetAudio(Mp3Audio value) {
    this.audio = value;
  }

  internal static AudioElement FromAttributes(AttributeCollection value) {
    AudioElement result = new AudioElement();
    if (CollectionHelpers.IsEmpty<INamedValue>(value)) {
      return result;
    }

    string urlValue = value.GetAttributeValue(Resources.Strings.AttributeNames.Src);
    if (!StringHelpers.IsBlank(urlValue)) {
      // When ExtractUrl returns null, the data URL is kept as a plain source string. Otherwise its
      // result is written into a memory stream by WriteBase64 and wrapped in an Mp3Audio named
      // with a fresh GUID.
      if (urlValue.StartsWith(Consts.DataScheme, StringComparison.OrdinalIgnoreCase)) {
        string encoded = Base64Images.ExtractUrl(urlValue);
        if (encoded == null) {
          result.source = urlValue;
        } else {
          System.IO.MemoryStream stream = new System.IO.MemoryStream();
          Base64Images.WriteBase64(encoded, stream, true);
          Guid temp = Guid.NewGuid();
          Mp3Audio audio = new Mp3Audio(temp.ToString(), stream);
          result.audio = audio;
        }
      } else {
        result.source = urlValue;
      }
    }

    // Flags depend only on whether the attribute is present, so an attribute written with any
    // value, even "false", sets its flag to true.
    result.autoplay = value.Contains(Resources.Strings.AttributeNames.Autoplay);
    result.controls = value.Contains(Resources.Strings.AttributeNames.Controls);
    result.loop     = value.Contains(Resources.Strings.AttributeNames.Loop);
    result.muted    = value.Contains(Resources.Strings.AttributeNames.Muted);

    AttributeCollection.CopyAttributesExcept(value, result.GetAttributes(), new string[] { Resources.Strings.AttributeNames.Src, Resources.Strings.AttributeNames.Autoplay,
                 Resources.Strings.AttributeNames.Controls, Resources.Strings.AttributeNames.Loop, Resources.Strings.AttributeNames.Muted });
    return result;
  }
}
