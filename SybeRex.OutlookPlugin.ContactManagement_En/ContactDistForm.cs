/*
 * Runs the main window of an Outlook contact add-in. A tab control holds three pages: a guide, a
 * contact view and a group view. Most menu and toolbar handlers do not act on data themselves.
 * They take the first control on the selected tab page, cast it to IOwnerControlsBehavior and pass
 * it an Opptype code, so the same button works on whichever view is shown. One live window is kept
 * in a static field, created by ActiveContactFormObject and cleared in OnClosed. Child views are
 * created before the controls that host them, and plugins and localized text are loaded after
 * those controls exist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SybeRex.OutlookPlugIn.PluginFramework;
using SybeRex.OutlookPlugIn.Visual;
using System.Runtime.CompilerServices;
using System.Threading;

namespace SybeRex.OutlookPlugin.ContactManagement_En
{
    public class ContactDistForm : Form, SybeRex.OutlookPlugIn.PluginFramework.IContainer
    {

        #region Declare

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The single open window. It is null when none is open, set by ActiveContactFormObject and
        /// reset to null at the end of OnClosed.
        /// </summary>
        private static ContactDistForm contactObj;

        public event UserCheckViewDlgt UserCheckViewEvent;
        public event UserCheckViewOLDataChangeDlgt UserCheckViewOLDataEvent;
        public event TreeViewColumnsDlgt TreeViewColumnEvent;

        private ILocalizationService localizationService;
        private IPluginService pluginService;

        public UserCheckView userCheckView;
        public TreeViewColumns treeViewColumns1;
        public Guide userGuide;

        /// <summary>
        /// Created in InitializeOtherControls, and each new form replaces it. Pages are added in
        /// the order guide, contacts, groups, so their indices are 0, 1 and 2. The View menu
        /// handlers hard-code the indices 1 and 2.
        /// </summary>
        public static KRBTabControl tabContainerControl;
        /// <summary>
        /// Every constructor call sets this to the form being built, and CurContainerForm returns
        /// it.
        /// </summary>
        private static ContactDistForm tmpContainer;
        private TabPageEx ContactTabPageEx;
        private TabPageEx GroupTabPageEx;
        private TabPageEx GuideTabPageEx;

        /// <summary>
        /// The tab page whose first child control receives the toolbar and menu operations. The
        /// constructor sets it and every tab change refreshes it.
        /// </summary>
        private TabPageEx currentPage;
        /// <summary>
        /// Built in InitializeOtherControls and inserted into the main menu rather than created by
        /// the designer. Being static, each new form instance replaces it.
        /// </summary>
        public static ToolStripMenuItem SettingToolStripMenuItem;
        private ToolStripMenuItem PlugInToolStripMenuItem;
        private ToolStripMenuItem InitialDataToolStripMenuItem;
        private ToolStripMenuItem FrequencyToolStripMenuItem;
        private ToolStripMenuItem Freq_1ToolStripMenuItem;
        private ToolStripMenuItem Freq_2ToolStripMenuItem;
        private ToolStripMenuItem Freq_3ToolStripMenuItem;

         
        /// <summary>
        /// The Name string of the status label control, handed out through
        /// GetCurrentFormToolStripControls.
        /// </summary>
        public static string toolstriplabel = "CMSToolStripStatusLabel";

        /// <summary>
        /// Must be assigned before a form is constructed, because the constructor reads it through
        /// TrialOrActivatedJudge to choose the title suffix.
        /// </summary>
        public static string LoginSignature = null;

        #endregion Declare

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Visual Studio

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactDistForm));
            this.MainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewContactToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewEMailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ContactViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GroupViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OtherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ActivateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OppToolStrip = new System.Windows.Forms.ToolStrip();
            this.NewContactToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.NewGroupToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.WSendToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.EditToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.SearchToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.ViewAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.SearchToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.TellFriendToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.FeedBackToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ExitToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.MainToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.CMSToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.CMStatusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainMenuStrip.SuspendLayout();
            this.OppToolStrip.SuspendLayout();
            this.MainToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.MainToolStripContainer.SuspendLayout();
            this.CMStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenuStrip
            // 
            this.MainMenuStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.MainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.ViewToolStripMenuItem,
            this.OtherToolStripMenuItem});
            this.MainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MainMenuStrip.Name = "MainMenuStrip";
            this.MainMenuStrip.Size = new System.Drawing.Size(859, 24);
            this.MainMenuStrip.TabIndex = 0;
            this.MainMenuStrip.Text = "menuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewContactToolStripMenuItem,
            this.NewGroupToolStripMenuItem,
            this.NewEMailToolStripMenuItem,
            this.toolStripSeparator2,
            this.ImportToolStripMenuItem,
            this.ExportToolStripMenuItem});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.Size = new System.Drawing.Size(12, 20);
            // 
            // NewContactToolStripMenuItem
            // 
            this.NewContactToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewContactToolStripMenuItem.Name = "NewContactToolStripMenuItem";
            this.NewContactToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.NewContactToolStripMenuItem.Click += new System.EventHandler(this.NewContactToolStripMenuItem_Click);
            // 
            // NewGroupToolStripMenuItem
            // 
            this.NewGroupToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewGroupToolStripMenuItem.Name = "NewGroupToolStripMenuItem";
            this.NewGroupToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.NewGroupToolStripMenuItem.Click += new System.EventHandler(this.NewGroupToolStripMenuItem_Click);
            // 
            // NewEMailToolStripMenuItem
            // 
            this.NewEMailToolStripMenuItem.Name = "NewEMailToolStripMenuItem";
            this.NewEMailToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.NewEMailToolStripMenuItem.Click += new System.EventHandler(this.NewEMailToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(64, 6);
            // 
            // ImportToolStripMenuItem
            // 
            this.ImportToolStripMenuItem.Name = "ImportToolStripMenuItem";
            this.ImportToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.ImportToolStripMenuItem.Click += new System.EventHandler(this.ImportToolStripMenuItem_Click);
            // 
            // ExportToolStripMenuItem
            // 
            this.ExportToolStripMenuItem.Name = "ExportToolStripMenuItem";
            this.ExportToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.ExportToolStripMenuItem.Click += new System.EventHandler(this.ExportToolStripMenuItem_Click);
            // 
            // ViewToolStripMenuItem
            // 
            this.ViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContactViewToolStripMenuItem,
            this.GroupViewToolStripMenuItem});
            this.ViewToolStripMenuItem.Name = "ViewToolStripMenuItem";
            this.ViewToolStripMenuItem.Size = new System.Drawing.Size(12, 20);
            // 
            // ContactViewToolStripMenuItem
            // 
            this.ContactViewToolStripMenuItem.Name = "ContactViewToolStripMenuItem";
            this.ContactViewToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.ContactViewToolStripMenuItem.Click += new System.EventHandler(this.ContactViewToolStripMenuItem_Click);
            // 
            // GroupViewToolStripMenuItem
            // 
            this.GroupViewToolStripMenuItem.Name = "GroupViewToolStripMenuItem";
            this.GroupViewToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.GroupViewToolStripMenuItem.Click += new System.EventHandler(this.GroupViewToolStripMenuItem_Click);
            // 
            // OtherToolStripMenuItem
            // 
            this.OtherToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SupportToolStripMenuItem,
            this.FeedbackToolStripMenuItem,
            this.ActivateToolStripMenuItem,
            this.AboutToolStripMenuItem});
            this.OtherToolStripMenuItem.Name = "OtherToolStripMenuItem";
            this.OtherToolStripMenuItem.Size = new System.Drawing.Size(12, 20);
            // 
            // SupportToolStripMenuItem
            // 
            this.SupportToolStripMenuItem.Name = "SupportToolStripMenuItem";
            this.SupportToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.SupportToolStripMenuItem.Click += new System.EventHandler(this.SupportToolStripMenuItem_Click);
            // 
            // FeedbackToolStripMenuItem
            // 
            this.FeedbackToolStripMenuItem.Name = "FeedbackToolStripMenuItem";
            this.FeedbackToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.FeedbackToolStripMenuItem.Click += new System.EventHandler(this.FeedbackToolStripMenuItem_Click);
            // 
            // ActivateToolStripMenuItem
            // 
            this.ActivateToolStripMenuItem.Name = "ActivateToolStripMenuItem";
            this.ActivateToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.ActivateToolStripMenuItem.Click += new System.EventHandler(this.ActivateToolStripMenuItem_Click);
            // 
            // AboutToolStripMenuItem
            // 
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.AboutToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.AboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // OppToolStrip
            // 
            this.OppToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.OppToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.OppToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewContactToolStripButton,
            this.NewGroupToolStripButton,
            this.toolStripSeparator1,
            this.WSendToolStripButton,
            this.toolStripSeparator6,
            this.EditToolStripButton,
            this.DeleteToolStripButton,
            this.toolStripSeparator7,
            this.SearchToolStripLabel,
            this.ViewAllToolStripButton,
            this.SearchToolStripTextBox,
            this.toolStripButtonSearch,
            this.toolStripSeparator8,
            this.TellFriendToolStripButton,
            this.helpToolStripButton,
            this.FeedBackToolStripButton,
            this.ExitToolStripButton});
            this.OppToolStrip.Location = new System.Drawing.Point(3, 0);
            this.OppToolStrip.Name = "OppToolStrip";
            this.OppToolStrip.Size = new System.Drawing.Size(516, 25);
            this.OppToolStrip.TabIndex = 1;
            // 
            // NewContactToolStripButton
            // 
            this.NewContactToolStripButton.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_newc;
            this.NewContactToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewContactToolStripButton.Name = "NewContactToolStripButton";
            this.NewContactToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.NewContactToolStripButton.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.NewContactToolStripButton.Click += new System.EventHandler(this.NewContactToolStripButton_Click);
            // 
            // NewGroupToolStripButton
            // 
            this.NewGroupToolStripButton.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_newg;
            this.NewGroupToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewGroupToolStripButton.Name = "NewGroupToolStripButton";
            this.NewGroupToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.NewGroupToolStripButton.Click += new System.EventHandler(this.NewGroupToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // WSendToolStripButton
            // 
            this.WSendToolStripButton.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_wsend;
            this.WSendToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.WSendToolStripButton.Name = "WSendToolStripButton";
            this.WSendToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.WSendToolStripButton.Click += new System.EventHandler(this.WSendToolStripButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // EditToolStripButton
            // 
            this.EditToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EditToolStripButton.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_edit;
            this.EditToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditToolStripButton.Name = "EditToolStripButton";
            this.EditToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.EditToolStripButton.Click += new System.EventHandler(this.EditToolStripButton_Click);
            // 
            // DeleteToolStripButton
            // 
            this.DeleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeleteToolStripButton.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_dlt;
            this.DeleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteToolStripButton.Name = "DeleteToolStripButton";
            this.DeleteToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.DeleteToolStripButton.Click += new System.EventHandler(this.DeleteToolStripButton_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // SearchToolStripLabel
            // 
            this.SearchToolStripLabel.AutoSize = false;
            this.SearchToolStripLabel.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_search;
            this.SearchToolStripLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SearchToolStripLabel.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.SearchToolStripLabel.Name = "SearchToolStripLabel";
            this.SearchToolStripLabel.Size = new System.Drawing.Size(65, 22);
            // 
            // ViewAllToolStripButton
            // 
            this.ViewAllToolStripButton.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_viewall;
            this.ViewAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ViewAllToolStripButton.Name = "ViewAllToolStripButton";
            this.ViewAllToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.ViewAllToolStripButton.Visible = false;
            this.ViewAllToolStripButton.Click += new System.EventHandler(this.ViewAllToolStripButton_Click);
            // 
            // SearchToolStripTextBox
            // 
            this.SearchToolStripTextBox.Name = "SearchToolStripTextBox";
            this.SearchToolStripTextBox.Size = new System.Drawing.Size(136, 25);
            // Mono sizes a ToolStripTextBox by its text, so an empty one would get no width there.
            this.SearchToolStripTextBox.Control.MinimumSize = this.SearchToolStripTextBox.Size;
            this.SearchToolStripTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchToolStripTextBox_KeyDown);
            // 
            // toolStripButtonSearch
            // 
            this.toolStripButtonSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSearch.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_find;
            this.toolStripButtonSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSearch.Name = "toolStripButtonSearch";
            this.toolStripButtonSearch.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSearch.Tag = "search";
            this.toolStripButtonSearch.Click += new System.EventHandler(this.toolStripButtonSearch_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // TellFriendToolStripButton
            // 
            this.TellFriendToolStripButton.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_comment;
            this.TellFriendToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TellFriendToolStripButton.Name = "TellFriendToolStripButton";
            this.TellFriendToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.TellFriendToolStripButton.Click += new System.EventHandler(this.TellFriendToolStripButton_Click);
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_help;
            this.helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.helpToolStripButton.Click += new System.EventHandler(this.helpToolStripButton_Click);
            // 
            // FeedBackToolStripButton
            // 
            this.FeedBackToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FeedBackToolStripButton.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.telephone;
            this.FeedBackToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FeedBackToolStripButton.Name = "FeedBackToolStripButton";
            this.FeedBackToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.FeedBackToolStripButton.Click += new System.EventHandler(this.FeedBackToolStripButton_Click);
            // 
            // ExitToolStripButton
            // 
            this.ExitToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExitToolStripButton.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.door_out;
            this.ExitToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExitToolStripButton.Name = "ExitToolStripButton";
            this.ExitToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.ExitToolStripButton.Click += new System.EventHandler(this.ExitToolStripButton_Click);
            // 
            // MainToolStripContainer
            // 
            // 
            // MainToolStripContainer.ContentPanel
            // 
            this.MainToolStripContainer.ContentPanel.Padding = new System.Windows.Forms.Padding(2);
            this.MainToolStripContainer.ContentPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.MainToolStripContainer.ContentPanel.Size = new System.Drawing.Size(859, 576);
            this.MainToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainToolStripContainer.Location = new System.Drawing.Point(0, 24);
            this.MainToolStripContainer.Name = "MainToolStripContainer";
            this.MainToolStripContainer.Size = new System.Drawing.Size(859, 601);
            this.MainToolStripContainer.TabIndex = 2;
            this.MainToolStripContainer.Text = "toolStripContainer1";
            // 
            // MainToolStripContainer.TopToolStripPanel
            // 
            this.MainToolStripContainer.TopToolStripPanel.Controls.Add(this.OppToolStrip);
            this.MainToolStripContainer.TopToolStripPanel.MinimumSize = new System.Drawing.Size(800, 0);
            // 
            // CMSToolStripStatusLabel
            // 
            this.CMSToolStripStatusLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.CMSToolStripStatusLabel.Name = "CMSToolStripStatusLabel";
            this.CMSToolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // CMStatusStrip
            // 
            this.CMStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.CMStatusStrip.Location = new System.Drawing.Point(0, 603);
            this.CMStatusStrip.Name = "CMStatusStrip";
            this.CMStatusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.CMStatusStrip.Size = new System.Drawing.Size(859, 22);
            this.CMStatusStrip.SizingGrip = false;
            this.CMStatusStrip.TabIndex = 1;
            this.CMStatusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // ContactDistForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(859, 625);
            this.Controls.Add(this.CMStatusStrip);
            this.Controls.Add(this.MainToolStripContainer);
            this.Controls.Add(this.MainMenuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ContactDistForm";
            this.MainMenuStrip.ResumeLayout(false);
            this.MainMenuStrip.PerformLayout();
            this.OppToolStrip.ResumeLayout(false);
            this.OppToolStrip.PerformLayout();
            this.MainToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.MainToolStripContainer.TopToolStripPanel.PerformLayout();
            this.MainToolStripContainer.ResumeLayout(false);
            this.MainToolStripContainer.PerformLayout();
            this.CMStatusStrip.ResumeLayout(false);
            this.CMStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private MenuStrip MainMenuStrip;
        private ToolStripMenuItem FileToolStripMenuItem;
        private ToolStripMenuItem NewContactToolStripMenuItem;
        private ToolStripMenuItem NewGroupToolStripMenuItem;
        private ToolStripMenuItem ViewToolStripMenuItem;
        private ToolStripMenuItem GroupViewToolStripMenuItem;
        private ToolStrip OppToolStrip;
        private ToolStripButton NewContactToolStripButton;
        private ToolStripButton NewGroupToolStripButton;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton EditToolStripButton;
        private ToolStripButton DeleteToolStripButton;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton helpToolStripButton;
        private ToolStripContainer MainToolStripContainer;

        #endregion Visual Studio

        private ToolStripSeparator toolStripSeparator8;
        private ToolStripLabel SearchToolStripLabel;
        private ToolStripTextBox SearchToolStripTextBox;
        private ToolStripButton FeedBackToolStripButton;

        private ToolStripMenuItem ContactViewToolStripMenuItem;
        private ToolStripMenuItem OtherToolStripMenuItem;
        private ToolStripMenuItem SupportToolStripMenuItem;
        private ToolStripMenuItem ActivateToolStripMenuItem;

        private ToolStripButton WSendToolStripButton;

        private ToolStripButton ExitToolStripButton;

        private ToolStripSeparator toolStripSeparator1;
        private ToolStripStatusLabel CMSToolStripStatusLabel;
        private StatusStrip CMStatusStrip;
        private ToolStripButton ViewAllToolStripButton;
        private ToolStripMenuItem AboutToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabel;
        
        private ToolStripButton toolStripButtonSearch;
        private ToolStripMenuItem NewEMailToolStripMenuItem;
        private ToolStripMenuItem FeedbackToolStripMenuItem;
        private ToolStripButton TellFriendToolStripButton;
        
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ImportToolStripMenuItem;
        private ToolStripMenuItem ExportToolStripMenuItem;
        
        /// <summary>
        /// constructor
        /// </summary>
        public ContactDistForm()
        {
            // This is assigned first, so CurContainerForm already returns this form while the
            // child views and plugins below are created.
            tmpContainer = this;
            this.pluginService = CMSPlugin.pluginService;
            this.localizationService = CMSPlugin.localizationService;
            // These views must exist before InitializeOtherControls, which sets their layout and
            // adds them to the tab pages.
            userCheckView = new UserCheckView(this);
            treeViewColumns1 = new TreeViewColumns(this);
            userGuide = new Guide();
            // The designer controls come first because InitializeOtherControls inserts into
            // MainMenuStrip and into the MainToolStripContainer content panel.
            this.InitializeComponent();
            this.InitializeOtherControls();
            // Plugins load only after all controls exist, so anything they add to the form has
            // somewhere to go.
            this.pluginService.LoadAllPlugin();
           
            //初始化界面，需要初始化所有的语言包初始化，保证加载时新建如tabs的界面有汉化。
            this.localizationService.RefreshFormLanguage(this);
            // This runs after the language refresh and appends to whatever title that leaves,
            // rather than replacing it.
            TrialOrActivatedJudge();
            // The renderer is set on ToolStripManager, which affects every tool strip using
            // manager render mode, not just this form's.
            ToolStripManager.Renderer = new Office2007Renderer();

            // InitializeOtherControls set SelectedIndex to 1, so this normally starts on the
            // contact page. Handlers used before any tab change rely on this value.
            currentPage = tabContainerControl.SelectedTab as TabPageEx;
            // This subscription is matched by the unsubscribe in OnClosed.
            CMSPlugin.olDataService.AppMessageEvent += olDataService_AppMessageEvent;
        }

        /// <summary>
        /// Has the same effect as SetStatuBarText: the latest data service message replaces the
        /// status text.
        /// </summary>
        void olDataService_AppMessageEvent(string appMessage)
        {
            toolStripStatusLabel.Text = appMessage;
        }

        /// <summary>
        /// The first call stores the signature, creates the form and shows it centred without
        /// blocking. Later calls, while a form is open, only bring it to the front, and the new
        /// loginSignature is ignored.
        /// </summary>
        public static void ActiveContactFormObject(string loginSignature)
        {
            if (contactObj == null)
            {
                Mutex mutex = new Mutex();
                mutex.WaitOne();
                ContactDistForm.LoginSignature = loginSignature;
                contactObj = new ContactDistForm();
                contactObj.StartPosition = FormStartPosition.CenterScreen;
                contactObj.Show();
                mutex.Close(); 
            }
            else
                contactObj.Activate();
        }

        protected override void OnClosed(EventArgs e)
        {
            // The data service outlives the form, so its messages stop reaching this one.
            CMSPlugin.olDataService.AppMessageEvent -= olDataService_AppMessageEvent;
            if (currentPage == null)
                return;
            // Only the control on the currently selected page is told that the plugin is going
            // away. Pages that are not selected get no call.
            if (currentPage.Controls.Count > 0 && currentPage.Controls[0] is IOwnerControlsBehavior)
            {
                IOwnerControlsBehavior curPage = currentPage.Controls[0] as IOwnerControlsBehavior;
                curPage.CMSPluginDisposed();
            }
            //将CMContainer实例设置null，下次开启，重新创建对象
            contactObj = null;
        }

        /// <summary>
        /// initialize other controls
        /// </summary>
        private void InitializeOtherControls()
        {
            // Builds the tab control, the three pages, the placement of the child views and the
            // Settings menu with its Frequency submenu. Tab text comes from the localization
            // service, so that service must be loaded before this runs.
            tabContainerControl = new KRBTabControl();
            ContactTabPageEx = new SybeRex.OutlookPlugIn.Visual.TabPageEx();
            GroupTabPageEx = new SybeRex.OutlookPlugIn.Visual.TabPageEx();
            GuideTabPageEx = new TabPageEx();
            SettingToolStripMenuItem = new ToolStripMenuItem();
            tabContainerControl.AllowDrop = true;
            tabContainerControl.BackgroundHatcher.HatchStyle = "DashedDownwardDiagonal";
            tabContainerControl.BackgroundHatcher.HatchType = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
            tabContainerControl.BackgroundImage = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.main_nav_bkgrnd;
            tabContainerControl.Controls.Add(this.GuideTabPageEx);
            tabContainerControl.Controls.Add(this.ContactTabPageEx);
            tabContainerControl.Controls.Add(this.GroupTabPageEx);
            tabContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            tabContainerControl.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tabContainerControl.HeaderStyle = KRBTabControl.TabHeaderStyle.Style2;
            tabContainerControl.ItemSize = new System.Drawing.Size(73, 32);
            tabContainerControl.Location = new System.Drawing.Point(2, 2);
            tabContainerControl.Name = "tabContainerControl";
            tabContainerControl.Padding = new System.Drawing.Point(6, 5);
            // The window opens on the contact page, which is index 1 in the order guide, contacts,
            // groups.
            tabContainerControl.SelectedIndex = 1;
            tabContainerControl.Size = new System.Drawing.Size(855, 553);
            tabContainerControl.TabGradient.ColorEnd = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            tabContainerControl.TabGradient.GradientStyle = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabContainerControl.TabIndex = 0;
            tabContainerControl.TabStyles = KRBTabControl.TabStyle.Chrome;
            tabContainerControl.UpDownStyle = KRBTabControl.UpDown32Style.Delayed;
            // This handler keeps currentPage and the toolbar state in step with the selected page.
            tabContainerControl.SelectedIndexChanged += new System.EventHandler(this.tabContainerControl_SelectedIndexChanged);
            // 
            // ConatctTabPageEx
            // 
            this.ContactTabPageEx.Location = new System.Drawing.Point(1, 38);
            // tabContainerControl_SelectedIndexChanged compares against this Name string, so
            // renaming a page changes which toolbar buttons it enables.
            this.ContactTabPageEx.Name = "ContactTabPageEx";
            this.ContactTabPageEx.Size = new System.Drawing.Size(853, 514);
            this.ContactTabPageEx.TabIndex = 1;
            this.ContactTabPageEx.Text = CMSPlugin.localizationService.OtherVisualLang[LocalizationKeys.ContactDistForm_TabText1];

            this.GroupTabPageEx.Location = new System.Drawing.Point(1, 38);
            this.GroupTabPageEx.Name = "GroupTabPageEx";
            this.GroupTabPageEx.Size = new System.Drawing.Size(853, 514);
            this.GroupTabPageEx.TabIndex = 2;
            this.GroupTabPageEx.Text = CMSPlugin.localizationService.OtherVisualLang[LocalizationKeys.ContactDistForm_TabText2];

            this.GuideTabPageEx.Location = new System.Drawing.Point(1, 38);
            this.GuideTabPageEx.Name = "GuideTabPageEx";
            this.GuideTabPageEx.Size = new System.Drawing.Size(853, 514);
            this.GuideTabPageEx.TabIndex = 0;
            this.GuideTabPageEx.Text = CMSPlugin.localizationService.OtherVisualLang[LocalizationKeys.ContactDistForm_TabText3];

            this.MainToolStripContainer.ContentPanel.Controls.Add(tabContainerControl);

            // 
            // userCheckView
            // 
            this.userCheckView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userCheckView.Location = new System.Drawing.Point(0, 0);
            this.userCheckView.Name = "userCheckView";
            this.userCheckView.Size = new System.Drawing.Size(853, 514);
            this.userCheckView.TabIndex = 0;
            this.ContactTabPageEx.Controls.Add(this.userCheckView);

            // 
            // treeViewColumns1
            // 
            this.treeViewColumns1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewColumns1.BackColor = Color.White;
            this.treeViewColumns1.Location = new System.Drawing.Point(0, 0);
            this.treeViewColumns1.Name = "treeViewColumns1";
            this.treeViewColumns1.Size = new System.Drawing.Size(853, 514);
            this.treeViewColumns1.TabIndex = 0;
            this.GroupTabPageEx.Controls.Add(this.treeViewColumns1);

            this.userGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userGuide.BackColor = Color.White;
            this.userGuide.Location = new System.Drawing.Point(0, 0);
            this.userGuide.Name = "userGuide";
            this.userGuide.Size = new System.Drawing.Size(853, 514);
            this.userGuide.TabIndex = 0;
            this.GuideTabPageEx.Controls.Add(this.userGuide);
            //
            //Setting right menu
            SettingToolStripMenuItem.Name = "SettingToolStripMenuItem";
            SettingToolStripMenuItem.Size = new System.Drawing.Size(12, 20);
            // The main menu holds File, View and Other at this point. Count - 1 = 2, so Settings
            // lands between View and Other.
            this.MainMenuStrip.Items.Insert(this.MainMenuStrip.Items.Count - 1, SettingToolStripMenuItem);
            //
            //Setting child menu
            PlugInToolStripMenuItem = new ToolStripMenuItem();
            PlugInToolStripMenuItem.Name = "PlugInToolStripMenuItem";
            PlugInToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            PlugInToolStripMenuItem.Click += new System.EventHandler(this.PlugInToolStripMenuItem_Click);
            //
            // InitialDataToolStripMenuItem
            // 
            InitialDataToolStripMenuItem = new ToolStripMenuItem();
            InitialDataToolStripMenuItem.Name = "InitialDataToolStripMenuItem";
            InitialDataToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            InitialDataToolStripMenuItem.Click += new System.EventHandler(this.InitialDataToolStripMenuItem_Click);
            //
            // FrequencyToolStripMenuItem
            // 
            FrequencyToolStripMenuItem = new ToolStripMenuItem();
            this.FrequencyToolStripMenuItem.Name = "FrequencyToolStripMenuItem";
            this.FrequencyToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            //
            //freq_1
            this.Freq_1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Freq_1ToolStripMenuItem.Name = "Freq_1ToolStripMenuItem";
            this.Freq_1ToolStripMenuItem.Click += new System.EventHandler(this.Freq_ToolStripMenuItem_Click);

            this.Freq_2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Freq_2ToolStripMenuItem.Name = "Freq_2ToolStripMenuItem";
            this.Freq_2ToolStripMenuItem.Click += new System.EventHandler(this.Freq_ToolStripMenuItem_Click);
            // Freq_2 is the option checked by default until the user picks another.
            this.Freq_2ToolStripMenuItem.Checked = true;

            this.Freq_3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Freq_3ToolStripMenuItem.Name = "Freq_3ToolStripMenuItem";
            this.Freq_3ToolStripMenuItem.Click += new System.EventHandler(this.Freq_ToolStripMenuItem_Click);



            //
            //Adds
            //Freq
            FrequencyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Freq_1ToolStripMenuItem,this.Freq_2ToolStripMenuItem,this.Freq_3ToolStripMenuItem});
            //All menus
            SettingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PlugInToolStripMenuItem,
            this.InitialDataToolStripMenuItem,this.FrequencyToolStripMenuItem});


        }


        /// <summary>
        /// Makes the three frequency items act like radio buttons: all are unchecked, then the
        /// clicked one is checked. The loop casts every drop-down entry to ToolStripMenuItem, which
        /// works because only menu items are added there. The clicked item's Text is passed to the
        /// current page as the setting_freqperiod parameter.
        /// </summary>
        private void Freq_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem tmpMenu in FrequencyToolStripMenuItem.DropDownItems)
            {
                tmpMenu.Checked = false;
            }
            (sender as ToolStripMenuItem).Checked = true;
            IOwnerControlsBehavior curPage = currentPage.Controls[0] as IOwnerControlsBehavior;
            curPage.CallOpperationFunctionParameter(Opptype.setting_freqperiod, (sender as ToolStripMenuItem).Text);
        }

        /// <summary>
        /// Does nothing unless the user answers Yes. On Yes, if OLPluginDataInitialization returns
        /// true, the reload runs in WorkerMethod behind a wait window. If it returns false, a
        /// failure message is shown and the form closes.
        /// </summary>
        private void InitialDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var title = CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusInitializationDataTitle];
            var msg = CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusInitializationDataMsg];
            DialogResult result = MessageBox.Show(msg, title, MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                if (CMSPlugin.olDataService.OLPluginDataInitialization())
                {
                    string strTitle = CMSPlugin.localizationService.OtherVisualLang[LocalizationKeys.ContactDistForm_Reloadingdatas];

                    WaitWindow.Show(WorkerMethod, strTitle);

                    return;
                }
                else
                {
                    var titleFail = CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusInitializationDataFailedTitle];
                    var msgFail = CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusInitializationDataFailedMsg];
                    MessageBox.Show(msgFail, titleFail);
                    this.Close();

                }
            }
        }

        /// <summary>
        /// Opens plugin management as a modal dialog over this window.
        /// </summary>
        private void PlugInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PluginManagementForm plugInForm = new PluginManagementForm(CMSPlugin.application);
            plugInForm.StartPosition = FormStartPosition.CenterScreen;
            plugInForm.ShowDialog();
        }

        /// <summary>
        /// Runs under WaitWindow. It reloads data from the application's data file path, reports
        /// success, then clears cached frequencies and closes the window through
        /// CloseForReloadedData.
        /// </summary>
        private void WorkerMethod(object sender, WaitWindowEventArgs e)
        {
            CMSPlugin.olDataService.InitialOLData(CMSPlugin.application.OlDataFilePath);
            var titleSuc = CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusInitializationDataSucTitle];
            var msgSuc = CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusInitializationDataSucMsg];

            MessageBox.Show(msgSuc, titleSuc);
            CloseForReloadedData();
        }

        /// <summary>
        /// The three time-slot frequency collections are cleared before closing. The next
        /// ActiveContactFormObject call then builds a fresh form against the reloaded data, not
        /// cached counts. Import uses the same path.
        /// </summary>
        private void CloseForReloadedData()
        {
            CMSPlugin.olDataService.Timeslot1Contactfreq.Clear();
            CMSPlugin.olDataService.Timeslot2Contactfreq.Clear();
            CMSPlugin.olDataService.Timeslot3Contactfreq.Clear();
            this.Close();
        }

        /// <summary>
        /// A non-empty LoginSignature is placed into the localized "activated" format string. A
        /// null or empty one appends the trial text instead. The title is appended to, not
        /// replaced, so a second call would add a second suffix.
        /// </summary>
        private void TrialOrActivatedJudge()
        {
            if (!String.IsNullOrEmpty(ContactDistForm.LoginSignature))
            {
                this.Text += string.Format(localizationService.OtherVisualLang[LocalizationKeys.ContactDistForm_Activated], ContactDistForm.LoginSignature);
            }
            else
            {
                this.Text += localizationService.OtherVisualLang[LocalizationKeys.ContactDistForm_TrialInfo];
            }
        }

        /// <summary>
        /// Returns a one-element list holding only the status label's Name string.
        /// </summary>
        public static List<string> GetCurrentFormToolStripControls()
        {
            List<string> result = new List<string>();
            result.Add(toolstriplabel);
            return result;
        }

        public static ContactDistForm CurContainerForm()
        {
            return tmpContainer;
        }

        /// <summary>
        /// Changing tabs clears the search box and returns the search button to its "search" state,
        /// so a filter typed for one view is not shown against another. The contact and group pages
        /// enable the editing buttons. Any other page, such as the guide, disables Delete, Edit and
        /// WSend but leaves the search box and ViewAll as they were.
        /// </summary>
        private void tabContainerControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            currentPage = tabContainerControl.SelectedTab as TabPageEx;
            SearchToolStripTextBox.Text = "";
            toolStripButtonSearch.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_find;
            toolStripButtonSearch.Tag = "search";
            if (currentPage.Name == "GroupTabPageEx")
            {
                SearchToolStripTextBox.Enabled = true;
                DeleteToolStripButton.Enabled = true;
                EditToolStripButton.Enabled = true;
                WSendToolStripButton.Enabled = true;
                ViewAllToolStripButton.Enabled = true;
            }
            else if (currentPage.Name == "ContactTabPageEx")
            {
                SearchToolStripTextBox.Enabled = true;
                DeleteToolStripButton.Enabled = true;
                EditToolStripButton.Enabled = true;
                WSendToolStripButton.Enabled = true;
                ViewAllToolStripButton.Enabled = true;
            }
            else
            {
                DeleteToolStripButton.Enabled = false;
                EditToolStripButton.Enabled = false;
                WSendToolStripButton.Enabled = false;
            }
        }

        /// <summary>
        /// Picks one of four images from fixed bands. Values below 30, including negatives, give
        /// rate1. 30 to 79 give rate2, 80 to 149 give rate3, and 150 or more give rate4. For
        /// example, 79 gives rate2 and 80 gives rate3.
        /// </summary>
        public static Image ReturnRateImageByInt(int rateNum)
        {
            if (rateNum < 30)
                return Properties.Resources.rate1;
            else if (rateNum >= 30 && rateNum < 80)
                return Properties.Resources.rate2;
            else if (rateNum >= 80 && rateNum < 150)
                return Properties.Resources.rate3;
            else
                return Properties.Resources.rate4;
        }

        /// <summary>
        /// Raises UserCheckViewEvent with the arguments unchanged. Nothing happens when there are
        /// no subscribers.
        /// </summary>
        public void UserCheckViewEventCall(Opptype oppType, OLDistribution distFarther, OLContact conAdd)
        {
            if (UserCheckViewEvent != null)
                UserCheckViewEvent(oppType, distFarther, conAdd);
        }

        /// <summary>
        /// Raises UserCheckViewOLDataEvent with the arguments unchanged. Nothing happens when there
        /// are no subscribers.
        /// </summary>
        public void UserCheckViewOLDataChangedEventCall(string objEntryId, Opptype oppFlag, bool isConOpp)
        {
            if (UserCheckViewOLDataEvent != null)
                UserCheckViewOLDataEvent(objEntryId, oppFlag, isConOpp);
        }

        /// <summary>
        /// Raises TreeViewColumnEvent with the arguments unchanged. Nothing happens when there are
        /// no subscribers.
        /// </summary>
        public void TreeViewColumnEventCall(Opptype oppType, OLDistribution distFarther, OLDistribution desFarther, OLContact con)
        {
            if (TreeViewColumnEvent != null)
                TreeViewColumnEvent(oppType, distFarther, desFarther, con);
        }

        /// <summary>
        /// Opens a new Outlook contact window without blocking. Display(false) returns at once, and
        /// the local reference is dropped afterward. NewContactToolStripMenuItem_Click does the
        /// same.
        /// </summary>
        private void NewContactToolStripButton_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Outlook.ContactItem contactItem = (Microsoft.Office.Interop.Outlook.ContactItem)CMSPlugin.GlobalOutlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olContactItem);
            contactItem.Display(false);
            contactItem = null;
        }

        /// <summary>
        /// Opens a new Outlook distribution list window without blocking.
        /// NewGroupToolStripMenuItem_Click does the same.
        /// </summary>
        private void NewGroupToolStripButton_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Outlook.DistListItem distListItem = (Microsoft.Office.Interop.Outlook.DistListItem)CMSPlugin.GlobalOutlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olDistributionListItem);
            distListItem.Display(false);
            distListItem = null;
        }

        /// <summary>
        /// Edit, Delete, WSend and Tell-a-friend only forward an Opptype to the selected page's
        /// control. What happens depends on that control.
        /// </summary>
        private void EditToolStripButton_Click(object sender, EventArgs e)
        {
            IOwnerControlsBehavior curPage = currentPage.Controls[0] as IOwnerControlsBehavior;
            curPage.OpperationFunction(Opptype.bar_edit);
        }

        private void DeleteToolStripButton_Click(object sender, EventArgs e)
        {
            IOwnerControlsBehavior curPage = currentPage.Controls[0] as IOwnerControlsBehavior;
            curPage.OpperationFunction(Opptype.bar_delete);
        }

        private void WSendToolStripButton_Click(object sender, EventArgs e)
        {
            IOwnerControlsBehavior curPage = currentPage.Controls[0] as IOwnerControlsBehavior;
            curPage.OpperationFunction(Opptype.bar_wsend);
        }

        /// <summary>
        /// The Tag string records the button's mode. In "dlt" mode a click empties the box,
        /// restores the find icon and then searches with "". Otherwise, non-blank text switches it
        /// to "dlt". For example, "Bob" sends "bob" and changes the icon; the next click clears it
        /// and sends "". Whitespace-only text keeps "search" mode but is still sent untrimmed.
        /// </summary>
        private void toolStripButtonSearch_Click(object sender, EventArgs e)
        {
            if (toolStripButtonSearch.Tag.ToString() == "dlt")
            {
                SearchToolStripTextBox.Text = "";
                toolStripButtonSearch.Tag = "search";
                toolStripButtonSearch.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_find;
            }
            else if (SearchToolStripTextBox.Text.Trim() != string.Empty)
            {
                toolStripButtonSearch.Tag = "dlt";
                toolStripButtonSearch.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_dlt;
            }
            IOwnerControlsBehavior curPage = currentPage.Controls[0] as IOwnerControlsBehavior;
            curPage.CallOpperationFunctionParameter(Opptype.bar_search, SearchToolStripTextBox.Text.ToLower());
        }
        /// <summary>
        /// Asks the page to show everything, then empties the search box. The search button's Tag
        /// and icon are left as they are.
        /// </summary>
        private void ViewAllToolStripButton_Click(object sender, EventArgs e)
        {
            IOwnerControlsBehavior curPage = currentPage.Controls[0] as IOwnerControlsBehavior;
            curPage.OpperationFunction(Opptype.bar_showall);
            SearchToolStripTextBox.Text = string.Empty;
        }

        private void TellFriendToolStripButton_Click(object sender, EventArgs e)
        {
            IOwnerControlsBehavior curPage = currentPage.Controls[0] as IOwnerControlsBehavior;
            curPage.OpperationFunction(Opptype.bar_tellfriend);
        }

        /// <summary>
        /// Opens a localized address through CMSPlugin.OpenAddress.
        /// </summary>
        private void helpToolStripButton_Click(object sender, EventArgs e)
        {
            CMSPlugin.OpenAddress(CMSPlugin.localizationService.OtherVisualLang[LocalizationKeys.ContactDistForm_WebSite]);
        }

        private void FeedBackToolStripButton_Click(object sender, EventArgs e)
        {
            CMSPlugin.OpenAddress(CMSPlugin.localizationService.OtherVisualLang[LocalizationKeys.ContactDistForm_Contactus]);
        }

        private void ExitToolStripButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void NewContactToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Outlook.ContactItem contactItem = (Microsoft.Office.Interop.Outlook.ContactItem)CMSPlugin.GlobalOutlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olContactItem);
            contactItem.Display(false);
            contactItem = null;
        }

        private void NewGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Outlook.DistListItem distListItem = (Microsoft.Office.Interop.Outlook.DistListItem)CMSPlugin.GlobalOutlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olDistributionListItem);
            distListItem.Display(false);
            distListItem = null;
        }

        /// <summary>
        /// Sends the same bar_wsend code as the WSend toolbar button.
        /// </summary>
        private void NewEMailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IOwnerControlsBehavior curPage = currentPage.Controls[0] as IOwnerControlsBehavior;
            curPage.OpperationFunction(Opptype.bar_wsend);
        }

        private void ImportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImportFile importForm = new ImportFile();
            importForm.StartPosition = FormStartPosition.CenterScreen;
            // A successful import ends as Initial Data's reload does.
            if (importForm.ShowDialog() == DialogResult.OK)
            {
                CloseForReloadedData();
            }
        }

        private void ExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportFile exportForm = new ExportFile();
            exportForm.StartPosition = FormStartPosition.CenterScreen;
            exportForm.ShowDialog();
        }

        /// <summary>
        /// Index 1 is the contact page because of the order pages were added in
        /// InitializeOtherControls.
        /// </summary>
        private void ContactViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tabContainerControl.SelectedIndex = 1;
        }

        /// <summary>
        /// Index 2 is the group page.
        /// </summary>
        private void GroupViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tabContainerControl.SelectedIndex = 2;
        }

        private void SupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CMSPlugin.OpenAddress(CMSPlugin.localizationService.OtherVisualLang[LocalizationKeys.ContactDistForm_WebSite_103060QS]);
        }

        private void FeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CMSPlugin.OpenAddress(CMSPlugin.localizationService.OtherVisualLang[LocalizationKeys.ContactDistForm_Contactus]);
        }

        /// <summary>
        /// Shows the About dialog modally.
        /// </summary>
        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About abtForm = new About();
            abtForm.StartPosition = FormStartPosition.CenterScreen;
            abtForm.ShowDialog();
        }

        /// <summary>
        /// Reacts only to the Return key. Unlike the search button, the text is not trimmed here,
        /// so "  " switches the button to "dlt" mode. The lower-cased text is then sent to the
        /// current page as a search.
        /// </summary>
        private void SearchToolStripTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if ((sender as ToolStripTextBox).Text != string.Empty)
                {
                    toolStripButtonSearch.Tag = "dlt";
                    toolStripButtonSearch.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_dlt;
                }
                else
                {
                    toolStripButtonSearch.Tag = "search";
                    toolStripButtonSearch.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.bar_find;
                }
                IOwnerControlsBehavior curPage = currentPage.Controls[0] as IOwnerControlsBehavior;
                curPage.CallOpperationFunctionParameter(Opptype.bar_search, (sender as ToolStripTextBox).Text.ToLower());
            }
        }

        /// <summary>
        /// Branches on the value from TrialInfoUtil.GetTrailInfo. A value of -1 shows the
        /// incorrect-registration message. Int32.MaxValue checks the stored user name and details.
        /// Any other value is passed, with a second argument of 1, to a modal TrialMessage form
        /// that is disposed after it closes.
        /// </summary>
        private void ActivateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int dayNum = TrialInfoUtil.GetTrailInfo();
            
            if (dayNum == -1)
            {
                var title = CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusIncorrectRegistrationTitle];
                var msg = CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusIncorrectRegistrationMsg];
                MessageBox.Show(msg, title);
            }
            else if (dayNum == Int32.MaxValue)
            {
                string uname = TrialInfoUtil.GetActivetedUName();
                if (!String.IsNullOrEmpty(uname))
                {
                    string activetedInfo = TrialInfoUtil.GetActivetedInfo();
                    // If the user name exists but the details string is empty, no message is shown
                    // at all.
                    if (activetedInfo != string.Empty)
                    {
                        var title = CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusCorrectRegistrationTitle];
                        // The message uses the third '^'-separated field, so the details string
                        // must contain at least two carets. Otherwise indexing [2] throws.
                        var msg = string.Format(CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusCorrectRegistrationMsg], activetedInfo.Split('^')[2]);
                        MessageBox.Show(msg, title);
                    }
                }
                else
                {
                    var title = CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusIncorrectRegistrationTitle];
                    var msg = CMSPlugin.localizationService.DialogLang[LocalizationKeys.CMPlusIncorrectRegistrationMsg];
                    MessageBox.Show(msg, title);
                }
            }
            else
            {
                TrialMessage trialMsgForm = new TrialMessage(dayNum,1);
                trialMsgForm.StartPosition = FormStartPosition.CenterScreen;
                trialMsgForm.ShowDialog();
                trialMsgForm.Dispose();
            }
        }

        /// <summary>
        /// Replaces the status bar text. This is the same label the data service's app messages
        /// write to.
        /// </summary>
        public void SetStatuBarText(string message)
        {
            toolStripStatusLabel.Text = message;
        }

    }


}
