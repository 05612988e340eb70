/*
 * Reads an ImageDirectory from a file or stream and builds cixx() ImageBufferAdapter children,
 * with at least one. Width and height come from the directory; Layers comes from the first child's
 * Stride. Construction runs egwf, then Initialize, then fddv. After that, most operations loop
 * over every child, and many call byum first. SetScale and LoadFromStream always throw
 * NotImplementedException.
 */
using System;
using System.IO;

internal sealed class CompositeImageSource : ImageSourceBase
{
	public CompositeImageSource(string path)
	{
		// A file stream opened here is disposed if wrapping or Initialize throws, and the
		// exception is rethrown. On success it stays open behind the wrapped stream.
		FileStream fileStream = File.OpenRead(path);
		try
		{
			// new BinaryReader(fileStream).BaseStream is fileStream itself, so the reader serves
			// only to reach it.
			this.egwf(new BaseStream(new BinaryReader(fileStream).BaseStream));
			this.Initialize();
		}
		catch
		{
			fileStream.Dispose();
			throw;
		}
		this.fddv(new BufferView(this, 0));
	}

	public CompositeImageSource(Stream stream)
	{
		// Unlike the path constructor, this one does not dispose the passed stream if Initialize
		// throws.
		this.egwf(new BaseStream(stream));
		this.Initialize();
		this.fddv(new BufferView(this, 0));
	}

	public sealed override bool AreAllValid()
	{
		// The loop stops at the first child whose aolf() is false and returns false. With three
		// children and the second false, the third is never checked.
		ImageBufferAdapter[] array = this.GetChildren();
		bool flag = true;
		for (int i = 0; i < array.Length; i++)
		{
			flag = array[i].aolf();
			if (!flag)
			{
				break;
			}
		}
		return flag;
	}

	public ImageDirectory GetDirectory()
	{
		return this.directory;
	}

	public ImageBufferAdapter[] GetChildren()
	{
		return this.children;
	}

	public ImageBufferAdapter GetFirstChild()
	{
		return this.firstChild;
	}

	public int GetFirstChildCount()
	{
		return this.GetFirstChild().GetChannelIndex();
	}

	public override int Width()
	{
		return this.width;
	}

	public override int Height()
	{
		return this.height;
	}

	public override int Layers()
	{
		return this.GetFirstChild().Stride();
	}

	public Stream GetStream()
	{
		return this.egwe().cbcf();
	}

	public void ApplyPrefixedToChildren(string prefix, RenderContext context)
	{
		// Child names are numbered from 1 and put before the prefix, so prefix "a" gives "1a",
		// "2a" and so on.
		int num = 1;
		ImageBufferAdapter[] array = this.GetChildren();
		for (int i = 0; i < array.Length; i++)
		{
			array[i].abfm(num + prefix, context);
			num++;
		}
	}

	public override void ApplyToFirstChild(string name, RenderContext context)
	{
		this.GetFirstChild().abfm(name, context, CmykTile.aqjm());
	}

	public override void ProcessChildren(RenderContext2 context, int index, DeltaTable table)
	{
		foreach (ImageBufferAdapter child in this.children)
		{
			child.fddx(context, index, table);
		}
	}

	public override void SetScale(double scaleX, double scaleY)
	{
		throw new NotImplementedException(StringTable.xmn(-75432918));
	}

	public sealed override void CommitChildren()
	{
		foreach (ImageBufferAdapter child in this.GetChildren())
		{
			child.aolh();
		}
	}

	public override void ConfigureFirstChild(Brush brush)
	{
		this.GetFirstChild().aoli(brush);
	}

	public void ConfigureChildren(Brush brush)
	{
		foreach (ImageBufferAdapter child in this.GetChildren())
		{
			child.aoli(brush);
		}
	}

	public override void SetChildrenParameters(float value, bool flag, CmykColor color)
	{
		foreach (ImageBufferAdapter child in this.GetChildren())
		{
			child.abpp(value, flag, color);
		}
	}

