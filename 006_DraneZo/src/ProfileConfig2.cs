/*
 * Builds a settings object from one XML element. ParseConfig creates an empty instance, and
 * ParseChildren scans the element's direct children, comparing each local name, ignoring case,
 * with six boolean permission names and two nested section names. A flag changes only when the
 * child's text parses as a bool; otherwise it keeps its earlier value, false by default. The two
 * nested children go to SectionData.Parse and ValueData.Parse. Unknown children are skipped, and
 * when a name repeats, the later child wins.
 */
using System;
using System.Xml;
internal sealed class ProfileConfig2
{
    /// <summary>
    /// The six flags match, in order, AllowAssembly, AllowDegradedPrinting, AllowExtract,
    /// AllowFillIn, AllowModifyAnnotations and AllowModifyForms.
    /// </summary>
    private bool optionA;
    private bool optionB;
    private bool optionC;
    private bool optionD;
    private bool optionE;
    private bool optionF;
    /// <summary>
    /// Filled from a PrintingAllowed child, and value from an AccessPermissions child; both stay
    /// null when no such child appears.
    /// </summary>
    private SectionData section;
    private ValueData value;
    internal bool GetOptionA() {
        return this.optionA;
    }
    internal void SetOptionA(bool value) {
        this.optionA = value;
    }
    internal bool GetOptionB() {
        return this.optionB;
    }
    internal void SetOptionB(bool value) {
        this.optionB = value;
    }
    internal bool GetOptionC() {
        return this.optionC;
    }
    internal void SetOptionC(bool value) {
        this.optionC = value;
    }
    internal bool GetOptionD() {
        return this.optionD;
    }
    internal void SetOptionD(bool value) {
        this.optionD = value;
    }
    internal bool GetOptionE() {
        return this.optionE;
    }
    internal void SetOptionE(bool value) {
        this.optionE = value;
    }
    internal bool GetOptionF() {
        return this.optionF;
    }
    internal void SetOptionF(bool value) {
        this.optionF = value;
    }
    internal SectionData GetSection() {
        return this.section;
    }
    internal void SetSection(SectionData value) {
        this.section = value;
    }
    internal ValueData GetValue() {
        return this.value;
    }
    internal void SetValue(ValueData value) {
        this.value = value;
    }
    /// <summary>
    /// The node must not be null; an element with no children gives all six flags false and both
    /// nested objects null.
    /// </summary>
    internal static ProfileConfig2 ParseConfig(XmlNode node)
    {
        ProfileConfig2 config = new ProfileConfig2();
        ParseChildren(node, config);
        return config;
    }
    private static void ParseChildren(XmlNode node, ProfileConfig2 config)
    {
        // Only direct children are read, and LocalName drops any namespace prefix. Text and
        // comment nodes are visited too, but their names such as "#text" match no branch.
        foreach (object obj in node.ChildNodes)
        {
            XmlNode xmlNode = (XmlNode)obj;
            bool flag = xmlNode.LocalName.Equals("AllowAssembly", StringComparison.OrdinalIgnoreCase);
            if (flag)
            {
                bool value;
                // The test is inverted: flag2 is true when parsing fails, so the setter runs only
                // on success. For example, "True" or "false" parse, but "yes" or "1" fail and
                // leave optionA unchanged.
                bool flag2 = !bool.TryParse(xmlNode.InnerText, out value);
                if (!flag2)
                {
                    config.SetOptionA(value);
                }
            }
            else
            {
                bool flag3 = xmlNode.LocalName.Equals("AllowDegradedPrinting", StringComparison.OrdinalIgnoreCase);
                if (flag3)
                {
                    bool value2;
                    // The remaining flags test the TryParse result directly, which has the same
                    // effect as the inverted form above.
                    bool flag4 = bool.TryParse(xmlNode.InnerText, out value2);
                    if (flag4)
                    {
                        config.SetOptionB(value2);
                    }
                }
                else
                {
                    bool flag5 = xmlNode.LocalName.Equals("AllowExtract", StringComparison.OrdinalIgnoreCase);
                    if (flag5)
                    {
                        bool value3;
                        bool flag6 = bool.TryParse(xmlNode.InnerText, out value3);
                        if (flag6)
                        {
                            config.SetOptionC(value3);
                        }
                    }
                    else
                    {
                        bool flag7 = xmlNode.LocalName.Equals("AllowFillIn", StringComparison.OrdinalIgnoreCase);
                        if (flag7)
                        {
                            bool value4;
                            bool flag8 = bool.TryParse(xmlNode.InnerText, out value4);
                            if (flag8)
                            {
                                config.SetOptionD(value4);
                            }
                        }
                        else
                        {
                            bool flag9 = xmlNode.LocalName.Equals("AllowModifyAnnotations", StringComparison.OrdinalIgnoreCase);
                            if (flag9)
                            {
                                bool value5;
                                bool flag10 = bool.TryParse(xmlNode.InnerText, out value5);
                                if (flag10)
                                {
                                    config.SetOptionE(value5);
                                }
                            }
                            else
                            {
                                bool flag13 = xmlNode.LocalName.Equals("AllowModifyForms", StringComparison.OrdinalIgnoreCase);
                                if (flag13)
                                {
                                    bool value7;
                                    bool flag14 = bool.TryParse(xmlNode.InnerText, out value7);
                                    if (flag14)
                                    {
                                        config.SetOptionF(value7);
                                    }
                                }
                                else
                                {
                                    bool flag15 = xmlNode.LocalName.Equals("PrintingAllowed", StringComparison.OrdinalIgnoreCase);
                                    if (flag15)
                                    {
                                        // The whole child element is passed, so SectionData.Parse
                                        // reads its own subtree; a second PrintingAllowed child
                                        // replaces the first result.
                                        config.SetSection(SectionData.Parse(xmlNode));
                                    }
                                    else
                                    {
                                        bool flag16 = xmlNode.LocalName.Equals("AccessPermissions", StringComparison.OrdinalIgnoreCase);
                                        if (flag16)
                                        {
                                            // As with the section, a repeated AccessPermissions
                                            // child overwrites the earlier parsed value.
                                            config.SetValue(ValueData.Parse(xmlNode));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
