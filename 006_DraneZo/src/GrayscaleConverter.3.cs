/// <summary>
/// Конвертер изображения из трехкомпонентного BGR в оттенки серого.
/// </summary>
sealed class GrayscaleConverter : PixelConverter2
{
    // Конвертация цветового пространства трехкомпонентного изображения
    // в изображение в оттенках серого.
    override protected void ConvertPixels( byte[] source, int sourceOffset, int startIndex, int width,
                                  int height, byte[] destination, int destinationOffset, int destinationStride )
    {
        int destinationIndex;

        // Цикл по строкам обрабатываемого изображения.
        //
        for (int row = 0; row < height; row++)
        {
            // Rows advance by aylt so source row padding is skipped.
            int rowStart = sourceOffset + aylt * row;
            destinationIndex = row * destinationStride + destinationOffset;

            int sourceIndex = rowStart;

            // Цикл по строке обработки изображения
            //
            for (int column = 0; column < width; column++)
            {
                byte blue = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte red = source[sourceIndex++];

                // Пересчитываем в соответствии с формулой трехцветное изображение
                // в изображение в оттенках серого.
                destination[destinationIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
            }
        }
    }
}
