/// <summary>
/// Represents the pattern step·n + offset. Describe renders it as text: (2, −1) gives "2n-1", (−1,
/// 3) gives "-n+3", and (0, 3) gives "3". Matches is true when index equals step·n + offset for
/// some whole n ≥ 0, tested with float division. For example, (2, 1) matches 5 (ratio 2) but not 4
/// (ratio 1.5). A step of 0 matches only the offset itself.
/// </summary>
internal sealed class LinearExpression
{
   private readonly int step;
   private readonly int offset;
   public LinearExpression(int step, int offset)
   {
       this.step = step;
       this.offset = offset;
   }
   public string Describe()
   {
       int value;
       if (step == 0)
       {
           value = offset;
           return value.ToString();
       }
       System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
       if (step == -1)
       {
           stringBuilder.Append('-');
       }
       else
       {
           if (step != 1)
           {
               stringBuilder.Append(step);
           }
       }

       stringBuilder.Append('n');
       if (offset != 0)
       {
           if (offset > 0)
           {
               stringBuilder.Append('+');
           }
           stringBuilder.Append(offset);
       }
       return stringBuilder.ToString();
   }
   public bool Matches(int index)
   {
       if (step == 0)
       {
           return index == offset;
       }
       float ratio = (float)(index - offset) / (float)step;
       if (ratio < 0f)
       {
           return false;
       }
       return ratio - (float)((int)ratio) == 0f;
   }
}
