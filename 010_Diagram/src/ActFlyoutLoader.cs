/*
 * Moves the cells and item fields of one Act between the sheet and the list it writes to.
 * OnInitialize registers a pair of methods on this object, named by string, for each cell name.
 * OnFinish walks the "User" elements and looks each element name up in a shared table to get an
 * index. It then calls one no-argument method that passes an Act cell to HandleCell.
 * ReadItemFields and WriteItemFields copy IX, Name, NameU, ID and Del in the same order, and
 * WriteFooter writes the cells through the overloads that take a cell name.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;

class ActFlyoutLoader : ElementBase
{
    /// <summary>
    /// The Act whose cells and item fields are read and written; set once in the constructor and
    /// used by every Write method below.
    /// </summary>
    Act act;

    /// <summary>
    /// The element info given to the base comes from the same act, so the base and this field
    /// describe one object.
    /// </summary>
    public ActFlyoutLoader(Act act, DisposableBase2 owner) : base(act.GetElementInfo(), owner)
    {
        this.act = act;
    }

    override protected void OnInitialize()
    {
        // Each name gets a two-entry MethodInvoker array; the methods are named by strings, so the
        // compiler does not check them against the public methods below.
        GetProperties().Register("FlyoutChild",
         new MethodInvoker[] { new MethodInvoker(this,"WriteValuelessAttribute"),new MethodInvoker(this,"WriteFlyoutChildValues") });
        GetProperties().Register("Menu",
         new MethodInvoker[] { new MethodInvoker(this,"WriteMenuValues"),new MethodInvoker(this,"WriteValuelessAttribute") });
        GetProperties().Register("Action",
         new MethodInvoker[] { new MethodInvoker(this,"WriteActionValues"),new MethodInvoker(this,"WriteValuelessAttribute") });
        GetProperties().Register("Checked",
         new MethodInvoker[] { new MethodInvoker(this,"WriteCheckedValues"),new MethodInvoker(this,"WriteValuelessAttribute") });

        GetProperties().Register("Disabled",
         new MethodInvoker[] { new MethodInvoker(this,"WriteValuelessAttribute"),new MethodInvoker(this,"WriteDisabledValues") });
        GetProperties().Register("ReadOnly",
         new MethodInvoker[] { new MethodInvoker(this,"WriteValuelessAttribute"),new MethodInvoker(this,"WriteReadOnlyValues") });
        GetProperties().Register("Invisible",
         new MethodInvoker[] { new MethodInvoker(this,"WriteValuelessAttribute"),new MethodInvoker(this,"WriteInvisibleValues") });
        GetProperties().Register("BeginGroup",
         new MethodInvoker[] { new MethodInvoker(this,"WriteValuelessAttribute"),new MethodInvoker(this,"WriteBeginGroupValues") });
        GetProperties().Register("ButtonFace",
         new MethodInvoker[] { new MethodInvoker(this,"WriteButtonFaceValues"),new MethodInvoker(this,"WriteValuelessAttribute") });
        GetProperties().Register("SortKey",
         new MethodInvoker[] { new MethodInvoker(this,"WriteValuelessAttribute"),new MethodInvoker(this,"WriteSortKeyValues") });
    }

    override protected void OnFinish()
    {
        // Holds the name of the element most recently read; ReadNextElement refills it on each
        // pass.
        TokenReader name = new TokenReader();
        // The loop runs while ReadNextElement, given "User", reports another element.
        while (GetSheet().ReadNextElement(name, "User"))
        {
            String str;
            // An element with no name is skipped before the lookup, since Dictionary.TryGetValue
            // throws on a null key.
            if ((str = name.GetValue()) == null) continue;
                // The name-to-index table is built on first use and cached in
                // LookupTables.LookupTable023, so later calls reuse one instance; its capacity of
                // 11 matches the eleven names added.
                Dictionary<String,  int> hashtable = LookupTables.LookupTable023;
                if (hashtable == null)
                {
                    hashtable = new Dictionary<string, int>(11);
                    hashtable.Add("FlyoutChild",0);
                    hashtable.Add("Menu", 1);
                    hashtable.Add("Action", 2);
                    hashtable.Add("Checked", 3);
                    hashtable.Add("Disabled", 4);
                    hashtable.Add("ReadOnly",5);
                    hashtable.Add("Invisible", 6);
                    hashtable.Add("BeginGroup", 7);
                    hashtable.Add("ButtonFace", 8);
                    hashtable.Add("SortKey", 9);
                    hashtable.Add("TagName", 10);
                    LookupTables.LookupTable023=hashtable;
                }
                Int32 num;
                // Names not in the table are skipped, so unknown child elements do not stop the
                // loop.
                if (!hashtable.TryGetValue(str, out num))
                    continue;
                // The index picks one no-argument Write method; for example "SortKey" maps to 9
                // and runs WriteSortKeyValues, which hands act.SortKey to HandleCell.
                switch (num)
                {
                    case 0:
                        WriteMenuValues();
                        break;

                    case 1:
                        WriteActionValues();
                        break;

                    case 2:
                        WriteCheckedValues();
                        break;

                    case 3:
                        WriteDisabledValues();
                        break;

                    case 4:
                        WriteReadOnlyValues();
                        break;
                    case 5:
                        WriteInvisibleValues();
                        break;
                    case 6:
                        WriteBeginGroupValues();
                        break;
                    case 7:
                        WriteTagNameValues();
                        break;
                    case 8:
                        WriteButtonFaceValues();
                        break;
                    case 9:
                        WriteSortKeyValues();
                        break;
                    case 10:
                        WriteFlyoutChildValues();
                        break;
                }
        }
    }
    /// <summary>
    /// Writes ten cells, each through a name-taking overload that pairs the given name with an Act
    /// property; the calls run in the order listed, from "FlyoutChild" to "SortKey".
    /// </summary>
    override protected void WriteFooter()
    {
        WriteValuelessAttribute("FlyoutChild");
        WriteActionAttribute("Menu");
        WriteCheckedAttribute("Action");
        WriteDisabledAttribute("Checked");
        WriteReadOnlyAttribute("Disabled");
        WriteInvisibleAttribute("ReadOnly");
        WriteBeginGroupAttribute("Invisible");
        WriteTagNameAttribute("BeginGroup");
        WriteButtonFaceAttribute("ButtonFace");
        WriteSortKeyAttribute("SortKey");
    }

    /// <summary>
    /// Each field is read with its current value as the second argument, the same default pattern
    /// TextContentLoader uses with int.MinValue for an absent IX.
    /// </summary>
    override protected void ReadItemFields()
    {
        act.IX = GetSheet().ReadAttribute("IX", act.IX);
        act.Name = GetSheet().ReadAttribute("Name", act.Name);
        act.NameU = GetSheet().ReadAttribute("NameU", act.NameU);
        act.ID = GetSheet().ReadAttribute("ID", act.ID);
        act.Del = GetSheet().ReadAttribute("Del", act.Del);
    }

    /// <summary>
    /// Writes the same five fields in the same order that ReadItemFields reads them.
    /// </summary>
    override protected void WriteItemFields()
    {
        GetList().WriteAttribute("IX", act.IX);
        GetList().WriteAttribute("Name", act.Name);
        GetList().WriteAttribute("NameU", act.NameU);
        GetList().WriteAttribute("ID", act.ID);
        GetList().WriteAttribute("Del", act.Del);
    }

    /// <summary>
    /// Each no-argument Write*Values method hands one Act cell to HandleCell; OnFinish calls them
    /// from its switch.
    /// </summary>
    public void WriteFlyoutChildValues()
    {
        HandleCell(act.FlyoutChild);
    }

    public void WriteMenuValues()
    {
        HandleCell(act.Menu);
    }

    public void WriteActionValues()
    {
        HandleCell(act.Action);
    }

    public void WriteCheckedValues()
    {
        HandleCell(act.Checked);
    }

    public void WriteDisabledValues()
    {
        HandleCell(act.Disabled);
    }

    public void WriteReadOnlyValues()
    {
        HandleCell(act.ReadOnly);
    }

    public void WriteInvisibleValues()
    {
        HandleCell(act.Invisible);
    }
    public void WriteBeginGroupValues()
    {
        HandleCell(act.BeginGroup);
    }
    public void WriteTagNameValues()
    {
        HandleCell(act.TagName);
    }
    public void WriteButtonFaceValues()
    {
        HandleCell(act.ButtonFace);
    }
    public void WriteSortKeyValues()
    {
        HandleCell(act.SortKey);
    }

    /// <summary>
    /// The name-taking overloads pass the caller's name together with an Act property to the
    /// two-argument HandleCell; WriteFooter supplies the names.
    /// </summary>
    public void WriteValuelessAttribute(string name)
    {
        HandleCell(name, act.Menu);
    }

    public void WriteActionAttribute(string name)
    {
        HandleCell(name, act.Action);
    }

    public void WriteCheckedAttribute(string name)
    {
        HandleCell(name, act.Checked);
    }

    public void WriteDisabledAttribute(string name)
    {
        HandleCell(name, act.Disabled);
    }

    public void WriteReadOnlyAttribute(string name)
    {
        HandleCell(name, act.ReadOnly);
    }

    public void WriteInvisibleAttribute(String name)
    {
        HandleCell(name, act.Invisible);
    }

    public void WriteBeginGroupAttribute(String name)
    {
        HandleCell(name, act.BeginGroup);
    }

    public void WriteTagNameAttribute(String name)
    {
        HandleCell(name, act.TagName);
    }

    public void WriteButtonFaceAttribute(String name)
    {
        HandleCell(name, act.ButtonFace);
    }

    public void WriteSortKeyAttribute(String name)
    {
        HandleCell(name, act.SortKey);
    }
}