	public override void DrawChildrenRegion(int x, int y, Canvas2 canvas)
	{
		// byum runs before any child is drawn. The crop, flush, fill, set and path methods below
		// do the same, while DrawChildrenScaled does not.
		this.byum();
		foreach (ImageBufferAdapter child in this.GetChildren())
		{
			child.dxww(x, y, canvas);
		}
	}

	public override void DrawChildrenRegion(int x, int y, BitmapCanvas canvas)
	{
		this.byum();
		foreach (ImageBufferAdapter child in this.GetChildren())
		{
			child.dxww(x, y, canvas);
		}
	}

	public override void DrawChildrenAtX(int x, Canvas2 canvas)
	{
		this.byum();
		foreach (ImageBufferAdapter child in this.GetChildren())
		{
			child.dxwy(x, canvas);
		}
	}

	public override void DrawChildrenAtY(int y, Canvas2 canvas)
	{
		this.byum();
		foreach (ImageBufferAdapter child in this.GetChildren())
		{
			child.dxwz(y, canvas);
		}
	}

	public void DrawChildrenScaled(int x, int y, Canvas2 canvas)
	{
		// The ratios are taken against the composite size and applied to the child's width for x
		// and the child's height for y, rounded half up.
		double num = (double)x / (double)this.Width();
		double num2 = (double)y / (double)this.Height();
		foreach (ImageBufferAdapter child in this.GetChildren())
		{
			// For x = 50 on a composite 100 wide and a child 31 wide: 0.5 * 31 + 0.5 = 16, so that
			// child draws at 16.
			int num3 = (int)(num * (double)child.Width() + 0.5);
			int num4 = (int)(num2 * (double)child.Height() + 0.5);
			child.dxww(num3, num4, canvas);
		}
	}

	public override void CropChildren(CmykTile tile)
	{
		Exception innerException = null;
		this.byum();
		// Checked after byum and before any child is touched. If aqkh() is true or any of the four
		// values is negative, ArgumentException is thrown.
		if (tile.aqkh() || tile.aqjr() < 0 || tile.aqjt() < 0 || tile.aqjv() < 0 || tile.aqjx() < 0)
		{
			throw new ArgumentException(StringTable.xmn(-75432882), StringTable.xmn(-75432843));
		}
		// Children are processed in order, and the first failure is rethrown at once with the
		// child's index in the message. Earlier children keep the change and later ones never get
		// it; the loops below follow the same pattern.
		for (int i = 0; i < this.GetChildren().Length; i++)
		{
			try
			{
				this.GetChildren()[i].aolj(tile);
			}
			catch (Exception ex)
			{
				innerException = ex;
				throw new ChildProcessingException(StringTable.xmn(-75432864) + i, innerException);
			}
		}
	}

	public override void FlushChildren()
	{
		Exception innerException = null;
		this.byum();
		for (int i = 0; i < this.GetChildren().Length; i++)
		{
			try
			{
				this.GetChildren()[i].bhtg();
			}
			catch (Exception ex)
			{
				innerException = ex;
				throw new ChildProcessingException(StringTable.xmn(-75432006) + i, innerException);
			}
		}
	}

	public override void FillChildren(byte value)
	{
		Exception innerException = null;
		this.byum();
		for (int i = 0; i < this.GetChildren().Length; i++)
		{
			try
			{
				this.GetChildren()[i].bhth(value);
			}
			catch (Exception ex)
			{
				innerException = ex;
				throw new ChildProcessingException(StringTable.xmn(-75431990) + i, innerException);
			}
		}
	}

	public override void ResetChildren()
	{
		Exception innerException = null;
		this.byum();
		for (int i = 0; i < this.GetChildren().Length; i++)
		{
			try
			{
				this.GetChildren()[i].bhti();
			}
			catch (Exception ex)
			{
				innerException = ex;
				// This message key is the same one FillChildren and SetChildrenDouble use.
				throw new ChildProcessingException(StringTable.xmn(-75431990) + i, innerException);
			}
		}
	}

