/*
 * Turns an AZW3 ebook into worksheets of a workbook, one sheet per XHTML document, by running each
 * document through the HTML import handler. Read drives the whole job. It parses the container and
 * decides whether to build a cover page. It merges the CSS of every flow and registers the image
 * resources. It then names the sheets from index entries, falling back to spine ids or generated
 * names, parses each sheet's XHTML, and finally turns the collected navigation hrefs into
 * hyperlinks. The style, picture and tag maps are shared across sheets, and ProcEmbed and ProcLink
 * rewrite kindle:embed and kindle:pos URIs against this reader's state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.EPUB;
using Aspose.Cells.HTML;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Kindle
{
    internal class Azw3Reader
    {
        EbookLoadOptions _loadOptions;
        Azw3File azw3;
        
        Workbook _book = null;
        Hashtable _styleMap;
        Hashtable _htmlStyleMap;
        Hashtable _picMap;
        Hashtable _tagMap;

        string cover_name;

        bool needCreateCoverDocument = false;
        bool extraCoverDocAdded = false;

        List<byte[]> imgs = new List<byte[]>();
        List<string> img_names = new List<string>();
        /// <summary>
        /// Every path ends with the format forced to Azw3. Null options get defaults, and non-ebook
        /// options are copied into a fresh EbookLoadOptions so the caller's object is left
        /// untouched.
        /// </summary>
        public Azw3Reader(Workbook workbook, LoadOptions loadOptions)
        {
            _book = workbook;
            if(loadOptions == null)
            {
                _loadOptions = new EbookLoadOptions(LoadFormat.Azw3);
            }
            else if(loadOptions is EbookLoadOptions == false)
            {
                _loadOptions = new EbookLoadOptions(LoadFormat.Azw3);
                _loadOptions.Copy(loadOptions);
                
            }
            else
            {
                _loadOptions = (EbookLoadOptions)loadOptions;
            }
            _loadOptions.SetLoadFormat(LoadFormat.Azw3);
        }

        internal void Read(Stream stream)
        {
            HTMLImpCssParser htmCssParser = new HTMLImpCssParser();
            _styleMap = new Hashtable();
            _htmlStyleMap = new Hashtable();
            _picMap = new Hashtable();
            _tagMap = new Hashtable();
            azw3 = new Azw3File(stream);

            // Must run before SetCover, because SetCover inserts a document into XHtmls and would
            // spoil the spine-versus-document count this check compares.
            needCreateCoverDocument = NeedCreateCoverDocument();

            SetCover();

            // CSS from all flows goes into one map, so a key that appears in a later flow replaces
            // the earlier value.
            foreach (string flow in azw3.Flows)
            {
                HTMLImpHandler htmlImpHandler = new HTMLImpHandler(null, null, _book, _loadOptions);

                htmlImpHandler.ProcessCss(flow, null);
                
                CombineHashtable( _styleMap , htmlImpHandler._htmlEleReader.StyleMap);

                CombineHashtable( _htmlStyleMap , htmlImpHandler._htmlEleReader.HtmlStyleMap);

            }
            for(int i = 0 ; i < azw3.Sections.Length ; ++ i)
            {
                Section section = azw3.Sections[i];
                if(section is ImageSection)
                {
                    Stream ms = new MemoryStream(section.Raw);

                    if(ms == null)
                    {
                        continue;
                    }

                    // Resource ids count from FirstResIndex. For example, section 12 with
                    // FirstResIndex 10 gives resid 2, named "embed" + Number(2) + extension.
                    int resid = i - (int)azw3.MobiHeaderInfo.FirstResIndex;

                    string name = ImageName(resid , string.Empty , (ImageSection)section);

                    _picMap.Add(name , ms);
                }
            }
            // Slots are indexed by XHTML document position, which already includes any inserted
            // cover document.
            string[] names = new string[azw3.XHtmls.Count];
            int state = 0;

            int fid_off = 0;
            if(needCreateCoverDocument)
            {
                state = 1;
                fid_off = -1;
            }

            // Inserting a cover at index 0 shifts every document one place, so fragment xhtml
            // indexes are moved by this amount.
            int e_c_off = extraCoverDocAdded ? 1 : 0;
            string last_name = string.Empty;
            int last_section = 0;

            if (azw3.IndexInfoItems != null)
                for (int i = 0; i < azw3.IndexInfoItems.Count; i++)
                {
                    IndexInfoItem entry = azw3.IndexInfoItems[i];
                    FragmentItem fragment = azw3.FragItems[entry.FId];
                    state = fragment.xhtml + e_c_off;

                    // When index entries skip spine items between the previous section and this
                    // one, sheets are created for the skipped items. Gaps before the first
                    // recorded section are not filled, because last_section must be above zero.
                    if (azw3.RescSec != null && last_section > 0 && (last_section < state - 1))
                    {  // 没有nav信息，处理gap中间的sheet
                        string cut = azw3.RescSec.Opf.Spine.ItemRefs[last_section].IdRef;
                        cut = cut.Substring(0 , ExtIndex(cut));
                        for (int j = last_section + 1; j < state && j < azw3.RescSec.Opf.Spine.ItemRefs.Count;j++)
						{
							string s = azw3.RescSec.Opf.Spine.ItemRefs[j].IdRef;
                            int cut_index = s.IndexOf(cut);
                            // If the skipped id contains the previous id's stem, the sheet takes
                            // the previous title plus the rest of the id. For example, cut "part1"
                            // and id "part1_b.xhtml" give last_name + "_b". Otherwise the id
                            // without its extension is used.
                            string name = cut_index > -1 ? (last_name + s.Substring(cut_index + cut.Length , ExtIndex(s) - cut_index - cut.Length)) : (s.Substring(0 , ExtIndex(s)));
                            name = EpubReader.HandleSheetName(_book , name);

							names[j] = name;
	                        Worksheet ws = _book.Worksheets.Add(name);
						}
                    }

                    byte[] ebin = AzwUtil.SubArray(azw3.RawML,
                        fragment.RawPosition + entry.Offset,
                        fragment.Length - entry.Offset);

                    string content = Encoding.UTF8.GetString(ebin);
                    last_name = entry.Title;
                    // The entry title is passed through the shared sheet-name handler before it is
                    // used as a sheet name.
                    last_name = EpubReader.HandleSheetName(_book , last_name);
                    names[state] = last_name;
                    last_section = state;
                    
                    Worksheet sheet = null;
                    // The first entry reuses the workbook's existing first sheet unless that sheet
                    // is reserved for the cover.
                    if(i == 0 && extraCoverDocAdded == false)
                    {
                        sheet = _book.Worksheets[0];
                        sheet.Name = last_name;
                    }
                    else
                    {
                        sheet = _book.Worksheets.Add(last_name);
                    }
                    
                }
            // With no cover and no index entries, the default first sheet was never reused.
            // Inserts are then shifted past it, and it is removed once the loop ends.
            bool removeFirst = !extraCoverDocAdded && (azw3.IndexInfoItems == null || azw3.IndexInfoItems.Count == 0);
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == null)
                {
                    // A null slot 0 with a cover inserted means the default sheet holds the cover
                    // document.
                    if(i == 0 && extraCoverDocAdded)
                    {
                        _book.Worksheets[0].Name = "Cover";
                        names[0] = "Cover";
                    }
                    else
                    {
                        // Generated names get "(1)" appended until they are unique. For example,
                        // if "Sheet2" exists the name becomes "Sheet2(1)", then "Sheet2(1)(1)".
                        names[i] = "Sheet" + AzwUtil.Number(i);
                        while (_book.Worksheets[names[i]] != null)
                        {
                            names[i] += "(1)";
                        }
                        // Inserting at position i keeps sheet order aligned with document order,
                        // which the parse loop below depends on.
                        _book.Worksheets.Insert(i + (removeFirst ? 1 : 0), SheetType.Worksheet, names[i]);
                    }
                }
            }
            if (removeFirst)
            {
                _book.Worksheets.RemoveAt(0);
            }

            // Sheet i is paired with XHtmls[i], so the sheet count must not exceed the document
            // count.
            for (int i = 0; i < _book.Worksheets.Count; i++)
            {
                AddWorkSheet(_book.Worksheets[i], azw3.XHtmls[i]);
            }
            // add navmap href link
            foreach (string name in _tagMap.Keys)
            {
                // Keys are sheet names, and each value holds the navigation hrefs gathered while
                // that sheet was parsed.
                List<HtmlHref> hrefs = (List<HtmlHref>)_tagMap[name];
                
                foreach (HtmlHref href in hrefs)
                {
                    Cell targetCell = href.TargetCell;
                    if(targetCell != null)
                    {
                        AddLink(_book.Worksheets[name], targetCell.Row, targetCell.Column, href.Href, null);
                    }
                }
            }
        }
        /// <summary>
        /// Parses one XHTML document into the given sheet. The style maps are shared by reference,
        /// so styles are common to all sheets, while picture entries are copied one by one into the
        /// element reader's own map.
        /// </summary>
        private void AddWorkSheet(Worksheet ws, byte[] data)
        {
            Stream ms = new MemoryStream(data);

            HTMLImpHandler htmImpHandler = null;
            if (ms != null)
            {

                htmImpHandler = new HTMLImpHandler(null, ms, _book , _loadOptions);

                htmImpHandler._htmlEleReader.azw3Reader = this;

                htmImpHandler._htmlEleReader.Sheet = ws;
                htmImpHandler._htmlEleReader.StyleMap = _styleMap;
                htmImpHandler._htmlEleReader.HtmlStyleMap = _htmlStyleMap;
                

                foreach (string s in _picMap.Keys)
                    htmImpHandler._htmlEleReader._picMap.Add(s, _picMap[s]);


                htmImpHandler.ParseHtml(null, ms, ws.Name);

            }
            if (htmImpHandler != null && htmImpHandler.NavMap.Count > 0)
            {
                // Only sheets that produced navigation entries are recorded; AddLink and the loop
                // at the end of Read look them up by sheet name.
                _tagMap.Add(ws.Name, htmImpHandler.NavMap);
            }
        }
        /// <summary>
        /// Metadata id 201 gives the cover image's offset from the first resource section. The
        /// cover is registered only when that section is in range and is typed "Image".
        /// </summary>
        private void SetCover()
        {
            if (azw3.MobiHeaderInfo.extMeta.IdValueMap.ContainsKey(201))
            {
                long coveroffset = (long)azw3.MobiHeaderInfo.extMeta.IdValueMap[201];
                if (azw3.MobiHeaderInfo.FirstResIndex + coveroffset < azw3.SectionCount)
                    if (azw3.Sections[(int)(azw3.MobiHeaderInfo.FirstResIndex + coveroffset)].Type.Equals("Image"))
                    {
                        cover_name = AddImage((int)coveroffset, "Cover");

                        // SetCover runs before any other AddImage call in Read, so the cover is
                        // the first entry in imgs.
                        MemoryStream ms = new MemoryStream(imgs[0]);
                        
                        _picMap.Add(cover_name, ms);

                        if (needCreateCoverDocument)
                        {
                            string coverTemplate = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
        "<!DOCTYPE html><html xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:epub=\"http://www.idpf.org/2007/ops\">" +
        "<head>  <title>Cover</title> <meta name=\"viewport\" content=\"width={w}, height={h}\" /></head>" +
        "<body epub:type=\"cover\"><div style=\"text-align: center; padding: 0; margin: 0;\">  " +
        "<img width=\"{w}\" height=\"{h}\" src=\"{image}\" /> </div></body></html>";
                            // Width and height come from the image bytes and fill the template
                            // placeholders, so the cover page matches the picture.
                            ImageSizeCore imageSize = ImageHelper.GetImageSize(imgs[img_names.IndexOf(cover_name)]);
                            string cover = coverTemplate.Replace("{image}", cover_name)
                                .Replace("{w}", Internal.Porting.PalFormatter.IntToStr(imageSize.Width))
                                .Replace("{h}", Internal.Porting.PalFormatter.IntToStr(imageSize.Height));
                            string verfname = "cover.xhtml";

                            // This insertion is what shifts all later document indexes by one;
                            // both Read and KindlePosToUri read extraCoverDocAdded to compensate.
                            azw3.XHtmls.Insert(0, Encoding.UTF8.GetBytes(cover));
                            extraCoverDocAdded = true;
                        }
                    }
            }
        }
        /// <summary>
        /// Registers a resource image once per generated name. A repeated name returns at once
        /// without adding bytes again. A new image gets its name and message written to the
        /// section's comment.
        /// </summary>
        private string AddImage(int id, string message)
        {
            string name = null;
            byte[] image = null;

            Section saveSec = null;
            if (name == null)
            {
                ImageSection sec = (ImageSection)azw3.Sections[(int)(azw3.MobiHeaderInfo.FirstResIndex + id)];
                name = ImageName(id, message, sec);
                 image = sec.Raw;
                saveSec = sec;
            }

            if (img_names.Contains(name))
            {
                return name;
            }

            imgs.Add(image);
            img_names.Add(name);
            saveSec.Comment = name + " | " + message;
            return name;
        }
        /// <summary>
        /// A cover document is needed unless a RESC spine exists with exactly as many item refs as
        /// there are XHTML documents.
        /// </summary>
        private bool NeedCreateCoverDocument()
        {
            if (azw3.RescSec != null)
            {
                if (azw3.RescSec.Opf.Spine.ItemRefs.Count == azw3.XHtmls.Count)
                    return false; 
            }
            return true;
        }
        /// <summary>
        /// The name is "embed", then the formatted resource id, then the suffix (empty or "Cover"),
        /// then the section's extension, so the cover and the plain resource get distinct keys.
        /// </summary>
        private string ImageName(int resid, string suffix, ImageSection section)
        {
            return "embed" + AzwUtil.Number(resid) + suffix + section.Ext;
        }
        /// <summary>
        /// Returns the position of the last dot, or the full length when there is none. For
        /// example, "a.b.xhtml" gives 3 and "abc" gives 3.
        /// </summary>
        private static int ExtIndex(string s)
        {
            int dot = s.LastIndexOf('.');
            return dot < 0 ? s.Length : dot;
        }
        /// <summary>
        /// Rewrites a kindle:embed URI into a relative image path. Inputs without the prefix, or
        /// without an image mime parameter, come back unchanged.
        /// </summary>
        internal string ProcEmbed(String uri)
        {
            string prefix = "kindle:embed:";
            int index = uri.IndexOf(prefix);
            if (index == -1)
            {
                return uri;
            }
            index += prefix.Length;
            int p_index = uri.IndexOf('?', index);
            string digits = p_index == -1 ? uri.Substring(index) : uri.Substring(index, p_index - index);
            // Embed numbers are one-based relative to the first resource, so digits decoding to 3
            // give resid 2.
            int resid = (int)AzwUtil.DecodeBase32(digits) - 1;
            int i_index = uri.IndexOf('?');
            if (i_index > 1)
            {
                String cands = uri.Substring(i_index + 1);
                string[] candlist = cands.Split('&');
                foreach (string s in candlist)
                {
                    if (s.StartsWith("mime="))
                    {
                        string mime = s.Substring(5);
                        string[] mimeParts = mime.Split('/');
                        if (mimeParts[0] == "image")
                        {
                            // Calling AddImage here records every referenced image in imgs and
                            // img_names, not only the cover.
                            string name = AddImage(resid, string.Empty);
                            String url = "../Images/" + name;
                            return url;
                        }
                    }
                }
            }
            return uri;
        }
        /// <summary>
        /// Parses "kindle:pos:fid:&lt;digits&gt;:off:&lt;digits&gt;" and returns a sheet name. A
        /// missing fid terminator or a missing ":off:" part returns the input unchanged; the offset
        /// may run to the end of the string.
        /// </summary>
        internal string ProcLink(String s)
        {
            string space = "kindle:pos:fid:";
            int index = s.IndexOf(space);
            if (index == -1)
            {
                return s;
            }
            index += space.Length;
            int p_index = s.IndexOf(':', index);
            if (p_index == -1)
                return s;
            string digits = s.Substring(index, p_index - index);
            string offPrefix = ":off:";
            int i_index = s.IndexOf(offPrefix, p_index);
            if (i_index == -1)
                return s;
            i_index += offPrefix.Length;
            int end_index = s.IndexOf(':', i_index);
            if (end_index == -1)
            {
                end_index = s.Length;
            }
            string digits1 = s.Substring(i_index, end_index - i_index);
            int fid = (int)AzwUtil.DecodeBase32(digits);
            int off = (int)AzwUtil.DecodeBase32(digits1);
            return KindlePosToUri(fid, off);
        }
        /// <summary>
        /// The fragment's document index, shifted past any inserted cover, selects the sheet, so
        /// the sheets must already exist when this is called.
        /// </summary>
        private string KindlePosToUri(int fid, int off)
        {
            int e_c_off = extraCoverDocAdded ? 1 : 0;
            FragmentItem fragment = azw3.FragItems[fid];
            byte[] text = AzwUtil.SubArray(azw3.RawML, fragment.RawPosition + off, fragment.Length - off);
            String content = Encoding.UTF8.GetString(text);
            return _book.Worksheets[fragment.xhtml + e_c_off].Name;
        }
        /// <summary>
        /// Adds an internal hyperlink at (row, col). The tag and its one-character separator are
        /// stripped from the href, and the tag is resolved to the matching target cell recorded for
        /// the linked sheet. It falls back to A1 when there is no tag, no recorded match, or no
        /// target cell.
        /// </summary>
        private void AddLink(Worksheet ws , int row , int col , string href , Worksheet linkToWs)
        {
            string tag = EpubReader.GetHrefTag(href);
            if(tag != null)
            {
                href = href.Substring(0 , href.Length - tag.Length - 1);
            }

            string linkdoc = href;

            if(linkToWs != null)
            {
                linkdoc = linkToWs.Name;
            }
            if(linkdoc != null)
            {
                string cell = "A1";
                if(tag != null)
                {
                    if(_tagMap.ContainsKey(linkdoc))
                    {
                        List<HtmlHref> hrefs = (List<HtmlHref>)_tagMap[linkdoc];
                        foreach(HtmlHref linkHref in hrefs)
                        {
                            if(linkHref.Href == tag)
                            {
                                Cell c = linkHref.TargetCell;
                                if(c != null)
							    {
									cell = c.Name;
							    }
                                break;
                            }
                        }

                    }
                }
				// The target is written as a quoted sheet reference such as "'Chapter 1'!B5", so
				// names with spaces still resolve.
				ws.m_Hyperlinks.Add(row , col , 1 , 1 , "'" + linkdoc + "'!" + cell);
				

            }
        }

        /// <summary>
        /// Copies every entry of t2 into t1, with t2 winning on duplicate keys; keys are assumed to
        /// be strings.
        /// </summary>
        void CombineHashtable( Hashtable t1 , Hashtable t2)
        {
            foreach(string t2key in t2.Keys)
            {
                if(t1.ContainsKey(t2key))
                {
                    t1[t2key] = t2[t2key];
                }
                else
                {
                    t1.Add(t2key , t2[t2key]);
                }
            }
        }
    }

}
