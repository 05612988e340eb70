/// <summary>
/// Палитровая специальная цветовая компонента.
/// На входе трехкомпонентные RGB-данные.
/// На выходе индексы палитры с заданной битностью выходного
/// обрабатываемого изображения.
/// </summary>
sealed class IndexedBitPackWriter : BitPackWriterBase
{
    override protected void PackRows( byte[] source, int sourceOffset, int startIndex, int width,
                                 int height, byte[] destination, int destinationOffset, int destinationStride, int firstShift )
    {
        int rowStart;             // индекс в исходном растре
        int destinationIndex;     // текущий индекс в приемном массиве.
        int sourceIndex;          // Временный индекс
        int shift;                // индекс бита в приемном байте
        byte red, green, blue;    // Значения цветовых компонент пикселя.
        int argb;                 // Значение ARGB-цвета.

        for (int row=0; row<height; row++ )
        {
            rowStart = sourceOffset + aylt * row; // индекс в исходном растре
            destinationIndex = row * destinationStride + destinationOffset;  // индекс в выходном растре

            shift = firstShift;
            sourceIndex = rowStart;
            for (int column = 0; column < width; column++)
            {
                red = source[sourceIndex++];
                green = source[sourceIndex++];
                blue  = source[sourceIndex++];

                argb = -16777216 | red << 16 | green << 8 | blue;

                int index;                 // индекс цвета из массива палитры
                //
                // Сравниваем цвет точки с цветами палитры.
                //
                index = bfrx.dckw( argb );

                // Проверяем найденный индекс на выход за границы допустимых значений.
                // Такое не должно происходить при работе со штатными изображениями палитровых цветов.
                if (index > bfrw)
                    index = aymd;

                // The cast keeps only the low 8 bits, so the shift must leave the index inside one
                // byte.
                byte bits  = ( byte ) (index << shift);
                bgib |= bits;

                shift -= aylp;
                // Bytes are flushed when the slots are full or at the end of each row, so a new
                // row never shares a byte with the previous one.
                if (shift < 0 || column + 1 == width)
                {
                    shift = bfry;
                    destination[destinationIndex++] = bgib;
                    bgib = ( byte ) 0;
                }
            }

        }
    }
}
