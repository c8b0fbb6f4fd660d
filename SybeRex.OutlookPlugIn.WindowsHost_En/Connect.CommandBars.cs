/*
 * Adds BizMaster controls to the active Outlook explorer: a popup on the menu bar that holds one
 * button, and a button on the Standard toolbar. Every control is added with Temporary set to true
 * and carries a tag, and both buttons send Click to buttonContainer_Click. Each method reports any
 * failure in a message box instead of throwing, so a missing explorer or toolbar leaves the add-in
 * running without that control.
 */
using System;
using System.Windows.Forms;

using Office = Microsoft.Office.Core;

namespace SybeRex.OutlookPlugIn.WindowsHost_En
{
    public partial class Connect
    {
        /// <summary>
        /// Adds the "BizMaster" popup, tagged menuTag, to the explorer's menu bar, with one button
        /// that opens BizMaster.
        /// </summary>
        private void AddMenuBar()
        {
            try
            {
                // When no explorer window is active, ActiveExplorer() returns null and this line
                // throws; the catch below reports it.
                this.menuBar = _outlookApplication.ActiveExplorer().CommandBars.ActiveMenuBar;
                // The Add arguments are Type, Id, Parameter, Before and Temporary; a missing
                // Before appends the popup at the end of the menu bar.
                this.newMenuBar = (Office.CommandBarPopup)this.menuBar.Controls.Add(Office.MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
                this.newMenuBar.Caption = "BizMaster";
                this.newMenuBar.Tag = menuTag;
                // A Before value of 1 places the button first in the popup.
                this.buttonBizmaster1 = (Office.CommandBarButton)this.newMenuBar.Controls.Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, 1, true);
                this.buttonBizmaster1.Caption = "BizMaster";
                // The button is kept in a field, so the COM wrapper that carries this Click
                // handler stays referenced for as long as the object lives.
                this.buttonBizmaster1.Click += new Office._CommandBarButtonEvents_ClickEventHandler(buttonContainer_Click);
                this.newMenuBar.Visible = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Adds the BizMaster button, tagged toolbtnTag, to the "Standard" toolbar.
        /// </summary>
        private void AddToolbarBtn()
        {
            try
            {
                // The indexer throws when no command bar is named "Standard", and the catch
                // reports that too.
                Office.CommandBar standardBar = _outlookApplication.ActiveExplorer().CommandBars["Standard"];
                this.toolbarButton = (Office.CommandBarButton)standardBar.Controls.Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
                this.toolbarButton.Caption = "BizMaster";
                this.toolbarButton.Tag = toolbtnTag;
                // Mono has no AxHost.GetIPictureDispFromPicture, so there the button keeps no picture.
                if (Type.GetType("Mono.Runtime") == null)
                {
                    this.toolbarButton.Picture = getIconImage();
                    this.toolbarButton.Mask = getMaskImage();
                }
                this.toolbarButton.Click += new Office._CommandBarButtonEvents_ClickEventHandler(buttonContainer_Click);
                this.toolbarButton.Visible = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
