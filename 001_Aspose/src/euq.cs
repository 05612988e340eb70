/*
 * Wraps an AES engine in a block cipher that is fixed at construction to encrypt or decrypt, and
 * passes input bytes through it into a hag reader; a second class builds an ellipse path and
 * adjusts its bounds with GetInscribedEllipseRect before base layout.
 */
using System.Security.Cryptography;
internal sealed class SecureTransformer : FormulaContext2, vq
{
	private readonly FunctionWrapper algorithm;
	private readonly CipherBase5 cipher;
	public SecureTransformer(bool forEncryption, CipherParameters parameters)
	{
		this.algorithm = new FunctionWrapper(ChartRecordKeys.ChartKey002, ByteBufferFactory.Instance);
		this.cipher = new BlockCipher(new AesEngine());
		this.cipher.Initialize(forEncryption, parameters);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public object GetCipher()
	{
		// Returns the FunctionWrapper built from ChartKey002, not the AES cipher.
		return this.algorithm;
	}
	public IByteReader TransformBlock(byte[] input, int offset, int length)
	{
		return new hag(this.cipher.ProcessBlock(input, offset, length));
	}
	public IByteReader Create(byte[] input)
	{
		return new hag(this.cipher.ProcessBlock(input, 0, input.Length));
	}
}
internal sealed class EllipseShape : ShapeBase
{
	internal EllipseShape(RenderContext context, float x, float y, ShapeRenderer2 renderer) : base(context, x, y, renderer)
	{
	}
	internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF bounds)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath.AddEllipse(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		return graphicsPath;
	}
	internal override void ArrangeBounds(System.Drawing.RectangleF bounds)
	{
		// The adjusted rectangle replaces the parameter, so the base class arranges that rectangle
		// instead of the one passed in.
		bounds = ShapeRenderer6.GetInscribedEllipseRect(bounds);
		base.ArrangeBounds(bounds);
	}
}
