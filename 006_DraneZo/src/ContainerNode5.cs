/*
 * Holds an ordered, changeable list of style rules behind the rule-list contract, and enumeration,
 * insertion and removal go straight to the inner List. Its text form comes from StyleSerializer,
 * and GetContractType reports it as ICssRuleList.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ContainerNode5 : ObservableModel, ICssRuleList, IEnumerable<ICssRule>, IEnumerable
{
  private List<ICssRule> rules = new List<ICssRule>();

  public ContainerNode5()
  {
  }

  public int Length
  {
    get
    {
      return this.rules.Count;
    }
  }

  public ICssRule this[int index]
  {
    get
    {
      // An index out of range, including any index on an empty list, returns null instead of
      // throwing.
      if (index < 0 || index > this.rules.Count - 1)
        return null;
      return this.rules[index];
    }
  }

  public IEnumerator<ICssRule> GetEnumerator()
  {
    return this.rules.GetEnumerator();
  }

  IEnumerator IEnumerable.GetEnumerator()
  {
    return this.GetEnumerator();
  }

  public void Clear()
  {
    this.rules.Clear();
  }

  public void Add(ICssRule value)
  {
    this.rules.Add(value);
  }

  public void Insert(int index, ICssRule value)
  {
    // Unlike the indexer, an invalid index here throws from List.
    this.rules.Insert(index, value);
  }

  public void RemoveAt(int index)
  {
    this.rules.RemoveAt(index);
  }

  public void Remove(ICssRule value)
  {
    this.rules.Remove(value as RuleItem);
  }

  public override string ToString()
  {
    return StyleSerializer.Serialize((ICssRuleList) this);
  }

  public override System.Type GetContractType()
  {
    return typeof (ICssRuleList);
  }
}
