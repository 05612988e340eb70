/*
 * Base action that walks its child list from a resumable position, giving each child its own
 * arguments, and can jump back to a recorded position.
 */
using System.Collections;

internal abstract class EntryActionBase : ActionBase3
{
  private ArrayList savedItems;
  public DataNode Target;
  private int priority;
  private int index;
  public string label = string.Empty;

  public EntryActionBase(ActionBase3 parent, AttributeMap attributes, string name)
    : base(parent, attributes, name)
  {
    this.priority = 2;
    string.Equals(parent.__n515fe23f9c07c9aa8e58173e(), StringTable5.Lookup(-844729587));
  }

  public virtual int ProcessEntries(ChangeArgs args, ProcessOptions options)
  {
    // A start index of -1 is treated as 0, so a fresh walk covers every child.
    if (this.bnfc == -1)
      this.bnfc = 0;
    Size2 size = (Size2) args;
    int count = this.bney.Count;
    for (int element = this.bnfc; element < count; ++element)
    {
      ActionBase3 child = (ActionBase3) this.bney[element];
      if (size.__n8e907735aa36205b94a2b1af(child))
      {
        size.__na357147374499982c27f0e10();
        this.__na73b63cb1f97190370c7a8ea((object) this.savedItems);
        // After savedItems is passed back to the helper, the loop variable is set to the recorded
        // start minus one, so the ++ resumes the walk at bnfc.
        element = this.bnfc - 1;
      }
      else
      {
        ChangeArgs childArgs = size.__n5396351903f3486c300cbd38(child);
        if (size.__n4247f0f49fc8d56c635c139c())
        {
          // Records this child as the jump-back point, together with the list the helper returns,
          // for the branch above to use.
          this.bnfc = element;
          this.savedItems = this.__ne5b842b293f10db35491fa27(new ArrayList());
        }
        this.SetIndex(childArgs.GetIndex());
        child.Accept(childArgs);
      }
    }
    return this.priority;
  }

  public virtual void SetIndex(int value) => this.index = value;

  public override bool IsEnabled() => true;

  public override int GetIndex() => this.index;

  public virtual string GetLabel() => this.label;

  public virtual int GetPriority() => this.priority;

  public override void Accept(ChangeArgs args) => this.ProcessEntries(args, (ProcessOptions) null);
}
