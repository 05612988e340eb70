/*
 * Holds a title and a linked Range2 for serializable elements whose concrete subclasses take part
 * in visiting through Accept.
 */
using System;

[Serializable]
internal abstract class ElementBase5 {
 private string title;
 protected Range2 linkedTarget;
 public abstract void Accept(IElementVisitor visitor);
 public ElementBase5() {
  // GetTitle returns an empty string rather than null until SetTitle is called.
  SetTitle(string.Empty);
 }
 public string GetTitle() {
  string result = title;
  return result;
 }
 public void SetTitle(string value) {
  title = value;
 }
 public Range2 GetLinkedTarget() {
  Range2 result = linkedTarget;
  return result;
 }
 public void SetLinkedTarget(Range2 value) {
  linkedTarget = value;
 }
}