	public override void SetChildrenDouble(double value)
	{
		Exception innerException = null;
		this.byum();
		for (int i = 0; i < this.GetChildren().Length; i++)
		{
			try
			{
				this.GetChildren()[i].bhtj(value);
			}
			catch (Exception ex)
			{
				innerException = ex;
				throw new ChildProcessingException(StringTable.xmn(-75431990) + i, innerException);
			}
		}
	}

	public override void CropChildren(int x, int y, int cropWidth, int cropHeight)
	{
		Exception innerException = null;
		this.byum();
		for (int i = 0; i < this.GetChildren().Length; i++)
		{
			try
			{
				this.GetChildren()[i].aolj(x, y, cropWidth, cropHeight);
			}
			catch (Exception ex)
			{
				innerException = ex;
				throw new ChildProcessingException(StringTable.xmn(-75432864) + i, innerException);
			}
		}
	}

	public override void SetChildrenInt(int value)
	{
		Exception innerException = null;
		this.byum();
		for (int i = 0; i < this.GetChildren().Length; i++)
		{
			try
			{
				this.GetChildren()[i].bhtk(value);
			}
			catch (Exception ex)
			{
				innerException = ex;
				throw new ChildProcessingException(StringTable.xmn(-75432164) + i, innerException);
			}
		}
	}

	public override void SetChildrenSingle(float value)
	{
		Exception innerException = null;
		this.byum();
		for (int i = 0; i < this.GetChildren().Length; i++)
		{
			try
			{
				this.GetChildren()[i].bhtl(value);
			}
			catch (Exception ex)
			{
				innerException = ex;
				throw new ChildProcessingException(StringTable.xmn(-75432151) + i, innerException);
			}
		}
	}

	public override void SetChildrenRgb(float red, float green, float blue)
	{
		Exception innerException = null;
		this.byum();
		for (int i = 0; i < this.GetChildren().Length; i++)
		{
			try
			{
				this.GetChildren()[i].bhtm(red, green, blue);
			}
			catch (Exception ex)
			{
				innerException = ex;
				throw new ChildProcessingException(StringTable.xmn(-75432124) + i, innerException);
			}
		}
	}

	public override void SetChildrenGray(float value)
	{
		// Gray is forwarded as equal red, green and blue, so it shares SetChildrenRgb's byum call
		// and error wrapping.
		this.SetChildrenRgb(value, value, value);
	}

	protected override void SetFirstChildPath(CmykTile tile, int[] path)
	{
		this.byum();
		this.GetFirstChild().bhlp(tile, path);
	}

	protected override void LoadFromStream(Stream stream)
	{
		throw new NotImplementedException(StringTable.xmn(-75432918));
	}

	private void Initialize()
	{
		// Throws ArgumentNullException when the stream reached through egwe().cbcf() is null,
		// before any directory is read.
		if (this.egwe().cbcf() == null)
		{
			throw new ArgumentNullException(StringTable.xmn(-75432292));
		}
		// An existing directory is kept, so ciye reads it only once per instance even if
		// Initialize runs again.
		if (this.directory == null)
		{
			this.directory = new ImageDirectory(this.egwe().cbcf());
			this.directory.ciye();
		}
		this.height = this.GetDirectory().cixn();
		this.width = this.GetDirectory().cixm();
		int num = 1;
		// A count of zero or less still yields one child, so firstChild always exists. cixx() = 0
		// gives one adapter; 3 gives three, indexed 0 to 2.
		if (this.directory.cixx() > 0)
		{
			num = this.directory.cixx();
		}
		this.children = new ImageBufferAdapter[num];
		for (int i = 0; i < num; i++)
		{
			this.children[i] = new ImageBufferAdapter(this, i);
		}
		// firstChild is the same object as children[0], so the first-child methods and the loops
		// reach that adapter alike.
		this.firstChild = this.children[0];
	}

	private ImageDirectory directory;

	private int width;

	private int height;

	private ImageBufferAdapter[] children;

	private ImageBufferAdapter firstChild;
}
