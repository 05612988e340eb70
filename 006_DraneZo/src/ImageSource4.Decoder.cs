/*
 * Converts an image's raw integer sample codes into decoded component values, using one linear map
 * per colour component. The map is built once from the owning image's decode array, its
 * colour-space depth and its bits per component, with bits capped at 8. The constructor runs this
 * setup and then marks the decode as default when the image dictionary lacks the key that
 * GetDecode reads its explicit array from.
 */
using System;

internal abstract partial class ImageSource4
{
	public sealed class Decoder
	{
		private ImageSource4 owner;

		private double maxValue;

		private double[] decodeArray;

		private double[] slopes;

		private double[] offsets;

		private int componentCount;

		private int bitsPerComponent;

		private bool initialized;

		private object syncRoot = new object();

		private double minCode;

		private double maxCode;

		private bool isDefaultDecode;

		public Decoder(ImageSource4 image)
		{
			this.owner = image;
			this.Initialize();
			if (!image.Contains(StringTable5.Lookup(-845037291)))
			{
				this.isDefaultDecode = true;
			}
		}

		public bool IsDefaultDecode()
		{
			return this.isDefaultDecode;
		}

		/// <summary>
		/// Returns offset plus code times slope. For example, with 8 bits and a decode pair [0, 1],
		/// code 255 gives 0 + 255 × (1/255) = 1.
		/// </summary>
		public double Map(int value, int component)
		{
			return this.offsets[component] + value * this.slopes[component];
		}

		private void Initialize()
		{
			if (!this.initialized)
			{
				lock (this.syncRoot)
				{
					if (!this.initialized)
					{
						this.componentCount = this.owner.GetColorSpace().GetDepth();
						this.bitsPerComponent = Math.Min(this.owner.GetBitsPerComponent().GetInt(), 8);
						this.maxValue = Math.Pow(2.0, (double)this.bitsPerComponent);
						this.minCode = 0.0;
						this.maxCode = this.maxValue - 1.0;
						if (this.owner.GetDecode() != null)
						{
							this.decodeArray = new double[this.componentCount * 2];
							this.slopes = new double[this.componentCount];
							this.offsets = new double[this.componentCount];
							for (int i = 0; i < this.componentCount; i++)
							{
								this.decodeArray[2 * i] = this.owner.GetDecode()[2 * i].ToNumber().GetDouble();
								this.decodeArray[2 * i + 1] = this.owner.GetDecode()[2 * i + 1].ToNumber().GetDouble();
								double num = this.decodeArray[2 * i];
								double num2 = this.decodeArray[2 * i + 1];
								this.offsets[i] = num;
								// Spreads the pair over codes 0 to 2^bits − 1, so code 0 maps to
								// the pair's first value and the top code maps to its second.
								this.slopes[i] = (num2 - num) / (this.maxCode - this.minCode);
							}
						}
						this.initialized = true;
					}
				}
			}
		}
	}
}
