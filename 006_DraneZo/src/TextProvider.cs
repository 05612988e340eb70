/*
 * Abstract base storing a text field that GetText returns unless a subclass overrides it.
 */
#pragma warning disable

#nullable disable
internal abstract class TextProvider : ContentBase2
{
  public string Text;

  public virtual string GetText()
  {
    return this.Text;
  }

  public abstract string BuildText(bool option1, bool option2, bool option3);

  public abstract void Reset();
}
