/*
 * Captures and restores the session state of an EvalStack, keyed by a tick count. Capture records
 * the enabled and busy flags plus a layout copy of seven session sections, the optional one only
 * when it exists. Apply(stack, fallback) merges those copies back into the live sections, repairs
 * nested sections, and then restores the flags. Serialization and Clone carry only the ticks, so
 * such copies hold no sections and take them from the fallback snapshot when applied. Equality and
 * hashing use only the ticks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ModelSnapshot : AttributeBase, ISerializable
{
    private bool enabled = true;
    private long ticks;
    private ConfigSection firstSection;
    private ConfigSection secondSection;
    private ConfigSection thirdSection;
    private ConfigSection fourthSection;
    private ConfigSection fifthSection;
    /// <summary>
    /// Stays null when the session had no such section at capture time, and Apply then skips it.
    /// </summary>
    private ConfigSection optionalSection;
    private ConfigSection lastSection;
    private bool locked;

    public ModelSnapshot()
      : base(StringTable5.Lookup(-844994327), true)
    {
    }

    /// <summary>
    /// Only the ticks are read back; every section field stays null until Capture or CopyStateFrom
    /// fills it.
    /// </summary>
    public ModelSnapshot(SerializationInfo info, StreamingContext context)
      : base(StringTable5.Lookup(-844994327), true)
    {
      this.ticks = (long) info.GetValue(StringTable5.Lookup(-845007393), typeof (long));
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context) => info.AddValue(StringTable5.Lookup(-845007393), (object) this.ticks, typeof (long));

    private void CopyStateFrom(ModelSnapshot other)
    {
      // A null fallback is an error only on this path, where this snapshot has no sections of its
      // own; the message carries this snapshot's ticks.
      if (other == null)
        throw new MessageException(StringTable5.Lookup(-845022631) + this.ticks.ToString());
      // These are reference assignments, so both snapshots share the same section objects.
      this.firstSection = other.firstSection;
      this.secondSection = other.secondSection;
      this.thirdSection = other.thirdSection;
      this.fourthSection = other.fourthSection;
      this.fifthSection = other.fifthSection;
      this.optionalSection = other.optionalSection;
      this.lastSection = other.lastSection;
      this.enabled = other.enabled;
      this.locked = other.locked;
    }

    public override bool Apply(EvalStack stack)
    {
      // Evaluating the snapshot pushes this instance itself, not a copy, and always succeeds.
      stack.Push((DocumentItem) this);
      return true;
    }

    internal void Capture(EvalStack stack, long ticks)
    {
      this.ticks = ticks;
      this.enabled = stack.IsEnabled();
      this.locked = stack.IsBusy();
      this.firstSection = (ConfigSection) stack.GetSessionState().__nbdf17a0e1de9239a926f9bb1().CreateLayout(false);
      this.secondSection = (ConfigSection) stack.GetSessionState().__nb052d4441d76fe1a345a789d().CreateLayout(false);
      this.thirdSection = (ConfigSection) stack.GetSessionState().__nb50b6d198a85837a70a1b4d6().CreateLayout(false);
      this.fourthSection = (ConfigSection) stack.GetSessionState().__ndc28a87b84178711cb7f8680().CreateLayout(true);
      this.fifthSection = (ConfigSection) stack.GetSessionState().__ned47ecc67e05abbe65a901a6().CreateLayout(false);
      // The optional section is captured only when the session currently has one.
      if (stack.GetSessionState().__n98aa3c2187e334af6ad24860() != null)
        this.optionalSection = (ConfigSection) stack.GetSessionState().__n98aa3c2187e334af6ad24860().CreateLayout(true);
      this.lastSection = (ConfigSection) stack.GetSessionState().__n617ba44f0acc34002ce97996().CreateLayout(false);
    }

    internal void Apply(EvalStack stack, ModelSnapshot fallback)
    {
      // A null firstSection marks a snapshot that never ran Capture, such as one from
      // deserialization or Clone, so all its state is first taken from the fallback.
      if (this.firstSection == null)
        this.CopyStateFrom(fallback);
      this.MergeSection(stack.GetSessionState().__nbdf17a0e1de9239a926f9bb1(), this.firstSection);
      this.MergeSection(stack.GetSessionState().__nb052d4441d76fe1a345a789d(), this.secondSection);
      this.MergeSection(stack.GetSessionState().__nb50b6d198a85837a70a1b4d6(), this.thirdSection);
      this.MergeSection(stack.GetSessionState().__ndc28a87b84178711cb7f8680(), this.fourthSection);
      this.MergeSection(stack.GetSessionState().__ned47ecc67e05abbe65a901a6(), this.fifthSection);
      if (this.optionalSection != null)
        this.MergeSection(stack.GetSessionState().__n98aa3c2187e334af6ad24860(), this.optionalSection);
      this.MergeSection(stack.GetSessionState().__n617ba44f0acc34002ce97996(), this.lastSection);
      this.RestoreNestedSections(stack);
      // The flags are restored last, after every section merge and the nested repair.
      stack.SetEnabled(this.enabled);
      stack.SetBusy(this.locked);
    }

    private void RestoreNestedSections(EvalStack stack)
    {
      stack.GetSessionState().__ndc28a87b84178711cb7f8680();
      // Items from index 3 upward are cast to ConfigSection, so any other item type there throws
      // InvalidCastException; with Size of 3 or less the loop does nothing.
      for (int index = 3; index < stack.GetSessionState().Size; ++index)
      {
        ConfigSection section = (ConfigSection) stack.GetSessionState().ItemAt(index);
        this.FixSelfReference(section, stack);
      }
    }

    private void FixSelfReference(ConfigSection section, EvalStack stack)
    {
      // Only the first entry whose value equals the section is handled. If that value already
      // shares the section's Entries, it is left alone. Otherwise it is replaced by a clone of the
      // section that carries the value's Label. Breaking right after the write stops the
      // enumeration before the changed collection is advanced.
      foreach (DocumentItem key in (IEnumerable<DocumentItem>) section.Entries.brwa())
      {
        DocumentItem value = section.Entries[key];
        if (value is ConfigSection && section.Equals((object) (ConfigSection) value))
        {
          if (section.Entries == ((ConfigSection) value).Entries)
            break;
          ConfigSection copy = (ConfigSection) section.Clone();
          copy.Label = ((ConfigSection) value).Label;
          section.Entries[key] = (DocumentItem) copy;
          break;
        }
      }
    }

    private void MergeSection(ConfigSection current, ConfigSection saved)
    {
      // Keys are gathered first and changes are applied after the loop, so current is not modified
      // while its entries are being enumerated. Example: current {a: x, b: clean builder y} and
      // saved {b: y2} remove a and set b back to y2. Keys found only in saved are not added.
      IList<DocumentItem> missingKeys = (IList<DocumentItem>) new List<DocumentItem>();
      IList<DocumentItem> changedKeys = (IList<DocumentItem>) new List<DocumentItem>();
      IList<DocumentItem> savedValues = (IList<DocumentItem>) new List<DocumentItem>();
      foreach (KeyValuePair<DocumentItem, DocumentItem> keyValuePair in current.GetEntries())
      {
        DocumentItem key = keyValuePair.Key;
        DocumentItem value = keyValuePair.Value;
        DocumentItem savedValue = saved.GetEntry(key);
        if (savedValue == null)
        {
          missingKeys.Add(key);
        }
        else
        {
          // Only ILayoutBuilder2 values that are not dirty and are not TextSegment6 or FontMap are
          // reverted; every other value keeps its current state.
          if (value is ILayoutBuilder2)
          {
            ILayoutBuilder2 builder = (ILayoutBuilder2) value;
            if (!builder.IsDirty() && !(builder is TextSegment6) && !(builder is FontMap))
            {
              changedKeys.Add(key);
              savedValues.Add(savedValue);
            }
          }
        }
      }
      this.RemoveEntries(current, missingKeys);
      this.RestoreEntries(current, changedKeys, savedValues);
    }

    private void RemoveEntries(ConfigSection section, IList<DocumentItem> keys)
    {
      foreach (DocumentItem key in (IEnumerable<DocumentItem>) keys)
      {
        section.RemoveEntry(key);
      }
    }

    private void RestoreEntries(ConfigSection section, IList<DocumentItem> keys, IList<DocumentItem> values)
    {
      for (int index = 0; index < keys.Count; ++index)
      {
        DocumentItem item = values[index];
        // Hidden items are restored through __na2c85ecaf4a6ce324d792908 with their details,
        // instead of being stored directly.
        if (item != null && item.IsHidden())
          section.__na2c85ecaf4a6ce324d792908(keys[index], item.GetDetails());
        else
          section.SetEntry(keys[index], item);
      }
    }

    public long GetTicks() => this.ticks;

    public bool IsLocked() => this.locked;

    public override string GetName() => StringTable5.Lookup(-845022700);

    public override int GetHashCode() => this.ticks.GetHashCode();

    public override bool Equals(object obj) => obj is ModelSnapshot other && this.ticks == other.ticks;

    /// <summary>
    /// The clone carries only the ticks, which is all Equals compares, so it equals the original
    /// yet holds no sections.
    /// </summary>
    public override object Clone()
    {
      ModelSnapshot snapshot = new ModelSnapshot();
      snapshot.ticks = this.ticks;
      return (object) snapshot;
    }

    public override DocumentItem Copy() => (DocumentItem) (ModelSnapshot) this.Clone();

    public override string GetKind() => this.ToString();

    public override string ToString() => StringTable5.Lookup(-844955915) + (object) this.Label + StringTable5.Lookup(-844955915);
}
