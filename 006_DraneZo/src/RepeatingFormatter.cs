using System.Text;


internal sealed class RepeatingFormatter : RenderBase2

{

    /// <summary>
    /// Zero or negative numbers go to another formatter. Otherwise symbol index is (pageNumber-1) %
    /// count and it repeats (pageNumber-1)/count + 1 times: with 26 symbols, 28 yields index 1
    /// repeated twice.
    /// </summary>
    public override string GetMessage(int pageNumber, bool prefix)

    {

        if (pageNumber <= 0)

        {

            return (GetSource().byok()).GetMessage(pageNumber);

        }

        StringBuilder stringBuilder = new StringBuilder();

        int count = GetSource().bynx().Count;

        int num = (pageNumber - 1) % count;

        int num2 = (pageNumber - 1) / count;

        do

        {

            stringBuilder.Append(GetSource().bynx()[num]);

            num2--;

        }

        while (num2 >= 0);

        // The extra text is appended when prefix is true and inserted at the front otherwise.
        if (!string.IsNullOrEmpty(GetSource().byny()))

        {

            if (prefix)

            {

                stringBuilder.Append(GetSource().byny());

            }

            else

            {

                stringBuilder.Insert(0, GetSource().byny());

            }

        }

        return stringBuilder.ToString();

    }
}
