/*
 * Lets the host ask a plugin's controls to carry out an Opptype operation, optionally with a
 * string value, and tell them the plugin was disposed.
 */
using Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public interface IOwnerControlsBehavior
    {
        void OpperationFunction(Opptype oppType);

        void CallOpperationFunctionParameter(Opptype oppType, string value);

        void CMSPluginDisposed();
    }
}
