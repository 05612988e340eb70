/*
 * Keeps a processing stage as one of four shared instances that each map to a resource string, and
 * describes a file plus an optional page selection. ExtractParameters builds that selection from a
 * page list or a start/end range, and GetUpTo falls back to every page from 1 to a count when
 * nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Imaging;
using System.Linq;
internal sealed class ClientCredentials 
{ 
    private StageId kind; 
    private ClientCredentials(StageId stage) 
    { 
        SetKind(stage);
    } 
    /// <summary>
    /// These instances are created once, at type initialization; because SetKind is public,
    /// changing the kind on one of them is seen by every holder of that reference.
    /// </summary>
    public static ClientCredentials Initial = new ClientCredentials(StageId.Initial); 
    public static ClientCredentials Running = new ClientCredentials(StageId.Running); 
    public static ClientCredentials Waiting = new ClientCredentials(StageId.Waiting); 
    public static ClientCredentials Done = new ClientCredentials(StageId.Done); 
    public StageId GetKind() 
    { 
        return kind;
    } 
    public void SetKind(StageId stage) 
    { 
        kind = stage;
    } 
    public string Describe() 
    { 
        // A StageId outside the four listed cases reaches default and throws NotSupportedException
        // instead of returning text.
        switch (GetKind()) 
        { 
                                    case StageId.Initial:
                return DescribeInitial();
                        case StageId.Running:
                return ResourceStrings.GetString(-1934656322);
                        case StageId.Waiting:
                return ResourceStrings.GetString(-1934656322);
                        case StageId.Done:
                return ResourceStrings.GetString(-1934656439);
            default:
                throw new System.NotSupportedException(ResourceStrings.GetString(-1934656491));
        } 
    } 
    private static string DescribeInitial() 
    { 
        return ResourceStrings.GetString(-1934656460);
    } 
}
internal class ExtractParameters : FileDescriptor 
{ 
    /// <summary>
    /// Stays null with the parameterless or two-argument constructors; GetItems then returns an
    /// empty list.
    /// </summary>
    internal PageSelection source; 
    internal ExtractParameters() { }
    internal ExtractParameters(FileFormat2 format, string path) : base(format,path) { }
    internal ExtractParameters(FileFormat2 format, string path, PageSelection selection) : base(format,path) 
    { 
        source = selection;
    } 
    internal ExtractParameters(FileFormat2 format, string path, int[] pages) : base(format,path) 
    { 
        source = new IntListValue(pages);
    } 
    internal ExtractParameters(FileFormat2 format, string path, int startPage, int endPage, RangeKind rangeKind) : base(format,path) 
    { 
        source = new PageRangeSelector(startPage,endPage,rangeKind);
    } 
    public System.Collections.Generic.List<int> GetItems() 
    { 
        if (source != null) 
        { 
            return source.Items();
        } return new System.Collections.Generic.List<int>(); 
    } 
    public System.Collections.Generic.List<int> GetUpTo(int count) 
    { 
        System.Collections.Generic.List<int> items = GetItems();
        // With no selection and count 3, this yields [1, 2, 3]; a count of 0 or below yields an
        // empty list, and Math.Max stops a negative capacity from throwing
        // ArgumentOutOfRangeException.
        if (items.Count == 0) 
        { 
            items = new System.Collections.Generic.List<int>(Math.Max(count, 0));
            for (int page = 1; page <= count; page++) 
            { 
                items.Add(page);
            }
        } 
        return items;
    } 
}
