/*
 * Resolves a handler's name. One reserved name maps to a path built from the content's bpke value.
 * Any other name maps to itself only if, wrapped in a delimiter on both sides, it matches a shared
 * regex pattern.
 */
using System;

internal sealed class PatternResolver : HandlerBase
{
    private static string pattern = StringTable.gsek(-702332402);
    
    public PatternResolver(string name, ContentBase2 content)
    {
        fung = name;
        fune = content;
        funj = false;
        funf = StringTable.gsek(-702332359);
    }
    
    public override void Resolve()
    {
        if (fung.Equals(StringTable.gsek(-702288639)))
        {
            funh = PathUtil.fxnl(fune.bpke, StringTable.gsek(-702332588));
            return;
        }
        
        // If neither branch applies, funh keeps whatever value it already held.
        if (RegexHelper.gcof(pattern, StringTable.gsek(-702304071) + fung + StringTable.gsek(-702304071), true))
        {
            funh = fung;
        }
    }
    
    public override void Initialize(ContentBase2 content)
    {
    }
    
    /// <summary>
    /// Runs the same wrapped-name regex test as Resolve but touches no instance state.
    /// </summary>
    public static bool MatchesPattern(string name)
    {
        if (RegexHelper.gcof(pattern, StringTable.gsek(-702304071) + name + StringTable.gsek(-702304071), true))
        {
            return true;
        }
        
        return false;
    }
}
