/// <summary>
/// Палитровая специальная цветовая компонента.
/// На входе трехкомпонентные данные, преобразуемые
/// через таблицу цветов.
/// На выходе индексы палитры с заданной битностью выходного
/// обрабатываемого изображения.
/// </summary>
sealed partial class BitPackedIndexEncoder : ColorLookupBase
{
    override protected void ConvertPixels( byte[] source, int sourceOffset, int startIndex,
                                  int width, int height, byte[] destination, int destinationOffset, int destinationStride )
    {
        // Sets where the first index of the row lands in its byte. Example with aylp = 2 and ayly
        // = 4: startIndex / aylw % 4 = 1 gives (4 - 1 - 1) * 2 = 4, the second-highest 2-bit slot.
        int shift = ( ayly - startIndex / aylw % ayly - 1 ) * aylp;

        PackIndexRows( source, sourceOffset, startIndex, width, height, destination, destinationOffset, destinationStride, shift );
    }

    // Подготовка палитры и параметров упаковки индексов.
    override protected void Initialize()
    {
        base.Initialize();
        // Depths of 8 bits or less require a palette; ayma null is rejected only then.
        if (aylp <= 8 && ayma == null)
        {
            throw new System.ArgumentNullException( StringTable.ypf( 1422854166 ) );
        }
        bfoz = new PaletteMap( ayma );
        // Example: aylp = 4 gives 16 colours, so bfpa = 15 and bfpb = 4, the shift of the highest
        // 4-bit slot in a byte.
        int colorCount = ( int ) System.Math.Pow( 2d, aylp );
        bfpa = colorCount - 1;
        bfpb = 8 - aylp;
    }

    protected void PackIndexRows( byte[] source, int sourceOffset, int startIndex, int width,
                                 int height, byte[] destination, int destinationOffset, int destinationStride, int firstShift )
    {
        int sourceIndex;          // индекс обрабатываемого байта в исходном растре

        for (int row = 0; row<height; row++ )
        {
            int rowStart = sourceOffset + aylt * row; // индекс в исходном растре
            int destinationIndex = row * destinationStride + destinationOffset;  // индекс в выходном растре

            int shift = firstShift;
            sourceIndex = rowStart;
            for (int column = 0; column < width; column++)
            {
                byte first   = source[sourceIndex++];
                byte second  = source[sourceIndex++];
                byte third   = source[sourceIndex++];
                // Each channel is a lookup in the shared table at the offset blxl() plus first
                // plus a term from the other two components; OR with -16777216 sets alpha to 0xFF.
                int color  = csrf.blxn()[csrf.blxl() + first + ColorLookupBase.csrj[third]] << 16
                           | csrf.blxn()[csrf.blxl() + first + IntegerMath.fzgg(ColorLookupBase.csrh[second]+ColorLookupBase.csri[third],16)] << 8
                           | csrf.blxn()[csrf.blxl() + first + ColorLookupBase.csrg[second]]
                           | -16777216;
                int argb   = color;

                int index;                 // индекс цвета из массива палитры
                //
                // Сравниваем цвет точки с цветами палитры.
                //
                index = bfoz.dckw( argb );

                // Проверяем найденный индекс на выход за границы допустимых значений.
                // Такое не должно происходить при работе со штатными изображениями палитровых цветов.
                if (index > bfpa)
                    index = aymd;

                byte bits    = ( byte ) (index << shift) ;
                // The accumulator is a field, so a partly filled byte is carried over between
                // calls until flushed.
                bfoy |= bits;

                shift -= aylp;
                // A byte is written when its slots run out or at the last pixel of a row, so every
                // row ends on a byte boundary.
                if (shift < 0 || column + 1 == width)
                {
                    shift = bfpb;
                    destination[destinationIndex++] = bfoy;
                    bfoy = ( byte ) 0;
                }
            }

        }
    }

    // Упаковка индексов палитры для планарных данных в заданной области.
    override protected void ConvertPixels( Bounds2 bounds, byte[][] planes,
                                  int planeOffset, int startIndex, int width, int height,
                                  byte[] destination, int destinationOffset,
                                  int destinationStride,
                                  int planeStride )
    {
        int column, row;           // индексы обрабатываемого пикселя. Используются в циклах
        int destinationIndex;      // текущий индекс в приемном массиве.
        int index;                 // индекс цвета из массива палитры
        int position;              // Временное значение смещения в растре для пикселя.
        int shift;                 // Текущее значение сдвига в приемном байте.
        byte second, third;        // Значения цветовых компонент обрабатываемого пикселя.
        int argb;                  // Значение ARGB-цвета.

        // Same starting slot rule as the interleaved version.
        int firstShift = ( ayly - startIndex / aylw % ayly - 1 ) * aylp;

        // Определяем шаг перехода к следующей строке исходного массива.
        int rowSkip = planeStride - bounds.chyb();

        // Определяем смещение для первого обрабатываемого пикселя.
        position = planeOffset + bounds.chyf() + bounds.chyh()*planeStride;

        // Считываем таблицу для конвертации цветового 
        // пространства изображения.
        int tableOffset = csrf.blxl();
        byte[] table = csrf.blxn();

        // Ссылки на цветовые компоненты обрабатываемого изображения.
        byte[] firstPlane = planes[0];
        byte[] secondPlane = planes[1];
        byte[] thirdPlane = planes[2];

        // Each row starts at destinationOffset plus row * destinationStride.
        destinationIndex = destinationOffset;

        int maxIndex = bfpa;
        int fallbackIndex = aymd;
        int bitsPerIndex = aylp;

        // Первоначальное значение приемного байта.
        byte accumulator = bfoy;

        int resetShift = bfpb;

        // Rows are counted by bounds.chyd(), not height.
        for (row = 0; row < bounds.chyd(); row++)
        {
            shift = firstShift;
            destinationIndex = row * destinationStride + destinationOffset;

            for (column = bounds.chyf(); column < bounds.chyj(); column++)
            {
                // Получаем компоненты цвета
                byte first = firstPlane[position];
                second = secondPlane[position];
                third = thirdPlane[position];

                // Определяем индекс цвета
                int tableIndex = tableOffset + first;

                // Проводим конвертацию цветового пространства изображения
                // с учетом таблицы.
                byte red = table[tableIndex + ColorLookupBase.csrj[third]];
                byte green = table[tableIndex + (ColorLookupBase.csrh[second] + ColorLookupBase.csri[third] >> 16)];
                byte blue = table[tableIndex + ColorLookupBase.csrg[second]];

                argb = -16777216 | red << 16 | green << 8 | blue;

                //
                // Сравниваем цвет точки с цветами палитры.
                //
                index = bfoz.dckw (argb);

                // Проверяем найденный индекс на выход за границы допустимых значений.
                // Такое не должно происходить при работе со штатными изображениями 
                // палитровых цветов.
                if (index > maxIndex)
                    index = fallbackIndex;

                // Сдвигаем текущее значения в буфере
                byte bits = (byte) (index << shift);
                // Записываем новое значение
                accumulator |= bits;

                // Сдвигаем значение счетчика записи битов
                shift -= bitsPerIndex;

                // Проверяем необходимость записи данных в приемный массив.
                // В случае, когда обработанные данные превысили 7 или 
                // по окончании строки, данные записываются в приемный массив.
                if (shift < 0 || column + 1 == bounds.chyj())
                {
                    shift = resetShift;
                    destination[destinationIndex++] = accumulator;
                    accumulator = ( byte ) 0;
                }

                position++;

            }
            // Подсчитываем смещение до начала следующей
            // строки исходного массива.
            position += rowSkip;
        }
    }
}
