/*
 * Turns an image into a background picture record. The image is decoded and redrawn as a bottom-up
 * 24-bit BGR bitmap with rows padded to 4 bytes, prefixed by a 20-byte header. A small result fits
 * in the record itself. A larger one keeps only the header in data and puts the pixel bytes into
 * chunks, which WriteRecord emits as the first record's tail followed by separate records.
 * SetImageData must be called before WriteRecord.
 */
using Aspose.Cells.Xls;
using System;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represnets the background record.
	/// </summary>
	class BackgroundRecord : BIFFRecord
	{
		ArrayList continueList;

		internal BackgroundRecord()
		{
			this.Identifier = 0xe9;
		}

		/// <summary>
		/// Builds the 20-byte header: followingRecordSize at offset 4, 0x0C at 8, width and height
		/// at 12 and 14, and 0x01 and 0x18 at 16 and 18.
		/// </summary>
		internal static byte[] RecordHeader(int followingRecordSize, ushort width, ushort height)
		{
			byte[] data = new byte[20];

			data[0] = 0x09;
			data[2] = 0x01;
			Array.Copy(BitConverter.GetBytes(followingRecordSize), 0, data, 4, 4);
			int offset = 0x08;
			data[offset] = 0x0C;
			offset += 4;
			Array.Copy(BitConverter.GetBytes(width), 0, data, offset, 2);
			Array.Copy(BitConverter.GetBytes(height), 0, data, offset + 2, 2);
			offset += 4;
			data[offset] = 0x01;
			data[offset + 2] = 0x18;
			offset += 4;

			return data;
		}

		internal void SetImageData(byte[] imageData)
		{

			using (MemoryStream ms = new MemoryStream(imageData))
			{
				Image img = Image.FromStream(ms);
				Bitmap bmp = new Bitmap(img);
				img.Dispose();
				ushort width = (ushort)bmp.Width;
				ushort height = (ushort)bmp.Height;
				// Each row holds 3 bytes per pixel, padded to a multiple of 4; a width of 5 gives
				// 15 bytes plus 1 padding byte, so 16.
				int alignedWidth = width * 3;
				int yMore = alignedWidth % 4;
				if (yMore != 0)
				{
					yMore = 4 - yMore;
					alignedWidth += yMore;
				}
				// The size counts the pixel bytes plus 12 header bytes; the other 8 header bytes
				// make the record 8 bytes longer than this size.
				int originalDataSize = alignedWidth * height + 12;
				int MaxChunkSize = 8212;
				int index;

				if (originalDataSize < MaxChunkSize)
				{
					data = new byte[originalDataSize + 8];
					this.Length = (short)this.data.Length;

					Array.Copy(RecordHeader(originalDataSize, width, height), 0, this.data, 0, 20);

					index = 20;

					// Rows go from the bottom of the image up.
					for (int i = height - 1; i >= 0; i--)
					{
						for (int j = 0; j < width; j++)
						{
							Color color = bmp.GetPixel(j, i);
							// A pixel whose ARGB value is zero (fully transparent black) is
							// written as white.
							if (color.ToArgb() == 0)
								color = Color.White;
							data[index++] = color.B;
							data[index++] = color.G;
							data[index++] = color.R;
						}

						if (yMore != 0)
						{
							for (int k = 0; k < yMore; k++)
							{
								data[index++] = 0;
							}
						}
					}
					bmp.Dispose();
				}
				else
				{
					data = RecordHeader(originalDataSize, width, height);
					this.Length = 20;

					continueList = new ArrayList();

					// The first chunk is 12 bytes shorter than later ones, and originalDataSize
					// now counts only the pixel bytes still to place. Each full chunk is queued,
					// and the next one is sized to what remains, up to MaxChunkSize.
					byte[] buf = new byte[MaxChunkSize - 12];
					originalDataSize -= 12;

					index = 0;

					for (int i = height - 1; i >= 0; i--)
					{
						for (int j = 0; j < width; j++)
						{
							Color color = bmp.GetPixel(j, i);
							int argb = color.ToArgb();
							int a = (argb >> 24) & 0xff;
							int r = (argb >> 16) & 0xff;
							int g = (argb >> 8) & 0xff;
							int b = argb & 0xff;

							// Partly transparent pixels are blended toward white: alpha 128 gives
							// a transparence of about 0.498, so red 0 becomes 127.
							if (a != 255)
							{
								double transparence = (255 - a) / 255f;
								r = r + (int)((255 - r) * transparence);
								g = g + (int)((255 - g) * transparence);
								b = b + (int)((255 - b) * transparence);
							}
							buf[index++] = (byte)b;
							if (index == buf.Length)
							{
								this.continueList.Add(buf);
								originalDataSize -= buf.Length;
								buf = new byte[originalDataSize > MaxChunkSize ? MaxChunkSize : originalDataSize];
								index = 0;
							}

							buf[index++] = (byte)g;
							if (index == buf.Length)
							{
								this.continueList.Add(buf);
								originalDataSize -= buf.Length;
								buf = new byte[originalDataSize > MaxChunkSize ? MaxChunkSize : originalDataSize];
								index = 0;
							}

							buf[index++] = (byte)r;
							if (index == buf.Length)
							{
								this.continueList.Add(buf);
								originalDataSize -= buf.Length;
								buf = new byte[originalDataSize > MaxChunkSize ? MaxChunkSize : originalDataSize];
								index = 0;
							}
						}
						if (yMore != 0)
						{
							for (int j = 0; j < yMore; j++)
							{
								buf[index++] = 0;
								if (index == buf.Length)
								{
									this.continueList.Add(buf);
									originalDataSize -= buf.Length;
									buf = new byte[originalDataSize > MaxChunkSize ? MaxChunkSize : originalDataSize];
									index = 0;
								}
							}
						}
					}
					bmp.Dispose();
					// A last chunk is queued unless it was allocated empty because no bytes
					// remained.
					if (buf.Length != 0)
					{
						this.continueList.Add(buf);
					}
				}
			}
		}

		internal override void WriteRecord(DataOutStream stream)
		{
			stream.WriteShort(this.Identifier);
			if (this.continueList == null)
			{
				stream.WriteShort(this.Length);
				stream.WriteData(this.data);
			}
			else
			{
				// The first chunk shares the header's record, so its length is added to Length;
				// each later chunk gets its own header with identifier 0x3c.
				byte[] buf = (byte[])continueList[0];
				stream.WriteShort((short)(this.Length + buf.Length));
				stream.WriteData(data);
				stream.WriteData(buf);
				for (int i = 1; i < continueList.Count; i++)
				{
					stream.WriteShort(0x3c);
					buf = (byte[])continueList[i];
					stream.WriteShort((short)(buf.Length));
					stream.WriteData(buf);
				}
			}
		}
	}
}
