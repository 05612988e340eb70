/*
 * Abstract base whose subclasses return a description string and decide whether they accept a
 * named-object collection with its document.
 */
using DraneZo.Text;

internal abstract class FormatHandler  {
  public abstract string Describe (                                      ) ; 
  public abstract bool Accepts ( INamedObjectCollection objects, IPdfDocument document                          ) ; 
}
