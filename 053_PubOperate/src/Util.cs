/*
 * Process-wide helpers for memory trimming, console logging, two page-range parsers with different
 * rules, and a lookup of installed TrueType fonts by family name. OperPdf and pdfCompress call
 * memoryDispose between document steps, and OperPdf uses GetFontList to find a watermark font.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;

internal class Util
{
    [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
    public static extern int SetProcessWorkingSetSize(IntPtr process, IntPtr minSize, IntPtr maxSize);

    /// <summary>
    /// Forces a full garbage collection and, when objClass is given, removes it from finalization.
    /// On Windows NT it then asks the system to trim the process working set; passing -1 for both
    /// sizes requests that as much memory as possible be paged out.
    /// </summary>
    public static void memoryDispose(object objClass = null)
    {
        GC.Collect();
        if (objClass != null)
        {
            GC.SuppressFinalize(objClass);
        }
        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        {
            SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, new IntPtr(-1), new IntPtr(-1));
        }
    }

    /// <summary>
    /// Writes the message to standard output.
    /// </summary>
    public static void writelog(string strLogInfo, string fileName = null)
    {
        Console.WriteLine(strLogInfo);
    }

    /// <summary>
    /// Parses a comma-separated list where each part is a page or a range, keeping order and
    /// duplicates. Example: "1,3-5,8-6" gives 1,3,4,5,8,7,6, since reversed ranges count down. A
    /// range with one side empty or zero yields just the other number ("-4" gives 4, "0-0" gives
    /// nothing). A part that is not a number throws FormatException.
    /// </summary>
    public static int[] GetPageList(string pageRange)
    {
        ArrayList arrayList = new ArrayList();
        string[] parts = pageRange.Split(new char[]
        {
            ','
        });
        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i];
            if (!(part == ""))
            {
                string[] bounds = part.Split(new char[]
                {
                    '-'
                });
                if (bounds.Length == 1)
                {
                    if (bounds[0] != "")
                    {
                        arrayList.Add(int.Parse(bounds[0]));
                    }
                }
                else if (bounds.Length > 1)
                {
                    int first = 0;
                    int last = 0;
                    if (bounds[0] != "")
                    {
                        first = int.Parse(bounds[0]);
                    }
                    if (bounds[1] != "")
                    {
                        last = int.Parse(bounds[1]);
                    }
                    if (first == 0 || last == 0)
                    {
                        if (first != last)
                        {
                            if (first == 0)
                            {
                                arrayList.Add(last);
                            }
                            else
                            {
                                arrayList.Add(first);
                            }
                        }
                    }
                    else if (first == last)
                    {
                        arrayList.Add(first);
                    }
                    else if (first < last)
                    {
                        for (int j = first; j <= last; j++)
                        {
                            arrayList.Add(j);
                        }
                    }
                    else
                    {
                        for (int j = first; j >= last; j--)
                        {
                            arrayList.Add(j);
                        }
                    }
                }
            }
        }
        return (int[])arrayList.ToArray(typeof(int));
    }

    /// <summary>
    /// Returns null for an empty pageSet, or when a part has no second bound to split, as with
    /// "abc" or the empty part in "1,,2"; the error is caught inside. Single numbers are kept as
    /// written, including duplicates and values below 1, if they do not exceed count. Ranges are
    /// swapped when reversed, limited to 1..count and added only once. A count of -1 removes the
    /// upper limit. Example: "8-6,2" with count 7 gives 6,7,2.
    /// </summary>
    public static List<int> GetPage(string pageSet, int count)
    {
        if (string.IsNullOrEmpty(pageSet))
        {
            return null;
        }
        List<int> list = new List<int>();
        try
        {
            string[] parts = pageSet.Split(new char[]
            {
                ','
            });
            for (int i = 0; i < parts.Length; i++)
            {
                int page = 0;
                if (!parts[i].Contains("-") && int.TryParse(parts[i].Trim(), out page))
                {
                    if (count == -1 || page <= count)
                    {
                        list.Add(page);
                    }
                }
                else
                {
                    int first = 0;
                    int last = 0;
                    string[] bounds = parts[i].Split(new char[]
                    {
                        '-'
                    });
                    int.TryParse(bounds[0], out first);
                    int.TryParse(bounds[1], out last);
                    if (first >= last)
                    {
                        int temp = first;
                        first = last;
                        last = temp;
                    }
                    for (int j = first; j <= last; j++)
                    {
                        if (j > 0)
                        {
                            if (j <= count || count == -1)
                            {
                                if (!list.Contains(j))
                                {
                                    list.Add(j);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch
        {
            return null;
        }
        return list;
    }

    /// <summary>
    /// Maps each installed TrueType font's lower-cased family name to its file path. File names
    /// come from the Windows font registry key and are resolved under the system Fonts folder. Only
    /// existing .ttf files are read, the first file seen for a family wins, and a file that fails
    /// to load is skipped.
    /// </summary>
    public static Dictionary<string, string> GetFontList()
    {
        Dictionary<string, string> fontList = new Dictionary<string, string>();
        RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts", false);
        string[] valueNames = registryKey.GetValueNames();
        string sysPath = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.System)).FullName;
        string fontPath = Path.Combine(sysPath, "Fonts");
        string val = "";
        foreach (string name in valueNames)
        {
            string fontName = registryKey.GetValue(name).ToString();
            // Path.Combine returns fontName unchanged when the registry value is already an
            // absolute path.
            string fontFilePath = Path.Combine(fontPath, fontName);
            if (Path.GetExtension(fontFilePath).Equals(".ttf", StringComparison.InvariantCultureIgnoreCase) && File.Exists(fontFilePath))
            {
                PrivateFontCollection pf = new PrivateFontCollection();
                try
                {
                    pf.AddFontFile(fontFilePath);
                    string key = pf.Families[0].Name.ToLower();
                    if (!fontList.TryGetValue(key, out val))
                    {
                        fontList[key] = fontFilePath;
                    }
                }
                catch
                {
                }
                finally
                {
                    pf.Dispose();
                }
            }
        }
        registryKey.Close();
        return fontList;
    }
}
