/*
 * Contract for collecting translated UI strings from a language file, keyed by form, user-control
 * or tool-strip name, and applying them to Windows Forms controls. Names must be registered with
 * the Add methods before ReadLanguage so that their tables are filled.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public interface ILocalizationService
    {
        Dictionary<string, string> EntranceLang { get; }
        Dictionary<string, Dictionary<string, string>> ToolStripLang { get; }
        Dictionary<string, string> DialogLang { get; }
        Dictionary<string, string> OtherVisualLang { get; }

        void AddForm(string formName);
        void AddToolStrip(string toolStripName);
        void AddUserControl(string ucontrolName);
        bool ReadLanguage(string langFileContentref);
        void RefreshFormLanguage(Form form);
        void RefreshUControlLanguage(UserControl uControl);
    }
}
