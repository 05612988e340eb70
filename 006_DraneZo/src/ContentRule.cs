/*
 * Decides whether a dictionary passes a check by reading raw bytes from the document's page
 * source. The read starts at an offset taken from the dictionary's own entry, and the code
 * compares the bracketed byte run it finds there with bytes derived from that entry. An unmet
 * precondition, a missing offset, a non-matching key text or an out-of-range read all yield true.
 * Only a wrong opening byte or a mismatched run yields false.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class ContentRule : RuleBase2
{
    public override string Name
    {
        get
        {
            return StringTable.agcb(1670464395);
        }
    }

    public override bool Matches(PdfDictionary dictionary, IPdfDocument document)
    {
        byte[] array = null;
        int position = 0;
        // Only two cases are checked: documents whose page source list holds more than one item,
        // and dictionaries that carry the looked-up key; everything else passes.
        if (document.GetPages().__ne9eef83b4b47a9c4d82bb11c().__n4659c16e70fd4c2ce23bf8a7() != null && document.GetPages().__ne9eef83b4b47a9c4d82bb11c().__n4659c16e70fd4c2ce23bf8a7().Count > 1 && dictionary.__nfbb0dbb89686737b6c5a7a0a(StringTable.agcb(1670506792)))
        {
            IOwnedList filterList = dictionary[StringTable.agcb(1670506792)].GetNamedMap();
            if (filterList == null)
            {
                return true;
            }
            try
            {
                array = new byte[9];
                // Element 2 of the map gives the position of the key text in the source, and num
                // adds 2 to it.
                INumeric offset = filterList[2].__n4b17adbd10833600b4704436();
                if (offset == null)
                {
                    return true;
                }
                int num = 2 + offset.AsInt();
                // The body either breaks or returns, so it runs at most once.
                while (true)
                {
                    document.GetPages().__ne9eef83b4b47a9c4d82bb11c().__nd531feba5cf1e953ebec6b2a(array, num, 0, array.Length);
                    if (!(Encoding.ASCII.GetString(array) == StringTable.agcb(1670506792)))
                    {
                        break;
                    }
                    // Skips one byte past the 9-byte key: with an offset of 100, num is 102, the
                    // key fills 102 to 110, and the opening byte is read at 112.
                    position = num + array.Length + 1;
                    array = new byte[1];
                    document.GetPages().__ne9eef83b4b47a9c4d82bb11c().__nd531feba5cf1e953ebec6b2a(array, position, 0, 1);
                    if (array[0] != 91)
                    {
                        return false;
                    }
                    List<byte> list = new List<byte>();
                    list.Add(array[0]);
                    // Collects bytes one at a time, up to and including the first byte 93, which
                    // stays in the list.
                    do
                    {
                        document.GetPages().__ne9eef83b4b47a9c4d82bb11c().__nd531feba5cf1e953ebec6b2a(array, ++position, 0, 1);
                        list.Add(array[0]);
                    }
                    while (array[0] != 93);
                    byte[] array4 = Codec.bwps(filterList.__n77fecbd6f4f9a64fc2da2e12());
                    byte[] array5 = list.ToArray();
                    int num2 = array4.Length;
                    // The run must equal the bytes that Codec.bwps produces from the map, in
                    // length and in every byte, including the opening and closing bytes.
                    if (num2 != array5.Length)
                    {
                        return false;
                    }
                    for (int i = 0; i < num2; i++)
                    {
                        if (array4[i] != array5[i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return true;
            }
            catch (IndexOutOfRangeException)
            {
                // A read or index past the available data counts as a pass, not a failure.
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                return true;
            }
        }
        return true;
    }
}
