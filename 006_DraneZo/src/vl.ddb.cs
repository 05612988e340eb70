using System;
using System.Text;

/// <summary>
/// Represents base element that collects text into runs
/// </summary>
internal abstract class TextRunBuilder : BindingContext
{
    #region Private Fields

    /// <summary>
    /// Created on the first append and set back to null by Finish. A later append creates it again.
    /// </summary>
    private StringBuilder textBuffer;

    /// <summary>
    /// Text state attributes
    /// </summary>
    public TextStyle currentState;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor for TextRunBuilder
    /// </summary>
    public TextRunBuilder(BindingContext parent, ContentContext context, string instanceName)
        : base(parent, context, instanceName)
    {
        // The text state is taken from the parent once, at construction.
        currentState = gpos(parent);
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Appends text to paragraph part
    /// </summary>
    /// <param name="data">Character array</param>
    /// <param name="nStart">Start index</param>
    /// <param name="nLength">Length</param>
    public void AppendText(char[] data, int nStart, int nLength)
    {
        if (textBuffer == null)
        {
            textBuffer = new StringBuilder();
        }
        textBuffer.Append(data, nStart, nLength);
    }

    /// <summary>
    /// Flushes pending text and adds the element
    /// </summary>
    /// <param name="element">Element to add</param>
    public override void AddElement(ContentElement element)
    {
        // Pending text is flushed first so it stays ahead of the element in the child order.
        FlushText();
        base.AddElement(element);
    }

    /// <summary>
    /// Called when parsing is completed.
    /// </summary>
    public override void Finish()
    {
        // Flushes any trailing text, then drops the builder.
        FlushText();
        textBuffer = null;
    }

    /// <summary>
    /// Returns text state attributes
    /// </summary>
    public virtual TextStyle GetCurrentState()
    {
        return currentState;
    }

    /// <summary>
    /// Renders the child elements
    /// </summary>
    /// <param name="context">Render context</param>
    public override void RenderChildren(RenderContext3 context)
    {
        // A start index of -1 becomes 0 only when the gpoe entry converts to a positive integer; a
        // null entry converts to 0.
        if (gpoe != null && Convert.ToInt32(gpoe[StringTable.bjbg(391541189)]) > 0 && bnye == -1)
        {
            bnye = 0;
        }
        for (int count = bnya.Count, index = bnye; index < count; index++)
        {
            ((ContentElement)bnya[index]).RenderChildren(context);
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Creates and adds text runs
    /// </summary>
    private void FlushText()
    {
        if (textBuffer != null && textBuffer.Length > 0)
        {
            // Each flush makes one run carrying the current state. The builder is then emptied and
            // reused.
            TextRun fragment = new TextRun(textBuffer, this);
            fragment.__n7f4b33f4c65259eaa7c44b17(currentState);
            base.AddElement(fragment);
            textBuffer.Remove(0, textBuffer.Length);
        }
    }

    #endregion
}
