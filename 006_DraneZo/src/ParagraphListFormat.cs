/*
 * Holds the list and indent settings of a paragraph. TryApplySprm fills the list level and the
 * list override from binary property entries. BuildLinkEntries exposes the five values as named
 * entries. WriteListLabel writes the paragraph's list label into an RTF-style container. It
 * chooses a list handler from the catalog, through either the override and level or the
 * paragraph's font style. It then finds the matching list level to get the label text and its
 * indent.
 */
using System;
using System.Collections.Generic;
internal sealed class ParagraphListFormat : IResources
{
  private CounterValue2 listLevel;
  private CounterValue2 listOverride;
  private CounterValue2 leftIndent;
  private CounterValue2 rightIndent;
  private CounterValue2 hangingIndent;
  public CounterValue2 GetListLevel()
  {
    return this.listLevel;
  }
  public void SetListLevel(CounterValue2 value)
  {
    listLevel = value;
  }
  public CounterValue2 GetListOverride()
  {
    return this.listOverride;
  }
  public void SetListOverride(CounterValue2 value)
  {
    listOverride = value;
  }
  public CounterValue2 GetLeftIndent()
  {
    return this.leftIndent;
  }
  public void SetLeftIndent(CounterValue2 value)
  {
    leftIndent = value;
  }
  public CounterValue2 GetRightIndent()
  {
    return this.rightIndent;
  }
  public void SetRightIndent(CounterValue2 value)
  {
    rightIndent = value;
  }
  public CounterValue2 GetHangingIndent()
  {
    return this.hangingIndent;
  }
  public void SetHangingIndent(CounterValue2 value)
  {
    hangingIndent = value;
  }
  /// <summary>
  /// Returns false for any opcode it does not handle, so the caller can pass that entry elsewhere.
  /// The level needs at least one byte and the override needs at least two.
  /// </summary>
  internal bool TryApplySprm(SprmEntry entry)
  {
    bool applied = true;
    SprmOperation operation = (SprmOperation)entry.GetSprm().GetOpcode();
    if (operation == SprmOperation.sprmPIlvl)
    {
      // The level comes from a single byte, so it lies in the range 0 to 255.
      listLevel = new CounterValue2((int)entry.ToBytes()[0]);
    }
    else
    {
      if (operation == SprmOperation.sprmPIlfo)
      {
        listOverride = new CounterValue2((int)BitConverter.ToUInt16(entry.ToBytes(), 0));
      }
      else
      {
        applied = false;
      }
    }

    return applied;
  }
  public ItemDescriptor2[] BuildEntries()
  {
    return new ItemDescriptor2[0];
  }
  public ItemDescriptor4[] BuildLinkEntries()
  {
    // The five entries keep a fixed order, and an unset field becomes a null resource, not a
    // missing entry.
    List<ItemDescriptor4> entries = new List<ItemDescriptor4>();
    entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719097), (IResources)this.listLevel));
    entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718878), (IResources)this.listOverride));
    entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716327), StringDecoder2.GetString(1580719090), (IResources)this.leftIndent));
    entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716327), StringDecoder2.GetString(1580697201), (IResources)this.rightIndent));
    entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718986), StringDecoder2.GetString(1580719004), (IResources)this.hangingIndent));
    ItemDescriptor4[] result = entries.ToArray();
    return result;
  }
  /// <summary>
  /// Writes the paragraph's list label; without listOverride and listLevel the label block writes
  /// an empty label at the default indent.
  /// </summary>
  internal void WriteListLabel(RtfContainer container, StyleCatalog2 catalog, ParagraphProperties2 properties)
  {
    RtfContainer paragraph = new RtfContainer(StringDecoder2.GetString(1580719023));
    container.AddHost((ReadableTag)paragraph);
    StyleDefinition style = null;
    // The style counts only when its name is a table-format key, it has kind 0, and it has
    // numbering.
    if (properties.GetFontInfo() != null)
    {
      if (catalog.GetTableFormats().ContainsKey(properties.GetFontInfo().GetName()))
      {
        style = (StyleDefinition)catalog.GetTableFormats()[properties.GetFontInfo().GetName()];
      }

      if (style != null && style.GetKind() == 0 && style.GetNumbering() != null)
      {
        if (style.GetNumbering().GetListStyle() != null)
        {
          style.GetNumbering().GetListStyle().ApplyTo(paragraph, catalog);
        }

        if (style.GetNumbering().GetIndent() != null)
        {
          // The numbering indent is halved before it is written, so an amount of 720 is written as
          // 360.
          paragraph.AddItem(new TextDefaults(StringDecoder2.GetString(1580726158), NumberText.FormatFloat((float)style.GetNumbering().GetIndent().GetAmount() / 2f)));
        }
      }
    }

    if (properties.GetSectionInfo() != null)
    {
      properties.GetSectionInfo().WriteTo(paragraph, catalog);
    }

    // Both values must be set; the override value is the catalog key for the handler, and the
    // level is passed to it.
    if ((this.listOverride != null && this.listLevel != null))
    {
      ChainedHandler handler = (ChainedHandler)catalog.GetTableFormats()[this.listOverride.GetValue()];
      handler.Dispatch(paragraph, catalog, this.listLevel.GetValue());
    }
    else
    {
      if (properties.GetFontInfo() != null)
      {
        string[] names = ParagraphWriter.ResolveFontNames(catalog.GetStylesByName()[properties.GetFontInfo().GetName()], properties, catalog);
        ChainedHandler listHandler = (ChainedHandler)catalog.GetTableFormats()[names[0]];
        int level = -1;
        // The loop does not stop early, so when several levels match names[1] the last one wins;
        // when none match, -1 is dispatched.
        foreach (ListLevelProperties candidate in catalog.GetListInstances()[listHandler.GetIndexSource().GetValue()].GetLevels())
        {
          if (candidate.GetShading().GetName() == names[1])
          {
            level = candidate.GetLevel().GetValue();
          }
        }

        listHandler.Dispatch(paragraph, catalog, level);
      }
    }

    paragraph.AddItem(new TextDefaults(StringDecoder2.GetString(1580718091), StringDecoder2.GetString(1580699386)));
    string labelText = string.Empty;
    // The label starts empty at 36 points and keeps these values unless an override level supplies
    // others.
    float indent = 36f;
    {
      // The handler is looked up again here and only for the override path; the font-style path
      // above leaves it null.
      var overrideHandler = this.GetListOverride() != null && this.GetListLevel() != null ? (ChainedHandler)catalog.GetTableFormats()[this.GetListOverride().GetValue()] : null;
      ListLevelProperties levelProperties = null;
      if (overrideHandler != null)
      foreach (var candidate in catalog.GetListInstances()[overrideHandler.GetIndexSource().GetValue()].GetLevels())
      {
        if (candidate.GetLevel().GetValue() == this.GetListLevel().GetValue())
        {
          levelProperties = candidate;
          break;
        }
      }

      labelText = levelProperties != null ? levelProperties.GetParagraph().GetText() : string.Empty;
      bool found = false;
      if ((levelProperties != null && levelProperties.GetFrame() != null && levelProperties.GetFrame().GetTabStops() != null && levelProperties.GetFrame().GetTabStops().Length != 0))
      {
        // A tab stop with List justification takes priority; the row indentation is used only when
        // no such tab stop exists.
        foreach (TabStop tabStop in levelProperties.GetFrame().GetTabStops())
        {
          if (tabStop.GetJustification() == TabStop.WtabJCValue.List)
          {
            indent = tabStop.GetShading().ToPoints();
            found = true;
            break;
          }
        }
      }

      if ((!found && levelProperties != null && levelProperties.GetFrame() != null && levelProperties.GetFrame().GetRowInfo() != null && levelProperties.GetFrame().GetRowInfo().GetIndentation() != null))
      {
        indent = levelProperties.GetFrame().GetRowInfo().GetIndentation().ToPoints();
      }

      // The written indent is 18 points less than the resolved one, so a list tab stop at 54
      // points writes 36.
      paragraph.AddItem(new TextDefaults(StringDecoder2.GetString(1580718191), NumberText.FormatFloatTagged(indent - 18f)));
      RtfContainer span = new RtfContainer(StringDecoder2.GetString(1580696413));
      foreach (ItemDescriptor2 entry in paragraph.BuildEntries())
      {
        // The label text is encoded at most once, and only when the paragraph already holds an
        // entry with this title and description.
        if ((entry.Title() == StringDecoder2.GetString(1580726268) && entry.Description() == StringDecoder2.GetString(1580719029)))
        {
          labelText = PayloadCodec2.EncodeText(labelText, StringDecoder2.GetString(1580718664));
          break;
        }
      }

      ((ReadableTag)span).SetValue(labelText);
      paragraph.AddHost((ReadableTag)span);
    }
  }
}
