/*
 * Builds a settings node holding a level and optional header and footer channel states, either
 * from an attribute map or from a single numeric value.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Runtime.CompilerServices;

internal sealed class TemplateSettings : VersionedNode
  {
    private int level;
    private IChannelState header;
    private IChannelState footer;

    public TemplateSettings(IStreamObject source, ITreeNode parent)
      : base(source, parent, NodeKind12.None)
    {
      INamedValueMap attributes = source.GetAttributes();
      // Each key is optional: a missing level stays 0, and a missing header or footer stays null.
      // The level's text goes through Convert.ToInt32, which throws FormatException for
      // non-numeric text.
      if (attributes.ContainsKey(StringDecoder2.DecodeString(1581149149)))
        this.level = Convert.ToInt32(attributes[StringDecoder2.DecodeString(1581149149)].ToString());
      if (attributes.ContainsKey(StringDecoder2.DecodeString(1581031755)))
        this.header = attributes[StringDecoder2.DecodeString(1581031755)].GetWav();
      if (!attributes.ContainsKey(StringDecoder2.DecodeString(1580926839)))
        return;
      this.footer = attributes[StringDecoder2.DecodeString(1580926839)].GetWav();
    }

    public TemplateSettings(INumericValue source, ITreeNode parent)
      : base(source, parent, NodeKind12.None)
    {
      // Only the level is set here; header and footer stay null.
      this.level = source.IntValue();
    }

    public int GetLevel() => this.level;

    public IChannelState GetHeader() => this.header;

    public IChannelState GetFooter() => this.footer;
  }
