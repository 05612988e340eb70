using System;

internal sealed class ProcessLauncher : LayoutBase
{
    public ProcessLauncher() { Initialize(this); }
    protected static void Initialize(ProcessLauncher a) { }

    /// <summary>
    /// With b null, a is a whole command line run through a shell chosen by aaxd.gvdh(). Otherwise
    /// a is the executable and b holds its arguments.
    /// </summary>
    public static System.Diagnostics.Process StartProcess(string a, ObjectList<string> b)
    {
        System.Diagnostics.Process c = new System.Diagnostics.Process();
        c.StartInfo.CreateNoWindow = true;
        // Redirection needs UseShellExecute false, which both branches set. Otherwise
        // Process.Start throws InvalidOperationException.
        c.StartInfo.RedirectStandardOutput = true;
        c.StartInfo.RedirectStandardInput = true;
        c.StartInfo.RedirectStandardError = true;
        if (b == null)
        {
            if (aaxd.gvdh() == StringDecoder.cnxq(-1297348545))
            {
                // The environment variable overrides the default shell program when it is set.
                string f = System.Environment.GetEnvironmentVariable(StringDecoder.cnxq(-1297012745));
                c.StartInfo.FileName = f != null ? f : StringDecoder.cnxq(-1297012799);
                c.StartInfo.Arguments = Formatter.dwhw(Formatter.dwhw(StringDecoder.cnxq(-1297012781), a), StringDecoder.cnxq(-1297760895));
            }
            else
            {
                c.StartInfo.FileName = StringDecoder.cnxq(-1297012770);
                c.StartInfo.Arguments = BuildArguments(new ObjectList<string>(new string[] { StringDecoder.cnxq(-1297012824), a }));
            }

            c.StartInfo.UseShellExecute = false;
        }
        else
        {
            // When a contains either substring, it is rewritten by dxw.biln before use.
            if (TextSearch.fbbn(a, StringDecoder.cnxq(-1297771144), default(Tolerance<int>)) != -1 || TextSearch.fbbn(a, StringDecoder.cnxq(-1297770963), default(Tolerance<int>)) != -1)
            {
                a = dxw.biln(a);
            }

            c.StartInfo.FileName = a;
            c.StartInfo.UseShellExecute = false;
            c.StartInfo.Arguments = BuildArguments(b);
        }

        return c;
    }

    /// <summary>
    /// Each argument is quoted and the results are joined with a separator.
    /// </summary>
    public static string BuildArguments(ObjectList<string> a)
    {
        if (aaxd.gvdh() == StringDecoder.cnxq(-1297348545))
        {
            ObjectList<string> b = new ObjectList<string>(new string[0]);
            for (int c = 0; c < a.dwmw; c++)
            {
                string d = a[c];
                b.dwnh(lhw.dclz(d, false));
            }

            return b.__n5c1984cdf0a2a0629bc99673(StringDecoder.cnxq(-1297775976));
        }
        else
        {
            ObjectList<string> e = new ObjectList<string>(new string[0]);
            for (int f = 0; f < a.dwmw; f++)
            {
                string d = a[f];
                Output b = new Output();
                b.agvw.Append('"');
                for (int g = 0; g < d.Length; g++)
                {
                    Tolerance<int> h = TextSearch.fbbm(d, g);
                    // Only characters for which h.euzx holds are checked for escaping.
                    if (h.euzx)
                    {
                        int i = h.euzw;
                        // A backslash (92) goes before every quote or backslash, so a"b\c becomes
                        // "a\"b\\c".
                        if (i == '"' || i == '\\')
                        {
                            b.__n4f7985dedeee82fea9d601fb(92);
                        }
                    }

                    b.__n4f7985dedeee82fea9d601fb(h.euzw);
                }

                b.agvw.Append('"');
                e.dwnh(b.agvw.ToString());
            }

            return e.__n5c1984cdf0a2a0629bc99673(StringDecoder.cnxq(-1297775976));
        }
    }
}
