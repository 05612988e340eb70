/*
 * Splits the rectangle between an lhk context's csuo and csuq points into csuw rows by csuu
 * columns. It emits one PathElement per cell to the current handler, row by row. Each cell's
 * binding comes either from the handler's caek table, indexed through csve, or from a color built
 * from csvc. In both cases index advances once per bound cell, so the source arrays are consumed
 * in row-major order.
 */
using System.Drawing;

internal sealed class GridCellBuilder : GuardedOperation
{
	protected override void Execute()
	{
		var lineImage = this.GetContext() as lhk;
		if (lineImage != null)
		{
            float width = lineImage.csuq().X - lineImage.csuo().X;
            float height = lineImage.csuq().Y - lineImage.csuo().Y;          

            // For example, a width of 100 with csuu = 4 gives 25-unit cells, so column 2 starts 50
            // units right of the origin.
            float cellWidth = width / lineImage.csuu();
			float cellHeight = height / lineImage.csuw();

			var index = 0;

			for (var i = 0; i < lineImage.csuw(); i++)
			{
				for (var j = 0; j < lineImage.csuu(); j++)
				{
                    var bounds = new RectangleF(lineImage.csuo().X + j * cellWidth, lineImage.csuo().Y + i * cellHeight, cellWidth, cellHeight);

						var lineImageCell = PathElement.buln(bounds);
						if (lineImage.csve() != null)
						{
							if (this.GetCurrentHandler().clhd().caek() != null)
							{
                            
								// When caek is null the cell is still added, but without a
								// binding, and index does not advance.
								lineImageCell.__nd8bd08f7696c346549c81b1e(new ContextBinding(this.GetCurrentHandler().clhd().caek()[lineImage.csve()[index++]]));
							}
						}
						else
						{
							lineImageCell.__nd8bd08f7696c346549c81b1e(new ContextBinding(ColorValue6.gpeg(lineImage.csvc()[index++])));
						}
						this.GetCurrentHandler().__nc062bf116f2502370ed6eb7f(lineImageCell);
					
				}
			}
		}
	}
}
