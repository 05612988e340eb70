/*
 * Keeps one TextOperatorBuffer per integer index, created on first use, and routes text operators
 * or raw text to it. Flush finishes every buffer and can then strip three named entries from the
 * font's descriptor and release their states through the font's document.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class TextStateTracker
{
    private bool modified;

    private IFontHost fontHost;

    /// <summary>
    /// A buffer keeps the operators and resources from the call that created it; later calls for
    /// the same index pass only the operator or text.
    /// </summary>
    private DefaultValueDictionary<int, TextOperatorBuffer> buffers = new DefaultValueDictionary<int, TextOperatorBuffer>();

    public TextStateTracker(IFontHost fontHost)
    {
        this.fontHost = fontHost;
    }

    public bool IsModified()
    {
        bool result = modified;
        return result;
    }

    public void SetModified(bool value)
    {
        modified = value;
    }

    public void ApplyTextOperator(int index, OperatorCollection operators, Resources resources, TextOperator textOperator)
    {
        if (!buffers.ContainsKey(index))
        {
            buffers[index] = new TextOperatorBuffer(this, operators, resources);
        }
        buffers[index].Apply(textOperator);
    }

    public void ApplyTextOperator(int index, OperatorCollection operators, Resources resources, string text)
    {
        if (!buffers.ContainsKey(index))
        {
            buffers[index] = new TextOperatorBuffer(this, operators, resources);
        }
        buffers[index].Apply(text);
    }

    private void CollectStates(List<IChannelState> states, IDocumentElement element)
    {
        ExtractState(element, StringDecoder2.DecodeString(1580228628), states);
        ExtractState(element, StringDecoder2.DecodeString(1580228911), states);
        ExtractState(element, StringDecoder2.DecodeString(1581146265), states);
    }

    private void ExtractState(IDocumentElement element, string key, List<IChannelState> states)
    {
        INamedValueMap properties = element.GetProperties();
        // The key is removed even when its state is null, but only a non-null state is collected
        // for release.
        if (properties.ContainsKey(key))
        {
            IChannelState state = properties.GetChild(key).GetWav();
            if (state != null)
            {
                states.Add(state);
            }
            properties.RemoveChild(key);
        }
    }

    public void Flush(bool releaseStates)
    {
        // Buffers are finished whether or not states are released.
        foreach (int key in buffers.Keys)
        {
            buffers[key].Finish();
        }
        if (!releaseStates)
        {
            return;
        }
        List<IChannelState> list = new List<IChannelState>();
        // A subset font's own descriptor is used first. Otherwise the wrapped target must be a
        // FontFile, or the cast throws. Any other host collects nothing.
        if (fontHost.IsSubset() && fontHost.GetDescriptor() != null)
        {
            IDocumentElement descriptor = fontHost.GetDescriptor();
            CollectStates(list, descriptor);
        }
        else if (fontHost is PdfFontWrapper && ((PdfFontWrapper)fontHost).GetWrappedTarget() != null)
        {
            FontFile fontFile = (FontFile)((PdfFontWrapper)fontHost).GetWrappedTarget();
            if (fontFile.GetDescriptor() != null)
            {
                CollectStates(list, fontFile.GetDescriptor());
            }
        }
        foreach (IChannelState state in list)
        {
            fontHost.GetDocument().ReleaseState(state);
        }
    }
}
