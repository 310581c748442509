/*
 * Saves, restores and deletes named selections of a report-contents TreeView in
 * ReportSettings.xml, found in the directory Directory.GetParent gives for the CDoc program
 * folder. A save writes the tree to the scratch file Cached.xml first. XMLAddUserSetting then
 * appends that entry to the settings file. For the default, XMLReWriteWithout drops index 0 and
 * XMLAppendToCache puts the cached entry first. Restoring finds the USER_SETTING with a given
 * INDEX and copies each CHECKBOX value into the matching node's ImageIndex. Public methods turn
 * any exception into false.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Data;

namespace PTReportGenerator
{
    class SettingsSaver
    {
        public CDoc myDoc;

        /// <summary>
        /// Display names of the stored settings in file order; XMLGetNamesFromFile appends to it,
        /// and the rewrite methods clear it first.
        /// </summary>
        public List<string> UserSettingsList = new List<string>();
        /// <summary>
        /// Both fields are static and shared by every instance; XMLcacheXML must open XmlWtr before
        /// XMLWriteUserSetting and parseNodeXML write through it.
        /// </summary>
        static private XmlTextWriter XmlWtr;
        static private XmlTextReader XmlRdr;
        /// <summary>
        /// Path of Cached.xml, set on each XMLcacheXML call.
        /// </summary>
        public static string XMLUserSettingString;

        private TreeView myTreeView;

        public SettingsSaver(TreeView DataToSave, CDoc thisdoc)
        {
            myTreeView = DataToSave;
            myDoc = thisdoc;
        }

        /// <summary>
        /// Caches the tree under the given index and name, then appends that entry to the end of
        /// the settings file; returns false if either step throws.
        /// </summary>
        public bool SaveState(TreeView DataToSave, int UserSettingNo, string settingName)
        {
            bool success = false;
            try
            {
                // The cache write must come first because XMLAddUserSetting reads Cached.xml.
                XMLcacheXML(DataToSave, UserSettingNo, settingName);
                XMLAddUserSetting();
                success = true;
            }
            catch
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Stores the tree under the name Default. Every existing index-0 entry is dropped, then
        /// the cached entry is written first with its index forced to 0. Example: stored indices 0,
        /// 1, 2 become the new default at 0, followed by the old 1 and 2.
        /// </summary>
        public bool SaveDefaultState(TreeView DataToSave, int UserSettingNo, string settingName)
        {
            bool success = false;
            try
            {
                // Order matters: the cache holds the new default before index 0 is dropped, and
                // XMLAppendToCache then reads both Cached.xml and the pruned settings file.
                XMLcacheXML(DataToSave, UserSettingNo, "Default");
                XMLReWriteWithout(0, "Default");
                XMLAppendToCache();
                success = true;
            }
            catch
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Deletes the first entry whose index equals UserSettingNo and shifts the indices after it
        /// down by one; with 0, every index-0 entry is deleted and nothing shifts.
        /// </summary>
        public bool RemoveSetting(int UserSettingNo, string settingName)
        {
            bool success = false;
            try
            {
                XMLReWriteWithout(UserSettingNo, settingName);
                success = true;
            }
            catch
            {
                success = false;
            }
            return success;
        }

        public bool RestoreState(TreeView DataToRead, int UserSettingNo)
        {
            bool success = false;

            try
            {
                XMLReadFromFile(DataToRead, UserSettingNo);
                success = true;
            }
            catch
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Loads the whole settings file and appends each REAL_NAME text, in document order, to
        /// UserSettingsList without clearing it. A missing or malformed file throws to the caller.
        /// The result is true whenever the method returns.
        /// </summary>
        public bool XMLGetNamesFromFile()
        {
            bool loaded = false;
            //Read names from the file
            string path;
            DirectoryInfo di1 = System.IO.Directory.GetParent(myDoc.ProgramFolder);
            if (di1.Name.ToString() == "bin")
            {
                DirectoryInfo di2 = System.IO.Directory.GetParent(di1.FullName);
                path = di1.FullName + "\\ReportSettings.xml";
            }
            else
            {
                path = di1.FullName + "\\ReportSettings.xml";
            }

            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(path);
            XmlNodeList xRealNames = xDoc.GetElementsByTagName("REAL_NAME");

            foreach (XmlNode xRealName in xRealNames)
            {
                UserSettingsList.Add(xRealName.InnerXml.ToString());
            }

            loaded = true;
            return loaded;
        }

        private void XMLReadFromFile(TreeView DataToUpdate, int UserSettingNo)
        {
            // Only top-level nodes are reset to -1 before reading; child nodes keep their images
            // unless the stored setting names them.
            foreach (TreeNode tn in DataToUpdate.Nodes)
            {
                tn.ImageIndex = -1;
                tn.SelectedImageIndex = -1;
            }
            string path;
            DirectoryInfo di1 = System.IO.Directory.GetParent(myDoc.ProgramFolder);
            if (di1.Name.ToString() == "bin")
            {
                DirectoryInfo di2 = System.IO.Directory.GetParent(di1.FullName);
                path = di1.FullName + "\\ReportSettings.xml";
            }
            else
            {
                path = di1.FullName + "\\ReportSettings.xml";
            }

            // Uses the static reader field, closed at the end of this method.
            XmlRdr = new XmlTextReader(path);
            XmlRdr.XmlResolver = null;
            string s = "";
            bool found = false;

            while (XmlRdr.Read())
            {
                // Only the first USER_SETTING whose INDEX equals UserSettingNo is applied; found
                // stays true while its contents are read.
                if (XmlRdr.NodeType == XmlNodeType.Element && XmlRdr.Name == "USER_SETTING" && found == false)
                {
                    // Advances to this entry's INDEX element, giving up at end of file.
                    while (XmlRdr.Name != "INDEX")
                    {
                        XmlRdr.Read();
                        if (XmlRdr.Name == "INDEX")
                        {
                            int i = Convert.ToInt32(XmlRdr.ReadString());
                            if (i == UserSettingNo)
                            {
                                found = true;
                            }
                        }
                        if (XmlRdr.EOF)
                        {
                            break;
                        }
                    }
                    // Reads on through the matched entry; the next INDEX reached belongs to the
                    // following USER_SETTING, so applying stops there.
                    while (XmlRdr.Read() && !XmlRdr.EOF && found != false)
                    {
                        if (XmlRdr.Name == "INDEX") //We returned to the same index
                        {
                            found = false;
                            break;
                        }
                        else
                        {
                            // A NAME sets s to the section text; the CHECKBOX that follows is
                            // applied to the node with that name.
                            if (XmlRdr.Name == "NAME" || (XmlRdr.Name == "CHECKBOX" && found != false))
                            {
                                TreeNode Mytn = new TreeNode();

                                if (XmlRdr.Name == "NAME")
                                {
                                    s = XmlRdr.ReadString();
                                    Mytn.Name = s;
                                    Mytn.Text = Mytn.Name;
                                }

                                if (XmlRdr.Name == "CHECKBOX")
                                {
                                    string t = XmlRdr.ReadString();
                                    int n = Convert.ToInt32(t);
                                    // Find searches the whole tree by Name, and the first node
                                    // whose Name equals s takes the stored value as both image
                                    // indexes. Entries are written from node Text but looked up by
                                    // Name, so a node is restored only when the two are equal.
                                    if (DataToUpdate.Nodes.Find(s, true).Length > 0)
                                    {
                                        foreach (TreeNode thisTn in DataToUpdate.Nodes.Find(s, true))
                                        {
                                            if (thisTn.Name == s)
                                            {
                                                thisTn.SelectedImageIndex = n;
                                                thisTn.ImageIndex = n;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            XmlRdr.Close();
        }

        /// <summary>
        /// Overwrites Cached.xml with one USER_SETTING element holding INDEX, REAL_NAME and the
        /// tree's nested SECTION elements; returns true or throws.
        /// </summary>
        private bool XMLcacheXML(TreeView DataToWrite, int UserSettingNo, string settingName)
        {
            bool success = false;

            DirectoryInfo di1 = System.IO.Directory.GetParent(myDoc.ProgramFolder);
            XMLUserSettingString = di1.FullName + "\\Cached.xml";

            XmlWtr = new XmlTextWriter(XMLUserSettingString, null);
            XmlWtr.Formatting = Formatting.Indented;

            XmlWtr.WriteStartElement("USER_SETTING");
            XMLWriteUserSetting(DataToWrite, UserSettingNo, settingName);
            XmlWtr.WriteEndElement();

            XmlWtr.Close();
            success = true;

            return success;
        }

        private static void XMLWriteUserSetting(TreeView DataToWrite, int UserSettingNo, string settingname)
        {
            // INDEX must stay the first child: XMLAppendToCache and XMLReWriteWithout keep only
            // USER_SETTING elements whose first child is INDEX.
            XmlWtr.WriteElementString("INDEX", UserSettingNo.ToString());
            XmlWtr.WriteElementString("REAL_NAME", settingname);
            foreach (TreeNode tn in DataToWrite.Nodes)
            {
                XmlWtr.WriteStartElement("SECTION");
                XmlWtr.WriteElementString("NAME", tn.Text);
                // Only image indexes -1, 0 and 2 are stored; a node with any other index gets a
                // SECTION with no CHECKBOX.
                if (tn.ImageIndex == -1)
                {
                    XmlWtr.WriteElementString("CHECKBOX", "-1");
                }
                if (tn.ImageIndex == 2)
                {
                    XmlWtr.WriteElementString("CHECKBOX", "2");
                }
                if (tn.ImageIndex == 0)
                {
                    XmlWtr.WriteElementString("CHECKBOX", "0");
                }
                // The SECTION opened above is closed by the final WriteEndElement inside
                // parseNodeXML, not here.
                parseNodeXML(tn);
            }
        }

        /// <summary>
        /// Writes each child as a SECTION with NAME and CHECKBOX. A leaf is closed at once; a child
        /// with children stays open and is closed by the recursive call's last WriteEndElement.
        /// Example: for A with leaf B and with C holding leaf D, the output nests B and C inside A,
        /// and D inside C.
        /// </summary>
        private static void parseNodeXML(TreeNode tn)
        {
            //write the child nodes to the file
            foreach (TreeNode tni in tn.Nodes)
            {
                if (tni.GetNodeCount(true) == 0)
                {
                    XmlWtr.WriteStartElement("SECTION");
                    XmlWtr.WriteElementString("NAME", tni.Text);
                    if (tni.ImageIndex == -1)
                    {
                        XmlWtr.WriteElementString("CHECKBOX", "-1");
                    }
                    if (tni.ImageIndex == 2)
                    {
                        XmlWtr.WriteElementString("CHECKBOX", "2");
                    }
                    if (tni.ImageIndex == 0)
                    {
                        XmlWtr.WriteElementString("CHECKBOX", "0");
                    }
                    XmlWtr.WriteEndElement();
                }
                else
                {
                    XmlWtr.WriteStartElement("SECTION");
                    XmlWtr.WriteElementString("NAME", tni.Text);
                    if (tni.ImageIndex == -1)
                    {
                        XmlWtr.WriteElementString("CHECKBOX", "-1");
                    }
                    if (tni.ImageIndex == 2)
                    {
                        XmlWtr.WriteElementString("CHECKBOX", "2");
                    }
                    if (tni.ImageIndex == 0)
                    {
                        XmlWtr.WriteElementString("CHECKBOX", "0");
                    }
                }
                if (tni.GetNodeCount(true) > 0)
                {
                    parseNodeXML(tni);
                }
            }
            // Closes the SECTION the caller opened for tn, keeping start and end elements balanced
            // at every level.
            XmlWtr.WriteEndElement();
        }

        /// <summary>
        /// Appends the cached entry to the end of ReportSettings.xml by text. Both files are loaded
        /// through DataSet.ReadXml and re-serialized with GetXml. Every "&lt;/ROOT&gt;" is removed
        /// from the joined text, and one closing tag is written after it.
        /// </summary>
        private void XMLAddUserSetting()
        {
            string path;
            DirectoryInfo di1 = System.IO.Directory.GetParent(myDoc.ProgramFolder);
            if (di1.Name.ToString() == "bin")
            {
                DirectoryInfo di2 = System.IO.Directory.GetParent(di1.FullName);
                path = di1.FullName + "\\ReportSettings.xml";
            }
            else
            {
                path = di1.FullName + "\\ReportSettings.xml";
            }

            XmlTextReader reader = new XmlTextReader(path);
            reader.XmlResolver = null;

            DataSet ds = new DataSet();
            ds.ReadXml(reader);
            string settingsXML = ds.GetXml();
            string pattern = "</ROOT>";
            settingsXML = settingsXML.Replace(pattern, "");

            string cachedFile = di1.FullName + "\\Cached.xml";
            XmlTextReader cachedReader = new XmlTextReader(cachedFile);
            cachedReader.XmlResolver = null;
            DataSet newDs = new DataSet();
            newDs.ReadXml(cachedReader);
            string cachedXML = newDs.GetXml();
            cachedXML = cachedXML.Replace(pattern, "");

            string newXML = settingsXML + cachedXML;
            newXML = newXML.Replace(pattern, "");
            reader.Close();
            cachedReader.Close();
            // Both readers are closed before this writer reopens the settings file, which it
            // truncates.
            TextWriter tw = new StreamWriter(path);
            tw.Flush();

            tw.Write(newXML);

            tw.WriteLine("</ROOT>");
            tw.Close();
        }

        /// <summary>
        /// Rewrites ReportSettings.xml with the cached entry first, its INDEX set to 0, then each
        /// existing entry whose first child is INDEX, and refreshes UserSettingsList. The file is
        /// loaded into memory before the writer opens it, because opening the writer truncates the
        /// file.
        /// </summary>
        private void XMLAppendToCache()
        {
            string path;
            DirectoryInfo di1 = System.IO.Directory.GetParent(myDoc.ProgramFolder);
            if (di1.Name.ToString() == "bin")
            {
                DirectoryInfo di2 = System.IO.Directory.GetParent(di1.FullName);
                path = di1.FullName + "\\ReportSettings.xml";
            }
            else
            {
                path = di1.FullName + "\\ReportSettings.xml";
            }

            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(path);
            XmlNodeList xUserSettingIndex = xDoc.GetElementsByTagName("USER_SETTING");

            // A local writer, separate from the static XmlWtr field.
            XmlTextWriter XmlWtr = new XmlTextWriter(path, null);
            XmlWtr.Formatting = Formatting.Indented;
            XmlWtr.WriteStartElement("ROOT");

            string CachedruntimeSettingsFile = di1.FullName + "\\Cached.xml";

            XmlDocument xDocCached = new XmlDocument();
            xDocCached.XmlResolver = null;
            xDocCached.Load(CachedruntimeSettingsFile);
            XmlNodeList xUserSettingIndexCached = xDocCached.GetElementsByTagName("USER_SETTING");

            foreach (XmlNode xUserSettingIndex1 in xUserSettingIndexCached)
            {
                if (xUserSettingIndex1.FirstChild.Name == "INDEX")
                {
                    // The index is changed in the loaded cache document before its contents are
                    // copied out.
                    xUserSettingIndex1.FirstChild.InnerText = "0";
                    XmlWtr.WriteStartElement("USER_SETTING");
                    // WriteContentTo copies only the children, so the surrounding USER_SETTING is
                    // written anew.
                    xUserSettingIndex1.WriteContentTo(XmlWtr);
                    XmlWtr.WriteEndElement();
                }
            }

            foreach (XmlNode xUserSettingIndex2 in xUserSettingIndex)
            {
                if (xUserSettingIndex2.FirstChild.Name == "INDEX")
                {
                    XmlWtr.WriteStartElement("USER_SETTING");
                    xUserSettingIndex2.WriteContentTo(XmlWtr);
                    XmlWtr.WriteEndElement();
                }
            }
            XmlWtr.WriteEndElement();
            XmlWtr.Close();
            UserSettingsList.Clear();
            XMLGetNamesFromFile();
        }

        /// <summary>
        /// Rewrites ReportSettings.xml without the entry for UserSettingNo and renumbers those
        /// after it. Each index is adjusted by offset before the comparison. The first match for a
        /// nonzero number is skipped and sets offset to -1, so later entries move down one.
        /// Example: indices 0, 1, 2, 3 with UserSettingNo 2 are written as 0, 1, 2, with the old 3
        /// now 2. For 0, offset stays 0 and every index-0 entry is skipped.
        /// </summary>
        private void XMLReWriteWithout(int UserSettingNo, string settingName)
        {
            string path;
            DirectoryInfo di1 = System.IO.Directory.GetParent(myDoc.ProgramFolder);
            if (di1.Name.ToString() == "bin")
            {
                DirectoryInfo di2 = System.IO.Directory.GetParent(di1.FullName);
                path = di1.FullName + "\\ReportSettings.xml";
            }
            else
            {
                path = di1.FullName + "\\ReportSettings.xml";
            }

            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(path);
            XmlNodeList xUserSettingIndex = xDoc.GetElementsByTagName("USER_SETTING");
            int offset = 0;

            XmlTextWriter XmlWtr = new XmlTextWriter(path, null);
            XmlWtr.Formatting = Formatting.Indented;
            XmlWtr.WriteStartElement("ROOT");

            foreach (XmlNode xUserSettingIndex1 in xUserSettingIndex)
            {
                if (xUserSettingIndex1.FirstChild.Name == "INDEX")
                {
                    xUserSettingIndex1.FirstChild.InnerText = Convert.ToString(Convert.ToInt32(xUserSettingIndex1.FirstChild.InnerText) + offset);
                    // The check uses the adjusted index; once offset is -1, the offset == 0 test
                    // stops any further entry from being skipped.
                    if (xUserSettingIndex1.FirstChild.InnerText == Convert.ToString(UserSettingNo) && offset == 0)
                    {
                        if (UserSettingNo != 0)
                        {
                            offset = -1;
                        }
                    }
                    else
                    {
                        XmlWtr.WriteStartElement("USER_SETTING");
                        xUserSettingIndex1.WriteContentTo(XmlWtr);
                        XmlWtr.WriteEndElement();
                    }
                }
            }
            XmlWtr.WriteEndElement();
            XmlWtr.Close();
            // The names are reloaded from the rewritten file so UserSettingsList follows its new
            // order.
            UserSettingsList.Clear();
            XMLGetNamesFromFile();
        }
    }
}
