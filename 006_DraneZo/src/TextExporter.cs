using System;
using System.IO;
using System.Text;
using System.Threading;

internal sealed class TextExporter : StreamSourceBase2
	{
		/// <summary>
		///     Writes each pending record to the output stream as ASCII text.
		/// </summary>
		public override void Refresh()
		{
			try {
				BufferedStream output = new BufferedStream(eone);

				// The first record is written before the end test runs, so even an end record
				// taken first gets written once.
				IBinaryData record = eond.__n457d75f6fcc98ecbcce18ba9().efxp();

				do
				{
					// Convert the record to a byte data array.
					Byte[] bytes = Encoding.ASCII.GetBytes(record.ToString());

					output.Write(bytes, 0, bytes.Length);
				} while (!(record = eond.__n457d75f6fcc98ecbcce18ba9().efxp()).__n9fd3dca7cea39eedc14ae693());
			} catch (ThreadInterruptedException) {
			} catch (Exception e) when (e is IOException) {
				throw new Exception(e.Message, e);
			}
		}
	}
