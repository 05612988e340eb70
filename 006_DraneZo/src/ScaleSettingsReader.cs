/*
 * Reads setting lines for a scaled node and applies them through the base class setters. Two keys
 * go straight to fewx and fewz, and three others set the horizontal and vertical margins. When any
 * margin was given, derived sizes and offsets are recomputed from it.
 */
using System;
using System.Collections.Generic;
sealed class ScaleSettingsReader : ScaledNodeBase
{
    public ScaleSettingsReader(bpo source,List<string> lines): base(source){
        // -1 marks a margin as not given; a parsed value of exactly -1 is treated the same way.
        float marginX = -1,marginY = -1;
        
        foreach(string line in lines)
        {
            if(line.Contains(StringTable.aavq(244377815)))
            {
                // The value is the trimmed text after the first separator token. If the token is
                // absent, IndexOf gives -1, so the whole line is parsed.
                fewx(gkw.brkg(line.Substring(line.IndexOf(StringTable.aavq(243399618), StringComparison.InvariantCulture) + 1).Trim()));
                continue;
            }
            // Keys are tested in this order and only the first one found in a line counts; a later
            // line overwrites an earlier margin.
            if(line.Contains(StringTable.aavq(244377828)))
            {
                fewz(gkw.brkg(line.Substring(line.IndexOf(StringTable.aavq(243399618), StringComparison.InvariantCulture) + 1).Trim()));
            }
            else if (line.Contains(StringTable.aavq(243303750)))
            {
                marginX = gkw.brkg(line.Substring(line.IndexOf(StringTable.aavq(243399618), StringComparison.InvariantCulture) + 1).Trim());
                marginY = marginX;
            }
            else if(line.Contains(StringTable.aavq(243335070)))
            {
                marginY = gkw.brkg(line.Substring(line.IndexOf(StringTable.aavq(243399618), StringComparison.InvariantCulture) + 1).Trim());
            }
            else if(line.Contains(StringTable.aavq(243303560)))
            {
                marginX = gkw.brkg(line.Substring(line.IndexOf(StringTable.aavq(243399618), StringComparison.InvariantCulture) + 1).Trim());
            }
        }
        
        // If both margins stay negative, nothing is recomputed. Otherwise an unset margin falls
        // back to fexs() or fext().
        if(marginX>=0||marginY>=0)
        {
            marginX= marginX.Equals(-1) ? fexs() : marginX;
            marginY= marginY.Equals(-1) ? fext() : marginY;
            
            // Each dimension loses one margin per side. For example, feww() of 600 with marginX 50
            // gives 500.
            feyv( feww() - 2 * marginX);
            feyx( fewy() - 2 * marginY);
            
            fexb( feyu());
            fexd( feyw());
            
            // For example, marginX 100 gives fexj(27.73). The vertical offset also subtracts
            // fexo() and fexq().
            fexj(marginX - 72.27f);
            fexn(marginY - 72.27f - fexo() - fexq());
        }
    }
}
