using System;
using System.Threading;

internal sealed class DisplacementFilter : ColorSpace6
{
	private int xChannel;
	private int yChannel;
	private int scale;
	private string inputName;
	private string mapName;
	
	internal DisplacementFilter(string inputName, string mapName, string resultName, int xChannel, int yChannel, int scale, bool flag) : base(resultName, flag)
	{
		this.inputName = inputName;
		this.mapName = mapName;
		this.xChannel = xChannel;
		this.yChannel = yChannel;
		this.scale = scale;
	}

	protected override void OnProcessed(RenderContext context, Bounds4 bounds, PixelBuffer destination, CancellationToken cancellationToken)
	{
		DisplacementFilter.RowContext row = new DisplacementFilter.RowContext();
		row.bounds = bounds;
		row.owner = this;
		row.destination = destination;
		row.displacedImage = context.Resolve(GetIndex(), row.bounds, inputName, cancellationToken);
		row.displacementMap = context.Resolve(GetIndex(), row.bounds, mapName, cancellationToken);
		row.displacedImage.SetSrgbCurve(GetUseGamma());
		CancellableLoop loop = new CancellableLoop();
		// The filter scale is multiplied by the context scale, so the displacement follows the
		// output resolution.
		row.scaleX = context.GetScaleX() * scale;
		row.scaleY = context.GetScaleY() * scale;
		// Columns are processed through the cancellable loop, each column running every row of the
		// bounds.
		loop.RunLoop(row.bounds.Left(), row.bounds.Right(), new Action<int>(row.ProcessRow), cancellationToken);
	}

	private sealed class RowContext
	{
		public Bounds4 bounds;
		public PixelBuffer displacementMap;
		public float scaleX;
		public DisplacementFilter owner;
		public float scaleY;
		public PixelBuffer displacedImage;
		public PixelBuffer destination;
		internal void ProcessRow(int x)
		{
			float[] array = new float[4];
			for (int y = bounds.Top(); y < bounds.Bottom(); y++)
			{
				displacementMap.GetColorComponents(x, y, out array[0], out array[1], out array[2], out array[3]);
				// A channel value of 0.5 means no shift; 0 and 1 shift by -scale/2 and +scale/2.
				// With scaleX 20 and a channel of 0.75, dx is 5.
				float dx = scaleX * (array[owner.xChannel] - 0.5F);
				float dy = scaleY * (array[owner.yChannel] - 0.5F);
				float red;
				float green;
				float blue;
				float alpha;
				// The cast truncates toward zero, so -0.7 and 0.7 both become 0.
				displacedImage.GetColorComponents((int)(x + dx), (int)(y + dy), out red, out green, out blue, out alpha);
				destination.SetPixel(x, y, red, green, blue, alpha);
			}
		}
	}
}
