/*
 * Reads UI text for the running language from an XML language file and writes it onto forms, user
 * controls and their menus and tool strips. Callers first register form, user-control and
 * tool-strip names; ReadLanguage then checks the file's language against the host configuration.
 * It fills one dictionary per registered name, plus the entrance, dialog and other-element tables,
 * from Item elements keyed by control name. The Refresh methods later walk a control tree and copy
 * each matching string onto the control's Text. The XML reader only moves forward, so the sections
 * must appear in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public class LocalizationService : ILocalizationService
    {
        /// <summary>
        /// ReadLanguage reads the host language through this. The parameterless constructor leaves
        /// it null, so ReadLanguage then throws internally and returns false.
        /// </summary>
        private IApplication application;

        /// <summary>
        /// One control-name-to-text table per registered form, filled by ReadLanguage and used by
        /// RefreshFormLanguage.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> forms =
            new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<string, Dictionary<string, string>> usercontrols =
            new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<string, string> othervisual = new Dictionary<string, string>();
        private Dictionary<string, string> entranceLang = new Dictionary<string, string>();
        private Dictionary<string, Dictionary<string, string>> toolstripLang =
            new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<string, string> menu = new Dictionary<string, string>();
        private Dictionary<string, string> toolbar = new Dictionary<string, string>();        
        private Dictionary<string, string> dialog = new Dictionary<string, string>();

        public LocalizationService()
        {
        }

        public LocalizationService(IApplication application)
        {
            this.application = application;
        }

        /// <summary>
        /// The private setters do nothing, so callers always get the same live dictionary and can
        /// change its contents but not replace it.
        /// </summary>
        public Dictionary<string, string> EntranceLang
        {            
            get { return entranceLang; }
            private set { }
        }

        public Dictionary<string, Dictionary<string, string>> ToolStripLang 
        {
            get { return toolstripLang; }
            private set { }
        }

        public Dictionary<string, string> DialogLang
        {
            get { return dialog; }
            private set { }
        }

        public Dictionary<string, string> OtherVisualLang
        {
            get { return othervisual; }
            private set { }
        }

        /// <summary>
        /// Registering a name twice is harmless; the existing table is kept.
        /// </summary>
        public void AddForm(string formName)
        {
            if (!forms.ContainsKey(formName))
            {
                forms.Add(formName, new Dictionary<string, string>());
            }
        }
        
        public void AddToolStrip(string toolStripName)
        {
            if (!toolstripLang.ContainsKey(toolStripName))
            {
                toolstripLang.Add(toolStripName, new Dictionary<string,string>());
            }
        }
        
        public void AddUserControl(string ucontrolName)
        {
            if (!usercontrols.ContainsKey(ucontrolName))
            {
                usercontrols.Add(ucontrolName, new Dictionary<string,string>());
            }
        } 

        /// <summary>
        /// Returns false if the content cannot be opened, the host language cannot be read, the
        /// file's language differs, or parsing throws. Keys already present are never overwritten,
        /// so a second file cannot replace text loaded earlier.
        /// </summary>
        public bool ReadLanguage(string langFileContent)
        {
            XmlReader reader;
            try 
            {
                reader = XmlReader.Create(new StringReader(langFileContent));
            }
            catch (Exception)
            {
                return false;
            }
            XmlNode apphostsettings;
            //get current app language
            string platform;
            try
            {                
                // The host language is the value attribute of the first child of
                // /configuration/HostSettings; a missing node or attribute throws and yields
                // false.
                apphostsettings = application.AppConfigurationFile.SelectSingleNode("/configuration/HostSettings");
                platform = apphostsettings.ChildNodes[0].Attributes["value"].Value;
                // read languagefile to match the application's language
                reader.ReadToFollowing("LanguageResource");
                if (reader.GetAttribute("language") != platform)
                {
                    return false;
                }
                // Each section is searched forward from the current position. The file must
                // therefore hold Entrance, then the registered forms' and user controls' sections
                // in the dictionaries' key order, then ToolStrip, Dialog and OtherVisualElement. A
                // section placed earlier than expected is passed over and its table stays empty.
                paraseXml(reader, "Entrance", entranceLang);
                foreach (string formName in forms.Keys)
                {
                    paraseXml(reader, formName, forms[formName]);
                }
                foreach (string usercontName in usercontrols.Keys)
                {
                    paraseXml(reader, usercontName, usercontrols[usercontName]);
                }
                foreach (string toolstripName in toolstripLang.Keys)
                {
                    // Each registered tool strip is filled from the next ToolStrip element, not
                    // from one named after it, so two registered names take two successive
                    // ToolStrip sections.
                    paraseXml(reader, "ToolStrip", toolstripLang[toolstripName]);
                }                
                paraseXml(reader, "Dialog", dialog);
                paraseXml(reader, "OtherVisualElement", othervisual);
            }
            catch(Exception)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Throws KeyNotFoundException if form.Name was never registered with AddForm. The form's
        /// own title is looked up under its Name in its own table.
        /// </summary>
        public void RefreshFormLanguage(Form form)
        {
            // A language file without the form's title leaves the caption as it is.
            string title;
            if (forms[form.Name].TryGetValue(form.Name, out title))
            {
                form.Text = title;
            }
            // The whole control tree is then translated with the same table.
            setControlsLanguage(form, forms[form.Name]);
            
        }

        /// <summary>
        /// Throws KeyNotFoundException if the control's Name was never registered with
        /// AddUserControl.
        /// </summary>
        public void RefreshUControlLanguage(UserControl uControl)
        {
            setControlsLanguage(uControl, usercontrols[uControl.Name]);
        }

        #region private function        

        /// <summary>
        /// Moves the shared reader to the next element named item and copies each Item's key
        /// attribute and text into obj. If no such element follows, the reader ends at EOF and
        /// every later section finds nothing.
        /// </summary>
        private void paraseXml(XmlReader reader, string item, Dictionary<string, string> obj)
        {
            if (reader.ReadToFollowing(item))
            {
                XmlReader subReader = reader.ReadSubtree();
                // ReadElementContentAsString already moves to the node after the item, so the
                // reader moves on by itself only where no item was read.
                while (!subReader.EOF)
                {
                    // A key already in obj keeps its first value, and the repeat is stepped over
                    // by Read. An Item without a key gives null, which ContainsKey rejects with an
                    // exception that ReadLanguage catches. For example, <Item
                    // key="btnOk">OK</Item> stores "btnOk" → "OK".
                    if (subReader.NodeType == XmlNodeType.Element && subReader.Name == "Item" && !obj.ContainsKey(subReader.GetAttribute("key")))
                    {
                        obj.Add(subReader.GetAttribute("key"),subReader.ReadElementContentAsString());
                    }
                    else
                    {
                        subReader.Read();
                    }
                }
            }
        }

        /// <summary>
        /// For each child, text stored under the child's Name replaces its Text. Menu items, to any
        /// depth, and top-level tool-strip items are matched the same way, and children with their
        /// own children are handled recursively with the same table.
        /// </summary>
        private void setControlsLanguage(Control control, Dictionary<string, string> obj)
        {
            foreach (Control ctrl in control.Controls)
            {
                string controlText = "";
                if (obj.TryGetValue(ctrl.Name,out controlText))
                {
                    ctrl.Text = controlText;                    
                }

                // MenuStrip derives from ToolStrip, so it must be tested first; otherwise menus
                // would only have their top level translated.
                if (ctrl is MenuStrip)
                {
                    // Only ToolStripMenuItem entries are translated; separators and other item
                    // kinds are skipped.
                    for (int i = 0; i < (ctrl as MenuStrip).Items.Count; i++)
                    {
                        if ((ctrl as MenuStrip).Items[i] is ToolStripMenuItem)
                        {
                            if (obj.TryGetValue((ctrl as MenuStrip).Items[i].Name, out controlText))
                            {
                                (ctrl as MenuStrip).Items[i].Text = controlText;
                            }
                            setToolstripLanguage((ctrl as MenuStrip).Items[i] as ToolStripMenuItem, obj);
                        }
                    }
                }
                else if (ctrl is ToolStrip)
                {
                    foreach (ToolStripItem item in (ctrl as ToolStrip).Items)
                    {
                        if (obj.TryGetValue(item.Name, out controlText))
                        {
                            item.Text = controlText;
                        }                       
                    }                    
                }

                if (ctrl.HasChildren)
                {
                    setControlsLanguage(ctrl, obj);
                }
            }
        }

        /// <summary>
        /// Descends through DropDownItems to any depth, translating and entering only
        /// ToolStripMenuItem entries.
        /// </summary>
        private void setToolstripLanguage(ToolStripMenuItem control, Dictionary<string, string> obj)
        {
            for(int i=0;i< control.DropDownItems.Count;i++)
            {

                if (control.DropDownItems[i] is ToolStripMenuItem)
                {
                    string controlText = "";
                    if (obj.TryGetValue(control.DropDownItems[i].Name, out controlText))
                    {
                        control.DropDownItems[i].Text = controlText;
                    }
                    if ((control.DropDownItems[i] as ToolStripMenuItem).DropDownItems.Count != 0)
                    {
                        setToolstripLanguage(control.DropDownItems[i] as ToolStripMenuItem, obj);
                    }
                }
            } 
        }

        #endregion

    }
}
