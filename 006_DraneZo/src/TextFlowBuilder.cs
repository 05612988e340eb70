/*
 * Collects drawn text as lines instead of rendering it. DrawText appends to a buffer, FinishLine
 * moves a non-empty buffer into the line list, and JoinLines reads the lines back. _Depth counts
 * nested runs: StartRun raises it and EndClip lowers or resets it. Copies share the same list and
 * buffer objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

internal sealed class TextFlowBuilder : DrawingElement, IBorderSettings
{
    protected int _Depth;
    private List<String> _now;
    private System.Text.StringBuilder _cache;
    private bool newLine = true;

    
    public TextFlowBuilder()
    {
        On__Init__();
    }

    
    /// <summary>
    /// Copies the source's list and buffer references, so both builders write to the same objects.
    /// copyData only sets newLine.
    /// </summary>
    internal TextFlowBuilder(TextFlowBuilder device, bool copyData) : base(device)
    {
        newLine = copyData;
        _now = device._now;
        _cache = device._cache;
        _Depth = device._Depth;
    }
	
	private static readonly String __mthname = typeof(TextFlowBuilder).FullName;

    public static readonly String ClearCacheJallaRioraw = __mthname + StringTable5.Lookup(-845046148);

    public static readonly String ClearCacheRedirectedDraw = __mthname + StringTable5.Lookup(-845046249);

    internal override void On__Init()
    {
        base.On__Init();
        On__Init__();
    }

    private void On__Init__()
    {
        SetEffect(new FontInstance(FontManager.GetInstance().FindFont(StringTable5.Lookup(-845046216), 12f, FontStyle.Regular)));
        _now = new List<String>();
        _Depth = 0;
        newLine = true;
    }

    internal override void Flush()
    {
    }

    internal override void BeginRun()
    {
        StartRun(string.Empty);
    }

    /// <summary>
    /// Stores the buffer only when it differs from the last line. FinishLine leaves the buffer
    /// equal to the line it stored, so repeating the call without new text adds nothing. Storing
    /// the first line also raises _Depth.
    /// </summary>
    internal override void On__SetTextTransform()
    {
        
        if ((_cache != null) && (_cache.Length > 0))
        {
            if (_now.Count > 0)
            {
                if (!(_now[_now.Count - 1].Equals(_cache.ToString())))
                {
                    FinishLine();
                }
            }
            else
            {
                FinishLine();
                _Depth++;
            }
        }
    }

    internal override void BeginClip()
    {
        if (newLine)
        {
            newLine = false;
        }
    }

    internal override void SetDimensions(Size size)
    {
    }

    internal override bool CanEdit()
    {
        return false;
    }

    internal override void EndClip()
    {
        _now.Clear();
        _Depth = 0;
    }

    /// <summary>
    /// Starts a fresh buffer and discards unfinished text. A soft end lowers depth by one, so 3
    /// becomes 2 and 1 becomes 0. A hard end also clears all lines.
    /// </summary>
    internal override void EndClip(bool hard)
    {
        On__ClearCacheRedirectedDraw();
        
        if (hard)
        {
            _now.Clear();
            _Depth = 0;
        }
        else
        {
            _Depth = _Depth > 1 ? 
                _Depth - 1 : 0;
        }
    }

	private void On__ClearCacheRedirectedDraw()
	{
		_cache = new System.Text.StringBuilder();
	}
	
	public void Finish ()
    {
    }

    
    public bool StartRun(string text)
    {
		Size s = GetDimensions();
        return StartRun((float)s.Width, (float)s.Height);
    }

    
    public bool StartRun(float w, float h)
    {
        _cache = new System.Text.StringBuilder();
        _Depth++;
        if (_Depth > 1) newLine = true;
        return true;
    }

    
    /// <summary>
    /// The terminator is appended to the buffer itself, which the equality checks in
    /// On__SetTextTransform and EnsureDepth compare against.
    /// </summary>
    public void FinishLine()
    {
		
        if (_cache.Length > 0)
		{
			_cache.Append (StringTable5.Lookup(-845092247));
            _now.Add(_cache.ToString());
        }
    }

    /// <summary>
    /// Acts only at the given depth. It stores the buffer if it differs from the last line, or if
    /// no line exists yet and the buffer holds text.
    /// </summary>
    internal void EnsureDepth(int depth)
    {
        if (_Depth == depth)
        {
            if ((_now.Count > 0) && !(_now[_now.Count - 1].Equals(_cache.ToString())) || ((_now.Count == 0) && (_cache != null) && (_cache.Length > 0)))
            {
                FinishLine();
            }
        }
    }

    
    public int GetDepth()
    {
        return _Depth;
    }

    
    public void CopyStateFrom(IBorderSettings data)
    {
        _now = ((TextFlowBuilder)data)._now;
        _cache = ((TextFlowBuilder)data)._cache;
        _Depth = data.GetDepth();
    }

    
    internal override DrawingElement Duplicate()
    {
		TextFlowBuilder ret = new TextFlowBuilder(this, true);
		return ret;
    }

    internal DrawingElement Clone3()
    {
        TextFlowBuilder ret = new TextFlowBuilder(this, true);
        return ret;
    }

    /// <summary>
    /// Drawing "a" then "b" buffers "a b ".
    /// </summary>
    internal override void DrawText(String str, double xpos, double ypos)
    {
        _cache.Append(str);
		_cache.Append(' ');
    }

    public override string ToString()
    {
        return StringTable5.Lookup(-845043429);
    }

    /// <summary>
    /// Does nothing unless the ClearCacheJallaRioraw setting is on. When it is, verbose mode echoes
    /// the message to standard error, and the message is added to the error list.
    /// </summary>
    internal override void ReportError(string message)
    {
        if (GetBool(ClearCacheJallaRioraw))
        {
            if (Clip.IsVerbose())
            {
                Console.Error.WriteLine(message);
            }
            Clip.GetErrors().Add(new MessageException(StringTable5.Lookup(-845045908) + message));
        }
    }

    internal List<String> GetLines()
    {
        return _now;
    }

    internal String JoinLines(int from, int to)
    {
        if (from < 0)
        {
            from = 0;
        }
        if (to < 0)
        {
            to = 0;
        }
        if (_now != null && _now.Count > 0 && from < _now.Count)
        {
            if (to == 0 || to >= _now.Count)
            {
                to = _now.Count;
            }

            var sb = new StringBuilder();
            for (int i = from; i < to; i++)
            {
                sb.Append(_now[i]);
				sb.Append (' ');
            }

            return sb.ToString();
        }
        return null;
    }
}
