/*
 * Abstract base for a path writer whose drawing operations are supplied by subclasses. Abstract
 * members must be implemented, while the virtual hooks do nothing by default and need overriding
 * only where used. The base keeps two integers: a level that SetMode stores before calling
 * OnLayerBegun and that subclasses read through GetPendingLevel, and a depth written by SetDepth
 * and read by GetMode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal abstract class GraphicsRecorder : IPathWriter, IDisposable
{
	private int level;

	private int depth;

	public abstract void __n5318ff0cf8a3cbed9eb3986d(float x, float y);

	public abstract void __n5318ff0cf8a3cbed9eb3986d(float x, float y, AttributeSet attributes);

	public abstract void __n8db261fdedd422c98d00292c();

	public abstract void Append2(float x, float y, float width, float height);

	public abstract void AppendPath(AttributeSet attributes);

	public abstract void Fill();

	public abstract void Apply(AttributeSet attributes);

	public abstract void Begin();

	public abstract void __n45fc4c274bdbd6323acff12e(float value, AttributeSet attributes);

	public abstract void Clear4();

	public abstract void __nc4f6a793a6feede090b1ea47(ActionReader reader);

	public abstract void Transform();

	public abstract void __ne9feec2214cf79726bfecd32(LabelShape shape);

	public abstract void Finish();

	public abstract void Scale(float factor, AttributeSet attributes, bool flag);

	public abstract void Rotate();

	public abstract void Label(string text, AttributeSet attributes);

	public abstract void Merge(GroupElement2 group, Dictionary<PathElement, int> dictionary);

	/// <summary>
	/// Subclasses own whatever resources they hold and release them here.
	/// </summary>
	public abstract void Dispose();

	protected int GetPendingLevel()
	{
		return level;
	}

	/// <summary>
	/// GetMode returns depth, not the value SetMode stores; SetMode writes level.
	/// </summary>
	public int GetMode()
	{
		return depth;
	}

	public void SetDepth(int val)
	{
		depth = val;
	}

	/// <summary>
	/// The level is stored first, so an OnLayerBegun override can already read it through
	/// GetPendingLevel.
	/// </summary>
	public void SetMode(int num)
	{
		level = num;
		OnLayerBegun();
	}

	/// <summary>
	/// Hook that runs after every SetMode call; it is empty unless overridden.
	/// </summary>
	public virtual void OnLayerBegun()
	{
	}

	public virtual void __n2f0d4051e7efebab999f3a15()
	{
	}

	public virtual void AddRectangle(RectangleF rect)
	{
	}

	public virtual void Flatten()
	{
	}

	public virtual void AddText(cjj tm, string name)
	{
	}

	public virtual void Commit()
	{
	}

	public virtual void Repeat(int length, AttributeSet attributes)
	{
	}

	public virtual void DrawGlyph(PointF location, SizeF size, byte[] binaries, bool option1, bool jpx, bool option3, AttributeSet attributes)
	{
	}

	public virtual void __nf8749dcca740b1efa6a62a58(AttributeSet attributes)
	{
	}

	public virtual void __ndde08afea74faf10e669ac73()
	{
	}

	public virtual void Index(IDictionary<int, List<RectangleF>> dictionary)
	{
	}

	public virtual void IndexNested(IDictionary<int, IDictionary<ActionReader, RectangleF>> dictionary)
	{
	}
}
