/*
 * Shows Outlook contacts as grid rows and distribution groups as grid columns, where a non-null
 * cell marks membership, with a details panel on the right for the selected contact. The
 * constructor fills rows from olDataService first and group columns second, then subscribes to the
 * data service's change events and the parent form's tree-view event so the grid follows changes
 * made elsewhere. Clicking a group cell asks the data service to add or remove membership and
 * updates the cell only on success. Every lookup pairs a row's OLContact Tag or a column's
 * OLDistribution Tag with an entry ID. CMSPluginDisposed saves the column order and detaches the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Office.Interop.Outlook;
using SybeRex.OutlookPlugIn.Visual;
using System.Drawing.Drawing2D;

using System.Drawing;
using System.Resources;

using SybeRex.OutlookPlugIn.PluginFramework;

namespace SybeRex.OutlookPlugin.ContactManagement_En
{
    /// <summary>
    /// The left split panel holds the icon toolbar and the contact grid. The right panel has a
    /// fixed width and holds the detail labels. The parent form drives this control through its
    /// public methods and its TreeViewColumnEvent.
    /// </summary>
    public class UserCheckView : UserControl,IOwnerControlsBehavior
    {
        #region CONSTRUCTION
        /// <summary>
        /// Read only by RefreshContractForDRV for the first fill and the initial count; later
        /// contact changes are tracked through grid rows, not through this field.
        /// </summary>
        private List<OLContact> allContactItems;
        /// <summary>
        /// Read only by RefreshDistRLForDRV for building the group columns and the initial group
        /// count; later group changes work on grid columns directly.
        /// </summary>
        private List<OLDistribution> allDistListItems;
        
        /// <summary>
        /// These brushes are static and shared by every instance; OnPaint disposes and recreates
        /// them on each paint.
        /// </summary>
        static private LinearGradientBrush sidebarBrush;
        static private LinearGradientBrush sidebarHeaderBrush;
        static private LinearGradientBrush leftBarBrush;
        static private SolidBrush captionBrush;
        /// <summary>
        /// Outline pen for the separator lines drawn in OnPaint. Like the brushes, it is replaced
        /// on every paint.
        /// </summary>
        static private Pen pen;
        /// <summary>
        /// Receives this control's change notifications and status-bar text, and raises
        /// TreeViewColumnEvent. The constructor sets it once and dereferences it immediately, so it
        /// must not be null.
        /// </summary>
        ContactDistForm parentForm;

        protected override void Dispose(bool disposing)
        {
            // Releases the designer-created components, including the tooltip and context menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the child controls, including the grid and labels created in
            // InitializeComponent.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout: it creates every control, nests the grid and icons in Panel1 and
        /// the detail labels in Panel2, and wires the event handlers. The TO menu item reuses
        /// pictureBoxWSend_Click, so TO from the menu and a left click on the mail icon do the same
        /// thing. Every field it assigns is null until this runs, so it must come before any other
        /// member touches the controls.
        /// </summary>
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStripSendType = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ccToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bccToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipWSend = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.labelDistDataInfo = new System.Windows.Forms.Label();
            this.labelConDataInfo = new System.Windows.Forms.Label();
            this.pictureBoxAdd = new System.Windows.Forms.PictureBox();
            this.pictureBoxDelt = new System.Windows.Forms.PictureBox();
            this.pictureBoxEdit = new System.Windows.Forms.PictureBox();
            this.pictureBoxWSend = new System.Windows.Forms.PictureBox();
            this.DataGridContractView = new System.Windows.Forms.DataGridView();
            this.dgbTextContact = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelTipInfo = new System.Windows.Forms.Label();
            this.labelTextTitle = new System.Windows.Forms.Label();
            this.labelTextPhone = new System.Windows.Forms.Label();
            this.labelTextMobile = new System.Windows.Forms.Label();
            this.labelTextEmail = new System.Windows.Forms.Label();
            this.labelTextCompany = new System.Windows.Forms.Label();
            this.labelTextAddress = new System.Windows.Forms.Label();
            this.labelPhone = new System.Windows.Forms.Label();
            this.labelMobile = new System.Windows.Forms.Label();
            this.labelEmail = new System.Windows.Forms.Label();
            this.labelDistSumInfo = new System.Windows.Forms.Label();
            this.labelConSumInfo = new System.Windows.Forms.Label();
            this.labelCompany = new System.Windows.Forms.Label();
            this.labelAddress = new System.Windows.Forms.Label();
            this.CRatePictureBox = new System.Windows.Forms.PictureBox();
            this.labelCName = new System.Windows.Forms.Label();
            this.pictureBoxCImg = new System.Windows.Forms.PictureBox();
            this.contextMenuStripSendType.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDelt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWSend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridContractView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRatePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCImg)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStripSendType
            // 
            this.contextMenuStripSendType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toToolStripMenuItem,
            this.ccToolStripMenuItem,
            this.bccToolStripMenuItem});
            this.contextMenuStripSendType.Name = "contextMenuStripSendType";
            this.contextMenuStripSendType.Size = new System.Drawing.Size(95, 70);
            // 
            // toToolStripMenuItem
            // 
            this.toToolStripMenuItem.Name = "toToolStripMenuItem";
            this.toToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            this.toToolStripMenuItem.Text = "TO";
            this.toToolStripMenuItem.Click += new System.EventHandler(this.pictureBoxWSend_Click);
            // 
            // ccToolStripMenuItem
            // 
            this.ccToolStripMenuItem.Name = "ccToolStripMenuItem";
            this.ccToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            this.ccToolStripMenuItem.Text = "CC";
            this.ccToolStripMenuItem.Click += new System.EventHandler(this.ccToolStripMenuItem_Click);
            // 
            // bccToolStripMenuItem
            // 
            this.bccToolStripMenuItem.Name = "bccToolStripMenuItem";
            this.bccToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            this.bccToolStripMenuItem.Text = "BCC";
            this.bccToolStripMenuItem.Click += new System.EventHandler(this.bccToolStripMenuItem_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.labelDistDataInfo);
            this.splitContainer.Panel1.Controls.Add(this.labelConDataInfo);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxAdd);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxDelt);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxEdit);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxWSend);
            this.splitContainer.Panel1.Controls.Add(this.DataGridContractView);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.labelTitle);
            this.splitContainer.Panel2.Controls.Add(this.labelTipInfo);
            this.splitContainer.Panel2.Controls.Add(this.labelTextTitle);
            this.splitContainer.Panel2.Controls.Add(this.labelTextPhone);
            this.splitContainer.Panel2.Controls.Add(this.labelTextMobile);
            this.splitContainer.Panel2.Controls.Add(this.labelTextEmail);
            this.splitContainer.Panel2.Controls.Add(this.labelTextCompany);
            this.splitContainer.Panel2.Controls.Add(this.labelTextAddress);
            this.splitContainer.Panel2.Controls.Add(this.labelPhone);
            this.splitContainer.Panel2.Controls.Add(this.labelMobile);
            this.splitContainer.Panel2.Controls.Add(this.labelEmail);
            this.splitContainer.Panel2.Controls.Add(this.labelDistSumInfo);
            this.splitContainer.Panel2.Controls.Add(this.labelConSumInfo);
            this.splitContainer.Panel2.Controls.Add(this.labelCompany);
            this.splitContainer.Panel2.Controls.Add(this.labelAddress);
            this.splitContainer.Panel2.Controls.Add(this.CRatePictureBox);
            this.splitContainer.Panel2.Controls.Add(this.labelCName);
            this.splitContainer.Panel2.Controls.Add(this.pictureBoxCImg);

            this.splitContainer.Size = new System.Drawing.Size(737, 512);
            this.splitContainer.SplitterDistance = 576;
            this.splitContainer.SplitterWidth = 1;
            this.splitContainer.TabIndex = 29;
            // 
            // labelDistDataInfo
            // 
            this.labelDistDataInfo.AutoSize = true;
            this.labelDistDataInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelDistDataInfo.ForeColor = System.Drawing.Color.Silver;
            this.labelDistDataInfo.Location = new System.Drawing.Point(254, 211);
            this.labelDistDataInfo.Name = "labelDistDataInfo";
            this.labelDistDataInfo.Size = new System.Drawing.Size(0, 20);
            this.labelDistDataInfo.TabIndex = 35;
            this.labelDistDataInfo.Visible = false;
            // 
            // labelConDataInfo
            // 
            this.labelConDataInfo.AutoSize = true;
            this.labelConDataInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelConDataInfo.ForeColor = System.Drawing.Color.Silver;
            this.labelConDataInfo.Location = new System.Drawing.Point(186, 240);
            this.labelConDataInfo.Name = "labelConDataInfo";
            this.labelConDataInfo.Size = new System.Drawing.Size(0, 20);
            this.labelConDataInfo.TabIndex = 34;
            this.labelConDataInfo.Visible = false;
            // 
            // pictureBoxAdd
            // 
            this.pictureBoxAdd.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxAdd.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.group_add;
            this.pictureBoxAdd.Location = new System.Drawing.Point(3, 66);
            this.pictureBoxAdd.Name = "pictureBoxAdd";
            this.pictureBoxAdd.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxAdd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxAdd.TabIndex = 33;
            this.pictureBoxAdd.TabStop = false;
            this.pictureBoxAdd.Click += new System.EventHandler(this.pictureBoxAdd_Click);
            // 
            // pictureBoxDelt
            // 
            this.pictureBoxDelt.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxDelt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxDelt.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.recycle;
            this.pictureBoxDelt.Location = new System.Drawing.Point(3, 142);
            this.pictureBoxDelt.Name = "pictureBoxDelt";
            this.pictureBoxDelt.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxDelt.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxDelt.TabIndex = 32;
            this.pictureBoxDelt.TabStop = false;
            this.pictureBoxDelt.Click += new System.EventHandler(this.pictureBoxDelt_Click);
            // 
            // pictureBoxEdit
            // 
            this.pictureBoxEdit.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxEdit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxEdit.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.page_edit;
            this.pictureBoxEdit.Location = new System.Drawing.Point(3, 104);
            this.pictureBoxEdit.Name = "pictureBoxEdit";
            this.pictureBoxEdit.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxEdit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxEdit.TabIndex = 31;
            this.pictureBoxEdit.TabStop = false;
            this.pictureBoxEdit.Click += new System.EventHandler(this.pictureBoxEdit_Click);
            // 
            // pictureBoxWSend
            // 
            this.pictureBoxWSend.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWSend.ContextMenuStrip = this.contextMenuStripSendType;
            this.pictureBoxWSend.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxWSend.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.email;
            this.pictureBoxWSend.Location = new System.Drawing.Point(3, 28);
            this.pictureBoxWSend.Name = "pictureBoxWSend";
            this.pictureBoxWSend.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxWSend.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxWSend.TabIndex = 30;
            this.pictureBoxWSend.TabStop = false;
            this.pictureBoxWSend.Tag = "";
            this.pictureBoxWSend.Click += new System.EventHandler(this.pictureBoxWSend_Click);
            // 
            // DataGridContractView
            // 
            this.DataGridContractView.AllowUserToAddRows = false;
            this.DataGridContractView.AllowUserToDeleteRows = false;
            this.DataGridContractView.AllowUserToOrderColumns = true;
            this.DataGridContractView.AllowUserToResizeRows = false;
            this.DataGridContractView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DataGridContractView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DataGridContractView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DataGridContractView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridContractView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DataGridContractView.ColumnHeadersHeight = 32;
            this.DataGridContractView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DataGridContractView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgbTextContact});
            this.DataGridContractView.Cursor = System.Windows.Forms.Cursors.Hand;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(238)))), ((int)(((byte)(239)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridContractView.DefaultCellStyle = dataGridViewCellStyle2;
            this.DataGridContractView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.DataGridContractView.Location = new System.Drawing.Point(33, 0);
            this.DataGridContractView.Name = "DataGridContractView";
            this.DataGridContractView.RowHeadersVisible = false;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.DataGridContractView.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.DataGridContractView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DataGridContractView.Size = new System.Drawing.Size(538, 494);
            this.DataGridContractView.TabIndex = 29;
            this.DataGridContractView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridContractView_CellDoubleClick);
            this.DataGridContractView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.DataGridContractView_CellPainting);
            this.DataGridContractView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridContractView_CellClick);
            this.DataGridContractView.SelectionChanged += new System.EventHandler(this.DataGridContractView_SelectionChanged);
            // 
            // dgbTextContact
            // 
            this.dgbTextContact.Frozen = true;
            this.dgbTextContact.HeaderText = "";
            this.dgbTextContact.Name = "dgbTextContact";
            this.dgbTextContact.ReadOnly = true;
            this.dgbTextContact.Width = 116;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Location = new System.Drawing.Point(4, 297);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(0, 13);
            this.labelTitle.TabIndex = 37;
            // 
            // labelTipInfo
            // 
            this.labelTipInfo.AutoSize = true;
            this.labelTipInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelTipInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTipInfo.Location = new System.Drawing.Point(4, 418);
            this.labelTipInfo.Margin = new System.Windows.Forms.Padding(0);
            this.labelTipInfo.Name = "labelTipInfo";
            this.labelTipInfo.Size = new System.Drawing.Size(0, 13);
            this.labelTipInfo.TabIndex = 36;
            // 
            // labelTextTitle
            // 
            this.labelTextTitle.AutoSize = true;
            this.labelTextTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTextTitle.Location = new System.Drawing.Point(4, 315);
            this.labelTextTitle.Margin = new System.Windows.Forms.Padding(0);
            this.labelTextTitle.Name = "labelTextTitle";
            this.labelTextTitle.Size = new System.Drawing.Size(0, 13);
            this.labelTextTitle.TabIndex = 35;
            // 
            // labelTextPhone
            // 
            this.labelTextPhone.AutoSize = true;
            this.labelTextPhone.BackColor = System.Drawing.Color.Transparent;
            this.labelTextPhone.Location = new System.Drawing.Point(4, 169);
            this.labelTextPhone.Margin = new System.Windows.Forms.Padding(0);
            this.labelTextPhone.Name = "labelTextPhone";
            this.labelTextPhone.Size = new System.Drawing.Size(0, 13);
            this.labelTextPhone.TabIndex = 34;
            // 
            // labelTextMobile
            // 
            this.labelTextMobile.AutoSize = true;
            this.labelTextMobile.BackColor = System.Drawing.Color.Transparent;
            this.labelTextMobile.Location = new System.Drawing.Point(4, 211);
            this.labelTextMobile.Margin = new System.Windows.Forms.Padding(0);
            this.labelTextMobile.Name = "labelTextMobile";
            this.labelTextMobile.Size = new System.Drawing.Size(0, 13);
            this.labelTextMobile.TabIndex = 33;
            // 
            // labelTextEmail
            // 
            this.labelTextEmail.BackColor = System.Drawing.Color.Transparent;
            this.labelTextEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTextEmail.Location = new System.Drawing.Point(4, 87);
            this.labelTextEmail.Margin = new System.Windows.Forms.Padding(0);
            this.labelTextEmail.Name = "labelTextEmail";
            this.labelTextEmail.Size = new System.Drawing.Size(146, 68);
            this.labelTextEmail.TabIndex = 32;
            // 
            // labelTextCompany
            // 
            this.labelTextCompany.BackColor = System.Drawing.Color.Transparent;
            this.labelTextCompany.Location = new System.Drawing.Point(4, 258);
            this.labelTextCompany.Margin = new System.Windows.Forms.Padding(0);
            this.labelTextCompany.Name = "labelTextCompany";
            this.labelTextCompany.Size = new System.Drawing.Size(142, 32);
            this.labelTextCompany.TabIndex = 31;
            // 
            // labelTextAddress
            // 
            this.labelTextAddress.BackColor = System.Drawing.Color.Transparent;
            this.labelTextAddress.Location = new System.Drawing.Point(4, 361);
            this.labelTextAddress.Margin = new System.Windows.Forms.Padding(0);
            this.labelTextAddress.Name = "labelTextAddress";
            this.labelTextAddress.Size = new System.Drawing.Size(142, 56);
            this.labelTextAddress.TabIndex = 30;
            // 
            // labelPhone
            // 
            this.labelPhone.AutoSize = true;
            this.labelPhone.BackColor = System.Drawing.Color.Transparent;
            this.labelPhone.Location = new System.Drawing.Point(4, 152);
            this.labelPhone.Margin = new System.Windows.Forms.Padding(0);
            this.labelPhone.Name = "labelPhone";
            this.labelPhone.Size = new System.Drawing.Size(0, 13);
            this.labelPhone.TabIndex = 29;
            // 
            // labelMobile
            // 
            this.labelMobile.AutoSize = true;
            this.labelMobile.BackColor = System.Drawing.Color.Transparent;
            this.labelMobile.Location = new System.Drawing.Point(4, 194);
            this.labelMobile.Margin = new System.Windows.Forms.Padding(0);
            this.labelMobile.Name = "labelMobile";
            this.labelMobile.Size = new System.Drawing.Size(0, 13);
            this.labelMobile.TabIndex = 28;
            // 
            // labelEmail
            // 
            this.labelEmail.AutoSize = true;
            this.labelEmail.BackColor = System.Drawing.Color.Transparent;
            this.labelEmail.Location = new System.Drawing.Point(4, 70);
            this.labelEmail.Margin = new System.Windows.Forms.Padding(0);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(0, 13);
            this.labelEmail.TabIndex = 27;
            // 
            // labelDistSumInfo
            // 
            this.labelDistSumInfo.AutoSize = true;
            this.labelDistSumInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelDistSumInfo.Location = new System.Drawing.Point(5, 453);
            this.labelDistSumInfo.Margin = new System.Windows.Forms.Padding(0);
            this.labelDistSumInfo.Name = "labelDistSumInfo";
            this.labelDistSumInfo.Size = new System.Drawing.Size(0, 13);
            this.labelDistSumInfo.TabIndex = 26;
            // 
            // labelConSumInfo
            // 
            this.labelConSumInfo.AutoSize = true;
            this.labelConSumInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelConSumInfo.Location = new System.Drawing.Point(5, 439);
            this.labelConSumInfo.Margin = new System.Windows.Forms.Padding(0);
            this.labelConSumInfo.Name = "labelConSumInfo";
            this.labelConSumInfo.Size = new System.Drawing.Size(0, 13);
            this.labelConSumInfo.TabIndex = 20;
            // 
            // labelCompany
            // 
            this.labelCompany.AutoSize = true;
            this.labelCompany.BackColor = System.Drawing.Color.Transparent;
            this.labelCompany.Location = new System.Drawing.Point(4, 240);
            this.labelCompany.Margin = new System.Windows.Forms.Padding(0);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(0, 13);
            this.labelCompany.TabIndex = 19;
            // 
            // labelAddress
            // 
            this.labelAddress.AutoSize = true;
            this.labelAddress.BackColor = System.Drawing.Color.Transparent;
            this.labelAddress.Location = new System.Drawing.Point(4, 343);
            this.labelAddress.Margin = new System.Windows.Forms.Padding(0);
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Size = new System.Drawing.Size(0, 13);
            this.labelAddress.TabIndex = 18;
            // 
            // CRatePictureBox
            // 
            this.CRatePictureBox.BackColor = System.Drawing.Color.Transparent;
            this.CRatePictureBox.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.rate1;
            this.CRatePictureBox.Location = new System.Drawing.Point(49, 34);
            this.CRatePictureBox.Name = "CRatePictureBox";
            this.CRatePictureBox.Size = new System.Drawing.Size(16, 16);
            this.CRatePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.CRatePictureBox.TabIndex = 7;
            this.CRatePictureBox.TabStop = false;
            this.CRatePictureBox.Tag = "258";
            this.CRatePictureBox.Visible = false;
            // 
            // labelCName
            // 
            this.labelCName.BackColor = System.Drawing.Color.Transparent;
            this.labelCName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(126)))));
            this.labelCName.Location = new System.Drawing.Point(39, 12);
            this.labelCName.Name = "labelCName";
            this.labelCName.Size = new System.Drawing.Size(100, 47);
            this.labelCName.TabIndex = 6;
            // 
            // pictureBoxCImg
            // 
            this.pictureBoxCImg.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxCImg.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.user_male;
            this.pictureBoxCImg.InitialImage = null;
            this.pictureBoxCImg.Location = new System.Drawing.Point(-4, 4);
            this.pictureBoxCImg.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxCImg.Name = "pictureBoxCImg";
            this.pictureBoxCImg.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxCImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxCImg.TabIndex = 5;
            this.pictureBoxCImg.TabStop = false;
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            //
            this.Controls.Add(this.splitContainer);
            this.Name = "UserCheckView";
            this.Size = new System.Drawing.Size(737, 512);
            this.contextMenuStripSendType.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDelt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWSend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridContractView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRatePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCImg)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion CONSTRUCTION

        #region INITIALIZATION
         /// <summary>
         /// CMSPlugin's localizationService and olDataService are used throughout construction, so
         /// they must already exist when this control is created.
         /// </summary>
         public UserCheckView(ContactDistForm  parentForm)
            : base()
        {
            // Must run first, because every later step reads or writes the controls it creates.
            this.InitializeComponent();

            // Stored before the subscription below dereferences it.
            this.parentForm = parentForm;

            // Runs before the refresh methods, which use the sum labels' current text as format
            // strings.
            CMSPlugin.localizationService.RefreshUControlLanguage(this);

            // Sets the localized tooltips on the four toolbar icons.
            this.VisualFormattor();

            // Rows must exist before the group columns are built, because RefreshDistRLForDRV
            // marks membership on rows already in the grid.
            this.RefreshContractForDRV();
           
            this.RefreshDistRLForDRV();

            // Runs after both fills, so the empty-state labels reflect the loaded data.
            this.JudgeDataInfoIsEmpty();
           
            // Handlers are attached only after the grid is filled, and CMSPluginDisposed detaches
            // them.
            CMSPlugin.olDataService.OLDataContactChanged += new OLDataContactChaging(olDataService_OLDataContactChanged);
         
            // Group changes use the same delegate type as contact changes and differ only in the
            // handler.
            CMSPlugin.olDataService.OLDataDistChanged += new OLDataContactChaging(olDataService_OLDataDistChanged);

            // Lets changes made in the parent form's tree view reach this grid without going
            // through the data service.
            this.parentForm.TreeViewColumnEvent += new TreeViewColumnsDlgt(treeViewColumns1_TreeViewColumnEvent);

        }

        /// <summary>
        /// One ToolTip component serves all four toolbar icons and, later, the rate icon. Each text
        /// comes from the OtherVisualLang table under a fixed key.
        /// </summary>
        private void VisualFormattor()
        {
            this.toolTipWSend.SetToolTip(this.pictureBoxWSend,
                                         CMSPlugin.localizationService.OtherVisualLang["UserCheckView_WSendTooltip"]);

            this.toolTipWSend.SetToolTip(this.pictureBoxAdd,
                                         CMSPlugin.localizationService.OtherVisualLang["UserCheckView_ConAddTooltip"]);

            this.toolTipWSend.SetToolTip(this.pictureBoxEdit,
                                         CMSPlugin.localizationService.OtherVisualLang["UserCheckView_ConEditTooltip"]);

            this.toolTipWSend.SetToolTip(this.pictureBoxDelt,
                                         CMSPlugin.localizationService.OtherVisualLang["UserCheckView_ConDeleteTooltip"]);
        }

        /// <summary>
        /// Each case touches only grid cells, rows or columns. None calls the data service or
        /// notifies the parent form back, so the tree view and the grid do not echo changes to each
        /// other.
        /// </summary>
        private void treeViewColumns1_TreeViewColumnEvent(Opptype oppType, OLDistribution distFarther, OLDistribution desFarther, OLContact con)
        {
            // Mirrors changes made in the parent form's tree view: distFarther is the source group
            // and desFarther the destination group for a move.
            switch (oppType)
            {
                case Opptype.intrp_add:
                    this.AddConRowToCurDistColumn(distFarther, con);
                    break;

                case Opptype.intrp_move:
                    this.MoveConRowToCurDistColumn(distFarther, desFarther, con);
                    break;

                case Opptype.intrp_del:
                    this.DeleteConFromCurDistColumn(distFarther, con);
                    break;

                case Opptype.intrp_delSource:
                    this.DeleteContactOrDistFromDGV(distFarther,con);
                    break;
                // Any other Opptype value leaves the grid unchanged.
                default:
                  break;
            }

        }

        /// <summary>
        /// Called for Opptype.intrp_delSource. It removes a whole row or a whole group column and
        /// leaves the data service untouched.
        /// </summary>
        private void DeleteContactOrDistFromDGV(OLDistribution distFarther, OLContact con)
        {
            // A non-null contact removes its row; otherwise distFarther names the group column to
            // remove.
            if (con!=null)
            {
                int rowIndex = -1;
                foreach (DataGridViewRow item in DataGridContractView.Rows)
                {
                        // Row Tags are always OLContact and group column Tags OLDistribution;
                        // every lookup in this class matches by entry ID rather than by object.
                        if ((item.Tag as OLContact).CEntryID == con.CEntryID)
                        {
                            rowIndex = item.Index;
                            break;
                        }
                }

                // rowIndex stays -1 when the contact has no row, and then nothing is removed.
                if (rowIndex != -1)
                {
                    DataGridContractView.Rows.RemoveAt(rowIndex);
                }
            }
            else
            {
                int distColumnIndex = -1;
                foreach (DataGridViewColumn col in DataGridContractView.Columns)
                {
                    // Index > 0 skips the frozen name column, which has no OLDistribution tag.
                    if (col is DataGridViewTextBoxColumn & col.Index > 0)
                    {
                        if ((col.Tag as OLDistribution).DistEntryID == distFarther.DistEntryID)
                        {
                            distColumnIndex = col.Index;
                            break;
                        }
                    }
                }

                // A group with no column here leaves the grid unchanged.
                if (distColumnIndex != -1)
                {
                    DataGridContractView.Columns.RemoveAt(distColumnIndex);
                }


            }

            // Runs in both branches, even when nothing was found, so the counts are always
            // rewritten from the current grid size.
            this.UpdateContactGroupSumInfo();



           
        }

        /// <summary>
        /// Clears one membership cell. Rows and columns stay, and the change is made only when both
        /// the group column and the contact row are found.
        /// </summary>
        private void DeleteConFromCurDistColumn(OLDistribution distFarther, OLContact con)
        {
            int distColumnIndex = -1;
            int conRowIndex = -1;
            foreach (DataGridViewColumn col in DataGridContractView.Columns)
            {
                if (col is DataGridViewTextBoxColumn & col.Index > 0)
                {
                    if ((col.Tag as OLDistribution).DistEntryID == distFarther.DistEntryID )
                    {
                        distColumnIndex = col.Index;
                        break;
                    }
                }
            }

            foreach (DataGridViewRow item in DataGridContractView.Rows)
            {
                if ((item.Tag as OLContact).CEntryID == con.CEntryID)
                {
                    conRowIndex = item.Index;
                    break;
                }
            }

            if (!(distColumnIndex == -1) & !(conRowIndex==-1))
            {
                // Null is the same "not a member" value that CellClick tests for.
                DataGridContractView.Rows[conRowIndex].Cells[distColumnIndex].Value = null;
            }

        }

        /// <summary>
        /// Moves a contact's marker from the source group column to the destination column in a
        /// single row.
        /// </summary>
        private void MoveConRowToCurDistColumn(OLDistribution distFarther,OLDistribution desFarther, OLContact con)
        {
            int distColumnIndex = -1;
            int desColumnIndex = -1;
            int conRowIndex = -1;
            foreach (DataGridViewColumn col in DataGridContractView.Columns)
            {
                if (col is DataGridViewTextBoxColumn && col.Index > 0)
                {
                    if ((col.Tag as OLDistribution).DistEntryID == distFarther.DistEntryID)
                    {
                        distColumnIndex = col.Index;
                        // continue instead of break so the same pass can also find the destination
                        // column.
                        continue;
                    }
                    // This test is reached only for columns that are not the source. If the source
                    // and destination are the same group, desColumnIndex stays -1 and nothing
                    // moves.
                    if ((col.Tag as OLDistribution).DistEntryID == desFarther.DistEntryID)
                    {
                        desColumnIndex = col.Index;
                        continue;
                    }
                }  
            }

            foreach (DataGridViewRow item in DataGridContractView.Rows)
            {
                if ((item.Tag as OLContact).CEntryID == con.CEntryID)
                {
                    conRowIndex = item.Index;
                    break;
                }
            }

            // The move happens only when the source column, the destination column and the row are
            // all found.
            if (!(distColumnIndex == -1) & !(conRowIndex == -1) & !(desColumnIndex==-1))
            {
                // The source cell gets null, the value that a click reads as "not a member".
                DataGridContractView.Rows[conRowIndex].Cells[distColumnIndex].Value = null;
                DataGridContractView.Rows[conRowIndex].Cells[desColumnIndex].Value = "P";
            }

        }

        /// <summary>
        /// Sets the membership marker for one contact in one group column. Nothing changes if
        /// either is missing from the grid.
        /// </summary>
        private void AddConRowToCurDistColumn(OLDistribution distFarther, OLContact con)
        {
            int distColumnIndex=-1;
            int conRowIndex = -1;
            foreach (DataGridViewColumn col in DataGridContractView.Columns)
             {
                 if (col is DataGridViewTextBoxColumn & col.Index > 0 )// The first column is static contact item information column.
                 {
                     // No break, so if two columns carry the same group ID, the last one wins.
                     if ((col.Tag as OLDistribution).DistEntryID == distFarther.DistEntryID)
                     {
                         distColumnIndex = col.Index;
                     }
                 }

             }

           // Stops at the first row carrying this contact's entry ID.
           foreach (DataGridViewRow item in DataGridContractView.Rows)
            {
                if ((item.Tag as OLContact).CEntryID == con.CEntryID)
                {
                    conRowIndex = item.Index;
                    break;
                }
            }

            if (!(conRowIndex == -1) & !(distColumnIndex == -1))
            {
                // "P" is the membership marker, drawn in the column's Wingdings 2 font.
                DataGridContractView.Rows[conRowIndex].Cells[distColumnIndex].Value = "P";
            }

        }

        #region SYNCRHONIZATION
        /// <summary>
        /// Receives group add, edit and delete notifications from olDataService by entry ID. It
        /// keeps the columns in line, then tells the parent form and refreshes the empty-state
        /// labels.
        /// </summary>
        void olDataService_OLDataDistChanged(string EntryId, Opptype oppFlag)
        {
            // Every group notification waits 200 ms on the calling thread before querying the data
            // service; ten notifications in a row cost two seconds.
            System.Threading.Thread.Sleep(200);

           

            switch (oppFlag)
            {
                case Opptype.ol_add:
                    {

                        // A null lookup ends the handler here, so the parent form is not told and
                        // the empty-state labels are not refreshed.
                        OLDistribution item = CMSPlugin.olDataService.ReturnOLDistributionByEntryID(EntryId);
                        if (item == null)
                        {
                            return;
                        }
                        foreach (DataGridViewColumn col in DataGridContractView.Columns)
                        {
                            // & binds tighter than &&, so the Tag cast runs only for text-box
                            // columns past index 0. That keeps the name column's null Tag from
                            // being dereferenced.
                            if (col is DataGridViewTextBoxColumn & col.Index > 0 && (col.Tag as OLDistribution).DistEntryID == EntryId)
                            {
                                // Guards against adding a second column when the same creation is
                                // reported more than once. The early returns skip the parent-form
                                // notification and the empty-state check at the end.
                                return;
                            }
                        }

                        DataGridViewCellStyle distCell = new DataGridViewCellStyle();
                        distCell.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        // Same cell style as the columns built at start-up, so columns added later
                        // look the same.
                        distCell.Font = new System.Drawing.Font("Wingdings 2", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));

                        DataGridViewTextBoxColumn newCol = new DataGridViewTextBoxColumn();
                        newCol.DefaultCellStyle = distCell;
                        newCol.HeaderText = item.DistName;
                        // Width 74 matches the columns built at start-up.
                        newCol.Width = 74;
                        newCol.Tag = item;
                        // Mono opens an editor on a double-click despite EditProgrammatically.
                        newCol.ReadOnly = true;
                        // New groups are always appended after the existing columns.
                        DataGridContractView.Columns.Insert(DataGridContractView.Columns.Count, newCol);
                        // Mono's Columns.Insert does not repaint the grid, so the new column would not show.
                        DataGridContractView.Invalidate();

                        // The group count in the sum label is recomputed from the new column
                        // count.
                        this.UpdateContactGroupSumInfo();
                    }
                    break;

                case Opptype.ol_edit:
                    {
                        // An edit for a group the data service can no longer find is dropped
                        // without touching the grid.
                        OLDistribution item = CMSPlugin.olDataService.ReturnOLDistributionByEntryID(EntryId);
                        if (item == null)
                        {
                            return;
                        }
                        foreach (DataGridViewColumn col in DataGridContractView.Columns)
                        {
                            if (col is DataGridViewTextBoxColumn & col.Index > 0 && (col.Tag as OLDistribution).DistEntryID == EntryId)
                            {
                                // There is no break, so every column carrying this group ID gets
                                // the new name.
                                col.HeaderText = item.DistName;
                                // Replaces the Tag as well as the header, so later clicks use the
                                // refreshed group object.
                                col.Tag = item;
                            }
                        }
                    }
                    break;

                case Opptype.ol_del:
                    {
                        foreach (DataGridViewColumn col in DataGridContractView.Columns)
                        {
                            if (col is DataGridViewTextBoxColumn & col.Index > 0)
                            {
                                // Taken before the removal so the parent form can still be handed
                                // the group object afterwards.
                                OLDistribution curDistItem = col.Tag as OLDistribution;

                                if (curDistItem.DistEntryID == EntryId)
                                {
                                    // break is required: removing from Columns while the foreach
                                    // is still enumerating it would invalidate the enumerator.
                                    DataGridContractView.Columns.Remove(col);
                                    this.UpdateContactGroupSumInfo();
                                    // Tells the parent form only after the column is gone, so its
                                    // view matches this grid.
                                    parentForm.UserCheckViewEventCall(Opptype.ol_del, curDistItem,null);
                                    break;
                                }
                            }
                        }
                        // After a group is removed, the remaining columns' display positions are
                        // written back as their new order.
                        this.ResetDGVContactGroupDisplayIndex();
                    }
                    break;

                default:
                    break;
            }
           
             
           // Runs after every case that did not return early, including the default case. The
           // false argument marks this as a group change.
           parentForm.UserCheckViewOLDataChangedEventCall(EntryId, oppFlag, false);

           this.JudgeDataInfoIsEmpty();
        }

        /// <summary>
        /// Receives contact add, edit and delete notifications by entry ID. It adds, renames or
        /// removes the matching row, then tells the parent form and refreshes the empty-state
        /// labels.
        /// </summary>
        void olDataService_OLDataContactChanged(string EntryId, Opptype oppFlag)
        {
            // Same 200 ms wait as for group notifications, before the contact lookup.
            System.Threading.Thread.Sleep(200);

            switch (oppFlag)
            {
                case Opptype.ol_add:
                    {
                        // A null lookup returns at once, skipping the parent notification and the
                        // empty-state check.
                        OLContact item = CMSPlugin.olDataService.ReturnOLContactItemByEntryID(EntryId);
                        if (item == null)
                        {
                            return;
                        }
                        foreach (DataGridViewRow tempRow in DataGridContractView.Rows)
                        {
                            // Duplicate guard: a contact already shown is not added twice.
                            if ((tempRow.Tag as OLContact).CEntryID == EntryId)
                            {
                                return;
                            }
                        }

                        // Adds the new contact's row with its name and OLContact tag; the later
                        // lookups in this class depend on that tag.
                        int newRowIndex = DataGridContractView.Rows.Add();
                        // A reference to the row is kept because the sort below changes its index.
                        DataGridViewRow addedRow = DataGridContractView.Rows[newRowIndex];

                        // New rows get height 32, while rows loaded at start-up get 29.
                        DataGridContractView.Rows[newRowIndex].Height = 32;
                        DataGridContractView.Rows[newRowIndex].Cells[0].Value = item.CName;
                        DataGridContractView.Rows[newRowIndex].Tag = item;

                        DataGridContractView.Rows[newRowIndex].Selected = true;
                        // Keeps the list in ascending name order after the new name is placed at
                        // the end.
                        DataGridContractView.Sort(DataGridContractView.Columns[0], System.ComponentModel.ListSortDirection.Ascending);

                        DataGridContractView.ClearSelection();
                        // Sorting moves the new row, so it is looked up again by reference before
                        // it is made current.
                        int sortedRowIndex = DataGridContractView.Rows.IndexOf(addedRow);
                        // Making the new row's name cell current brings the just-added contact
                        // into focus after sorting.
                        DataGridContractView.CurrentCell = DataGridContractView.Rows[sortedRowIndex].Cells[0];

                        this.UpdateContactGroupSumInfo();
                    }
                    break;
                     
                case Opptype.ol_edit:
                    {
                        // A rename whose contact cannot be found leaves the row as it is.
                        OLContact item = CMSPlugin.olDataService.ReturnOLContactItemByEntryID(EntryId);
                        if (item == null)
                        {
                            return;
                        }
                        foreach (DataGridViewRow tempRow in DataGridContractView.Rows)
                        {
                            if ((tempRow.Tag as OLContact).CEntryID == EntryId)
                            {
                                // The row keeps its position, because the grid is not sorted again
                                // after a rename.
                                tempRow.Cells[0].Value = item.CName;
                                tempRow.Tag = item;
                            }
                        }
                    }
                    break;

                case Opptype.ol_del:
                    {
                        // Removes at most one row, the first with this entry ID.
                        foreach (DataGridViewRow tempRow in DataGridContractView.Rows)
                        {
                            // Index -1 is skipped before its Tag is read.
                            if (tempRow.Index != -1 && (tempRow.Tag as OLContact).CEntryID == EntryId)
                            {
                                DataGridContractView.Rows.Remove(tempRow);
                                this.UpdateContactGroupSumInfo();
                                // Under Mono the row collection can't be enumerated further once changed.
                                break;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            // The last argument tells the parent form whether the change was a contact (true) or a
            // group (false).
            parentForm.UserCheckViewOLDataChangedEventCall(EntryId, oppFlag, true);

            this.JudgeDataInfoIsEmpty();
        }

        /// <summary>
        /// Rewrites both sum labels from the grid's live sizes. It relies on the refresh methods
        /// having already replaced the labels' {0} with a count, so the text before the last ':' is
        /// the localized caption.
        /// </summary>
        private void UpdateContactGroupSumInfo()
        {
            string sumLabelInfo = this.labelConSumInfo.Text;
            // Keeps the label text up to the character after its last ':' and appends the live
            // count, e.g. "Contacts: 12" becomes "Contacts: " + Rows.Count; with no ':' in the
            // text only its first character survives. The group count subtracts one for the frozen
            // name column.
            this.labelConSumInfo.Text = sumLabelInfo.Substring(0, sumLabelInfo.LastIndexOf(':') + 2) + DataGridContractView.Rows.Count.ToString();

            string distLabelInfo = this.labelDistSumInfo.Text;
            // With the name column plus 4 group columns, Columns.Count is 5 and the label shows 4.
            this.labelDistSumInfo.Text = distLabelInfo.Substring(0, distLabelInfo.LastIndexOf(':') + 2) + (DataGridContractView.Columns.Count - 1).ToString();
        }

        #endregion SYNCRHONIZATION
        /// <summary>
        /// Builds one column per group in stored order and marks each member's row. The nested
        /// loops compare every group on every pass. For example, with OrderIndex values 2, 1 and 3,
        /// pass 0 adds the group with index 1, pass 1 the group with index 2, and pass 2 the group
        /// with index 3.
        /// </summary>
        private void RefreshDistRLForDRV()
        {
            // Read once at start-up; later group changes arrive through
            // olDataService_OLDataDistChanged instead.
            this.allDistListItems = CMSPlugin.olDataService.DistlistRLEntitiesList;
            // One style object is shared by every column built here.
            DataGridViewCellStyle distCell = new DataGridViewCellStyle();
            distCell.Alignment = DataGridViewContentAlignment.MiddleCenter;
            distCell.Font = new System.Drawing.Font("Wingdings 2", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));

            int i = 0;
            for (; i < allDistListItems.Count; i++)
            {
                    foreach (OLDistribution item in allDistListItems)
                    {
                        // OrderIndex is 1-based and pass i places the group whose OrderIndex is i
                        // + 1, so columns come out in stored order. A group whose OrderIndex is
                        // outside 1..Count is never added, and two groups sharing one OrderIndex
                        // both land at the same pass.
                        if (item.OrderIndex - 1 == i)
                        {

                            DataGridViewTextBoxColumn newCol = new DataGridViewTextBoxColumn();
                            newCol.DefaultCellStyle = distCell;
                            newCol.HeaderText = item.DistName;
                            newCol.Width = 74;
                            newCol.Tag = item;
                            // Mono opens an editor on a double-click despite EditProgrammatically.
                            newCol.ReadOnly = true;
                            // The index returned by Add is the column used to mark members in the
                            // loop below.
                            int curColIndex = DataGridContractView.Columns.Add(newCol);

                            // Marks every existing row that is a member of this group, so it only
                            // works if the contact rows were already added by
                            // RefreshContractForDRV.
                            foreach (OLContact tempCon in item.ContactMembers)
                            {
                                // Every row is scanned for each member without a break, so any
                                // rows sharing the member's entry ID are all marked.
                                foreach (DataGridViewRow contract in DataGridContractView.Rows)
                                {
                                    if ((contract.Tag as OLContact).CEntryID == tempCon.CEntryID)
                                    {
                                        contract.Cells[curColIndex].Value = "P";
                                    }
                                }

                            }

                        }
                    }


                }

            // The localized label text is used as a format string, so its {0} receives the group
            // count.
            labelDistSumInfo.Text = string.Format(labelDistSumInfo.Text, this.allDistListItems.Count.ToString());
        }

        /// <summary>
        /// Adds one row per contact, sorts by name and shows the first row's details. It must run
        /// before RefreshDistRLForDRV, which marks membership on these rows.
        /// </summary>
        private void RefreshContractForDRV()
        {
            // Read once at start-up; later contact changes arrive through
            // olDataService_OLDataContactChanged.
            this.allContactItems = CMSPlugin.olDataService.ContactItemEntitiesList;

            foreach (OLContact item in allContactItems)
            {

                    // Rows are added in list order and sorted once after the loop.
                    int newRow = DataGridContractView.Rows.Add();

                    DataGridContractView.Rows[newRow].Height = 29;
                    DataGridContractView.Rows[newRow].Cells[0].Value = item.CName;
                    DataGridContractView.Rows[newRow].Tag = item;

            }

            // With no contacts, the sort and first-row selection are skipped, so the details panel
            // keeps its designer state and the rate icon stays hidden.
            if (this.allContactItems.Count != 0)
            {

                // Rows are sorted by name and the first row is selected, so the details panel
                // shows that contact on open.
                DataGridContractView.Sort(DataGridContractView.Columns[0],System.ComponentModel.ListSortDirection.Ascending);

                DataGridContractView.ClearSelection();
                DataGridContractView.Rows[0].Selected = true;
                // Row 0 after sorting, not the first item of allContactItems.
                OLContact firstContactItem = DataGridContractView.Rows[0].Tag as OLContact;
                try
                {
                    // The lookup can throw for an entry Outlook no longer has, which sends control
                    // to the catch.
                    ContactItem findItem = CMSPlugin.olDataService.ReturnContactItemByEntryID(firstContactItem.CEntryID);
                    // CHotnum is passed as the rate number shown by the rate icon and its tooltip.
                    this.FillContactItemProperties(findItem, firstContactItem.CHotnum);
                }
                catch
                {
                    // The first row is selected above, which meets DeleteNotMatchedItem's
                    // selected-row precondition.
                    this.DeleteNotMatchedItem(firstContactItem);
                }



            }

            // Same format-string rule as the group label: {0} receives the contact count.
            labelConSumInfo.Text = string.Format(labelConSumInfo.Text, "" + this.allContactItems.Count);
        }

        /// <summary>
        /// Shows labelDistDataInfo while there are no groups and labelConDataInfo while there are
        /// no contacts; the data-change handlers call it again after each change.
        /// </summary>
        private void JudgeDataInfoIsEmpty()
        {
           
                // Hides the empty-data labels once data exists, and shows them while there is none.
                if (this.DataGridContractView.Columns.Count != 1)
                {
                    this.labelDistDataInfo.Visible = false;
                }
                else
                {
                    this.labelDistDataInfo.Visible = true;
                }

                if (this.DataGridContractView.Rows.Count != 0)
                {
                    this.labelConDataInfo.Visible = false;
                }
                else
                {
                    this.labelConDataInfo.Visible = true;
                }
        }
        #endregion INITIATION

        #region DRAWING GRID
       /// <summary>
       /// Paints the background behind the child controls: a gradient details strip on the right
       /// with a header band, a gradient toolbar strip on the left, separator lines, and a vertical
       /// caption.
       /// </summary>
       protected override void OnPaint(PaintEventArgs e)
        {
            // Each paint disposes the previous paint's pen and brushes before creating new ones.
            if (pen != null)
            {
                pen.Dispose();
            }

            if (sidebarBrush != null)
            {
                sidebarBrush.Dispose();
            }

            if (captionBrush != null)
            {
                captionBrush.Dispose();
            }

            if (sidebarHeaderBrush != null)
            {
                sidebarHeaderBrush.Dispose();
            }

            if (leftBarBrush != null)
            {
                leftBarBrush.Dispose();
            }

            // pen, sidebarBrush, captionBrush, sidebarHeaderBrush and leftBarBrush are static, so
            // every instance shares them and each paint replaces them.
            pen = new Pen(Color.FromArgb(0, 60, 116), 1f);
            captionBrush = new SolidBrush(Color.FromArgb(0, 60, 116));

            // The right-hand details strip is 163 px wide, starting 164 px from the right edge; at
            // the designer width of 737 it starts at x = 573.
            sidebarBrush = new LinearGradientBrush(new Rectangle(this.Width - 164, 0, 163, this.Height),
                    Color.FromArgb(235, 243, 255),
                    Color.FromArgb(197, 222, 255),
                    90f);

            // Header band of the details strip, 68 px high, matching the line drawn at y = 68.
            sidebarHeaderBrush = new LinearGradientBrush(new Rectangle(this.Width - 164, 0, 163, 68),
                    Color.FromArgb(243, 243, 242),
                    Color.FromArgb(213, 211, 207),
                    90f);

            // Left toolbar strip 36 px wide behind the icon column. The separator line follows at
            // x = 37.
            leftBarBrush = new LinearGradientBrush(new Rectangle(0, 0, 36, this.Height),
                    Color.FromArgb(197, 222, 255),
                    Color.FromArgb(235, 243, 255),
                    0f);

            // With factors 0, 0.3, 1 at positions 0, 0.7, 1, the gradient covers only 30% of its
            // colour change over the top 70% of the height, and the rest in the bottom 30%.
            float[] relativeIntensities = new float[3] { 0.0f, 0.3f, 1.0f };
            float[] relativePositions = new float[3] { 0.0f, 0.7f, 1.0f };

            // The blend is set only on sidebarBrush; the header and left-bar brushes keep an even
            // gradient.
            Blend blend = new Blend();
            blend.Factors = relativeIntensities;
            blend.Positions = relativePositions;

            sidebarBrush.Blend = blend;

            e.Graphics.FillRectangle(sidebarBrush,
                    this.Width - 164,
                    0,
                    163,
                    this.Height);

            // Painted after the strip fill, so the header band covers the top 68 px of it.
            e.Graphics.FillRectangle(sidebarHeaderBrush,
                    this.Width - 164,
                    0,
                    163,
                    68);

            // At the designer size the left bar is 36 by 512 px, and the toolbar icons at x = 3
            // sit inside it.
            e.Graphics.FillRectangle(leftBarBrush,
                    0,
                    0,
                    36,
                    this.Height);

            // The separator sits one pixel right of the 36 px left bar.
            e.Graphics.DrawLine(pen,
                new Point(37, 0),
                new Point(37, this.Height));

            // Marks the left edge of the details strip, at x = 573 for the designer width of 737.
            e.Graphics.DrawLine(pen,
               new Point(this.Width - 164, 0),
               new Point(this.Width - 164, this.Height));

            // Spans the strip's width just under the header band, which ends at y = 68.
            e.Graphics.DrawLine(pen,
               new Point(this.Width - 163, 68),
               new Point(this.Width - 1, 68));

            // The caption text comes from the localization table under a fixed key.
            string LabelString = CMSPlugin.localizationService.OtherVisualLang["UserCheckView_ConPropertyView"];

            // Created on every paint and disposed at the end of this method, together with the
            // StringFormat.
            Font labelFont = new Font("Arial", 13, FontStyle.Bold);
            StringFormat labelSF = new StringFormat();
            // The caption is drawn vertically, starting 154 px above the bottom edge.
            labelSF.FormatFlags = StringFormatFlags.DirectionVertical;

            captionBrush.Dispose();
            captionBrush = new SolidBrush(Color.FromArgb(102, 102, 126));
            // At x = 3 the caption falls inside the 36 px left bar. At the designer height of 512
            // it starts at y = 358.
            e.Graphics.DrawString(LabelString, labelFont,
              captionBrush, 3, this.Height - 154,
              labelSF);
            labelFont.Dispose();
            labelSF.Dispose();
        }

        /// <summary>
        /// Custom-draws every column header with the header image. The name column's header also
        /// gets a diagonal split with two captions.
        /// </summary>
        private void DataGridContractView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only header cells are custom-drawn; body cells keep the default painting.
            if (e.RowIndex == -1)
            {
                // The header background is painted first and the diagonal is drawn over it, so
                // this order must stay.
                GridDrawCustomHeaderColumns(DataGridContractView, e, Properties.Resources.titlebarBlit, DGVHeaderImageAlignments.None);
                // The name column gets the diagonal and both captions on top of the common header
                // background.
                if (e.ColumnIndex == 0)
                {
                    GridDrawObliqueline(e);
                }
            }
        }

        /// <summary>
        /// Draws the split name header: a diagonal across the cell plus two localized captions, one
        /// on each side. For a 116 px column with 32 px headers, the line runs from (0, 0) to (116,
        /// 32).
        /// </summary>
        private void GridDrawObliqueline(DataGridViewCellPaintingEventArgs e){
			// Created and disposed for each header paint.
			Pen	p=new Pen(Color.DarkGray,1);
			Graphics g= e.Graphics ;
			// Uses CellBounds.Width as the end x. This reaches the cell's right edge only because
			// the frozen name column starts at x = 0 with row headers hidden.
			g.DrawLine(p,new Point(e.CellBounds.X,0),new Point(e.CellBounds.Width,e.CellBounds.Height ));
			p.Dispose();
			StringFormat rightsf=new StringFormat();
			rightsf.Alignment=StringAlignment.Near;
			rightsf.LineAlignment =StringAlignment.Far; 
			rightsf.HotkeyPrefix=System.Drawing.Text.HotkeyPrefix.None ;
			rightsf.Trimming=StringTrimming.None ;

			StringFormat leftsf=new StringFormat();
			leftsf.Alignment=StringAlignment.Far;
			leftsf.LineAlignment =StringAlignment.Near; 
			leftsf.HotkeyPrefix=System.Drawing.Text.HotkeyPrefix.None ;
			leftsf.Trimming=StringTrimming.None ;

			// Header1 sits at the bottom-left, under the diagonal; Header2 sits at the top-right,
			// above it.
			using (SolidBrush textBrush = new SolidBrush(DataGridContractView .ColumnHeadersDefaultCellStyle .ForeColor ))
			{
				g.DrawString (CMSPlugin.localizationService.OtherVisualLang["UserCheckView_Header1"],DataGridContractView .ColumnHeadersDefaultCellStyle .Font ,textBrush,e.CellBounds ,rightsf );
				g.DrawString (CMSPlugin.localizationService.OtherVisualLang["UserCheckView_Header2"],DataGridContractView .ColumnHeadersDefaultCellStyle .Font ,textBrush,e.CellBounds ,leftsf );
			}
			rightsf.Dispose();
			leftsf.Dispose();
			// Handled suppresses the grid's own header painting, which would otherwise draw over
			// the diagonal.
			e.Handled =true;			
		}

		/// <summary>
		/// Fills the header cell with the header back colour, draws the image according to Style,
		/// then draws the header value with a StringFormat built from the grid's header alignment.
		/// This class always passes None, which stretches the image over the whole cell, as Fit
		/// does.
		/// </summary>
		private void GridDrawCustomHeaderColumns(DataGridView dgv,DataGridViewCellPaintingEventArgs e,Image img,DGVHeaderImageAlignments Style){
			Graphics g=e.Graphics ;
			using (SolidBrush backBrush = new SolidBrush(dgv.ColumnHeadersDefaultCellStyle .BackColor ))
			{
				g.FillRectangle (backBrush,e.CellBounds );
			}
				// A null image leaves only the back colour behind the text.
				if(img!=null){
					switch(Style) 	{
						case DGVHeaderImageAlignments .Fit:
                            g.DrawImage(img, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                            break;
                        case DGVHeaderImageAlignments.MiddleCenter:
                            // Integer division centres the image. A 74 px cell with a 16 px image
                            // starts it at X + 29.
                            g.DrawImage(img, (e.CellBounds.Width - img.Width) / 2 + e.CellBounds.X, (e.CellBounds.Height - img.Height) / 2 + e.CellBounds.Y, img.Width, img.Height);
                            break;
                        case DGVHeaderImageAlignments.MiddleLeft:
                            g.DrawImage(img, e.CellBounds.X, (e.CellBounds.Height - img.Height) / 2 + e.CellBounds.Y, img.Width, img.Height);
                            break;
                        case DGVHeaderImageAlignments.MiddleRight:
                            // Right-aligned: a 74 px cell with a 16 px image starts it at X + 58.
                            g.DrawImage(img, e.CellBounds.Width - img.Width + e.CellBounds.X, (e.CellBounds.Height - img.Height) / 2 + e.CellBounds.Y, img.Width, img.Height);
                            break;
                        case DGVHeaderImageAlignments.Tile:
                            // Tiles over ClipBounds, the whole area being repainted, not just this
                            // cell.
                            TextureBrush t = new TextureBrush(img, System.Drawing.Drawing2D.WrapMode.Tile);//Tile平铺
                            g.FillRectangle(t, e.ClipBounds);
                            t.Dispose();
                            break;
                        case DGVHeaderImageAlignments.None:
						default:
                            g.DrawImage(img, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                            break;
						}				
						
				}

					// A header with no value keeps its background and image but gets no text.
					if (e.Value == null) {
						e.Handled=true;
						return;
					}
					// Created before the try so that the finally block can always dispose it.
					StringFormat sf=new StringFormat();
					 try	{
						// Maps the grid's header alignment onto StringFormat: Near/Center/Far
						// horizontally and Near/Center/Far vertically.
						switch (dgv.ColumnHeadersDefaultCellStyle .Alignment)	{
							case DataGridViewContentAlignment.BottomCenter:
								sf.Alignment=StringAlignment.Center ;
								sf.LineAlignment =StringAlignment.Far; 
								break;
							case DataGridViewContentAlignment.BottomLeft:
								sf.Alignment=StringAlignment.Near ;
								sf.LineAlignment =StringAlignment.Far; 
								break;
							case DataGridViewContentAlignment.BottomRight:
								sf.Alignment=StringAlignment.Far ;
								sf.LineAlignment =StringAlignment.Far; 
								break;
							case DataGridViewContentAlignment.MiddleCenter:
								sf.Alignment=StringAlignment.Center ;
								sf.LineAlignment =StringAlignment.Center; 
								break;
							case DataGridViewContentAlignment.MiddleLeft:
								sf.Alignment=StringAlignment.Near ;
								sf.LineAlignment =StringAlignment.Center; 
								break;
							case DataGridViewContentAlignment.MiddleRight:
								sf.Alignment=StringAlignment.Far ;
								sf.LineAlignment =StringAlignment.Center; 
								break;
							case DataGridViewContentAlignment.TopCenter:
								sf.Alignment=StringAlignment.Center ;
								sf.LineAlignment =StringAlignment.Near; 
								break;
							case DataGridViewContentAlignment.TopLeft:
								sf.Alignment=StringAlignment.Near ;
								sf.LineAlignment =StringAlignment.Near; 
								break;
							case DataGridViewContentAlignment.TopRight:
								sf.Alignment=StringAlignment.Far ;
								sf.LineAlignment =StringAlignment.Near; 
								break;
						}

						sf.HotkeyPrefix=System.Drawing.Text.HotkeyPrefix.None ;
						sf.Trimming=StringTrimming.None ;
						using (SolidBrush textBrush = new SolidBrush(dgv.ColumnHeadersDefaultCellStyle .ForeColor ))
						{
							// The text is clipped to the cell bounds.
							g.DrawString (e.Value.ToString() ,dgv.ColumnHeadersDefaultCellStyle .Font ,textBrush,e.CellBounds ,sf );
						}
					}
					finally
					{
						if (sf !=null)
							sf.Dispose ();
					}
					// Set after the text is drawn, so the default header rendering never runs on
					// top of it.
					e.Handled =true;
		}
        #endregion DRAWING GRID

        #region EVENTS

                #region DataGirdEvent

                /// <summary>
                /// Keeps the details panel in step with the first selected row, using the same
                /// lookup-or-stale-entry path as CellClick.
                /// </summary>
                private void DataGridContractView_SelectionChanged(object sender, EventArgs e)
                {
                    // With full-row selection, the first selected row drives the details panel.
                    if (this.DataGridContractView.SelectedRows.Count == 0)
                    { return; }

                    if (DataGridContractView.SelectedRows[0].Tag != null)
                    {
                        // A direct cast: any non-null Tag here must be an OLContact.
                        OLContact selectedContactItem = (OLContact)DataGridContractView.SelectedRows[0].Tag;
                        try
                        {
                            // Can throw for an entry Outlook no longer has, which leads to the
                            // stale-entry prompt.
                            Microsoft.Office.Interop.Outlook.ContactItem findItem = CMSPlugin.olDataService.ReturnContactItemByEntryID(selectedContactItem.CEntryID);
                            this.FillContactItemProperties(findItem, selectedContactItem.CHotnum);
                        }
                        catch
                        {
                            // Any failure to look up the Outlook item is treated as a stale entry,
                            // and the user is asked to drop it.
                            this.DeleteNotMatchedItem(selectedContactItem);
                        }
                    }

                }

                /// <summary>
                /// A click on any body cell refreshes the details. A click in a group column then
                /// toggles that contact's membership through the data service.
                /// </summary>
                private void DataGridContractView_CellClick(object sender, DataGridViewCellEventArgs e)
                {
                    if (e.RowIndex != -1)
                    {
                        // Column 0 has no Tag, so nowDistItem is null there. It is only used when
                        // ColumnIndex > 0.
                        OLDistribution nowDistItem = (OLDistribution)(DataGridContractView.Columns[e.ColumnIndex]).Tag;
                        // Every row Tag is an OLContact, set when the row is added.
                        OLContact nowConItem = (OLContact)(DataGridContractView.Rows[e.RowIndex]).Tag;
                        
                        try
                        {
                            Microsoft.Office.Interop.Outlook.ContactItem findItem = CMSPlugin.olDataService.ReturnContactItemByEntryID(nowConItem.CEntryID);
                            this.FillContactItemProperties(findItem, nowConItem.CHotnum);
                        }
                        catch
                        {
                            // A failed lookup offers to drop the stale entry and returns before
                            // membership is toggled.
                            this.DeleteNotMatchedItem(nowConItem);
                            return;
                        }

                        // Clicks in the name column only refresh the details panel.
                        if (e.ColumnIndex > 0)
                        {
                            // This cast holds because every column in the grid is a text-box
                            // column.
                            DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)(DataGridContractView.Rows[e.RowIndex].Cells[e.ColumnIndex]);

                            // A null cell means "not a member". Any non-null value, including an
                            // empty string, is treated as membership and a click tries to remove
                            // it.
                            if (cell.Value == null)
                            {
                                // The cell only changes after the data service reports success, so
                                // the grid never shows a membership the store rejected.
                                if (CMSPlugin.olDataService.AddContactObjToDistListObj(nowDistItem, nowConItem))
                                {
                                    cell.Value = "P";
                                    // The parent form is told only after the data service and the
                                    // cell agree.
                                    this.parentForm.UserCheckViewEventCall(Opptype.intrp_add, nowDistItem, nowConItem);
                                    this.parentForm.SetStatuBarText(string.Format(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["ContactAddOk"], nowConItem.CName, nowDistItem.DistName));
                                }
                                else
                                {
                                    // The failure message is formatted with the group name only.
                                    this.parentForm.SetStatuBarText(string.Format(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["ContactAddFailed"], nowDistItem.DistName));
                                }

                            }
                            else
                            {
                                if (CMSPlugin.olDataService.RemoveContactObjFromDistListObj(nowDistItem, nowConItem))
                                {
                                    cell.Value = null;
                                    this.parentForm.UserCheckViewEventCall(Opptype.intrp_move, nowDistItem, nowConItem);
                                    this.parentForm.SetStatuBarText(string.Format(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["ContactRmvOk"], nowConItem.CName, nowDistItem.DistName));
                                }
                                else
                                {
                                    // Removal failure uses a different key, shown without
                                    // formatting.
                                    this.parentForm.SetStatuBarText(CMSPlugin.localizationService.ToolStripLang[ContactDistForm.toolstriplabel]["DistRmvFailed"]);
                                }



                            }
                            
                            
                        }

                    }

                   
                }

                /// <summary>
                /// Double-clicking a contact row does the same as clicking the mail icon.
                /// </summary>
                private void DataGridContractView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
                {

                    // Header double-clicks have RowIndex -1 and are ignored.
                    if (e.RowIndex != -1)
                    {
                        // Double-clicking a contact row opens a mail addressed to the selected
                        // contacts.
                        this.WSendtoContact("to");
                    }

                }

                #endregion DataGirdEvent

                #region ContactSet

                /// <summary>
                /// Copies the Outlook contact's fields into the detail labels and sets the rate
                /// icon. A null contact leaves the panel unchanged.
                /// </summary>
                private void FillContactItemProperties(Microsoft.Office.Interop.Outlook.ContactItem selectedContract,int conRate)
                {

                    //选择列表中的同事联系人的时候，更新右面显示出的联系人的相关信息

                    if (selectedContract != null)
                    {


                        // Full name, address and company come straight from the Outlook item, so
                        // empty Outlook fields give empty labels.
                        this.labelCName.Text = selectedContract.FullName;
                        this.labelTextAddress.Text = selectedContract.BusinessAddress;
                        this.labelTextCompany.Text = selectedContract.CompanyName;

                        this.labelTextEmail.Text = string.Empty;
                        // Starts from an empty string, so the label always begins with the first
                        // address.
                        this.labelTextEmail.Text += selectedContract.Email1Address;
                        // Extra addresses are joined with "; " only when present, so no trailing
                        // separator appears.
                        if (!string.IsNullOrEmpty(selectedContract.Email2Address))
                        { this.labelTextEmail.Text += "; " + selectedContract.Email2Address; }

                        if (!string.IsNullOrEmpty(selectedContract.Email3Address))
                        { this.labelTextEmail.Text += "; " + selectedContract.Email3Address; }

                        this.labelTextMobile.Text = selectedContract.MobileTelephoneNumber;

                        this.labelTextPhone.Text = selectedContract.BusinessTelephoneNumber;

                        this.labelTextTitle.Text = selectedContract.JobTitle;

                        // Compares the enum's name as text; every other value shows the male
                        // image.
                        if (selectedContract.Gender.ToString() == "olFemale")
                        {
                            this.pictureBoxCImg.Image = Properties.Resources.user_female;

                        }
                        else
                        {
                            this.pictureBoxCImg.Image = Properties.Resources.user_male;

                        }

                        // The rate number is shown as a tooltip suffix on the rate icon.
                        this.toolTipWSend.SetToolTip(this.CRatePictureBox, CMSPlugin.localizationService.OtherVisualLang["UserCheckView_RataInfo"] + conRate.ToString());
                        // The rate image is chosen by the parent form's static
                        // ReturnRateImageByInt from the same number shown in the tooltip.
                        this.CRatePictureBox.Image = ContactDistForm.ReturnRateImageByInt(conRate);
                        // The icon starts hidden in the designer and stays visible once any
                        // contact has been shown.
                        this.CRatePictureBox.Visible = true;

                    }

                }

                /// <summary>
                /// Left-clicking the mail icon sends To. A right-click opens the TO/CC/BCC menu
                /// attached in InitializeComponent.
                /// </summary>
                private void pictureBoxWSend_Click(object sender, EventArgs e)
                {

                    WSendtoContact("to");
                }

                /// <summary>
                /// Builds one draft mail for all selected rows and puts the addresses in To, CC or
                /// BCC according to sendType ("to", "cc" or "bcc"). Any other value, or an empty
                /// selection, opens an empty draft.
                /// </summary>
                private void WSendtoContact(string sendType)
                {
                    // One MailItem collects every selected contact.
                    MailItem msg = (MailItem)CMSPlugin.GlobalOutlookApp.CreateItem(OlItemType.olMailItem);
                    string emailAppendToBCCorCC = string.Empty;
                    foreach (DataGridViewRow tempRow in this.DataGridContractView.SelectedRows)
                    {
                        // The row Tag is cast directly to OLContact.
                        OLContact conItem = (OLContact)tempRow.Tag;
                        // Selected contacts without an e-mail address are skipped silently.
                        if (string.IsNullOrEmpty(conItem.CEmail))
                        {
                            continue;
                        }
                        // CEmail may hold several addresses separated by ';'. For example,
                        // "a@x;b@y" yields two entries, each added on its own.
                        string[] emailList = conItem.CEmail.Split(';');
                        // A CEmail with no ';' splits into one element. For example, "a@x" for a
                        // contact named Ann becomes the single recipient "Ann<a@x>".
                        if (emailList.Length <= 1)
                        {
                            switch (sendType)
                            {
                                case "to":
                                    // A single address goes in as "Name<address>".
                                    msg.Recipients.Add(conItem.CName + "<" + conItem.CEmail + ">");
                                    break;
                                case "cc":
                                    // CC and BCC are built as one string such as "Ann(a@x);
                                    // Bob(b@y); " and assigned in a single step after the loop.
                                    emailAppendToBCCorCC += (conItem.CName + "(" + conItem.CEmail + "); ");
                                    break;
                                case "bcc":
                                    emailAppendToBCCorCC += (conItem.CName + "(" + conItem.CEmail + "); ");
                                    break;
                                default:
                                    break;

                            }

                        }
                        else
                        {
                            // Each split part is handled on its own; "a@x;b@y" gives two
                            // recipients or two CC/BCC entries.
                            for (int ei = 0; ei < emailList.Length; ei++)
                            {
                                switch (sendType)
                                {
                                    case "to":
                                        // With several addresses, "to" adds the bare address
                                        // without the name.
                                        msg.Recipients.Add(emailList[ei]);
                                        break;
                                    case "cc":
                                        emailAppendToBCCorCC += (conItem.CName + "(" + emailList[ei] + "); ");
                                        break;
                                    case "bcc":
                                        emailAppendToBCCorCC += (conItem.CName + "(" + emailList[ei] + "); ");
                                        break;
                                    default:
                                        break;

                                }
                            }

                        }

                    }

                    // For "to", recipients were already added in the loop. CC and BCC receive the
                    // collected string only here.
                    if (sendType == "cc")
                    {
                        msg.CC = emailAppendToBCCorCC;
                    }
                    else if (sendType == "bcc")
                    {
                        msg.BCC = emailAppendToBCCorCC;
                    }


                    // Outlook resolves every recipient before the draft is shown.
                    msg.Recipients.ResolveAll();
                    // Display(false) opens the draft without blocking the panel.
                    msg.Display(false);

                    // Only the local reference is cleared; the draft stays open.
                    msg = null;
                }

                /// <summary>
                /// Right-click menu entry for CC.
                /// </summary>
                private void ccToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    WSendtoContact("cc");
                }

                /// <summary>
                /// Right-click menu entry for BCC.
                /// </summary>
                private void bccToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    WSendtoContact("bcc");
                }

                /// <summary>
                /// Opens one draft per selected contact. CEmail is used whole, without the ';'
                /// split or the empty check that WSendtoContact applies.
                /// </summary>
                private void PSendtoContact()
                {

                    foreach (DataGridViewRow tempRow in this.DataGridContractView.SelectedRows)
                    {
                        // One separate draft per selected contact, unlike WSendtoContact, which
                        // collects everyone into a single mail.
                        MailItem msg = (MailItem)CMSPlugin.GlobalOutlookApp.CreateItem(OlItemType.olMailItem);

                        OLContact temCon = (OLContact)(tempRow.Tag);

                        msg.Recipients.Add(temCon.CName + "<" + temCon.CEmail + ">");

                        msg.Recipients.ResolveAll();
                        msg.Display(false);

                        msg = null;
                    }



                }

                /// <summary>
                /// Builds one HTML draft for all selected contacts, with the localized body text.
                /// Addresses are added and split the same way as the To path of WSendtoContact.
                /// </summary>
                private void TellFriendSendtoContact()
                {
                    MailItem msg = (MailItem)CMSPlugin.GlobalOutlookApp.CreateItem(OlItemType.olMailItem);

                    foreach (DataGridViewRow tempRow in this.DataGridContractView.SelectedRows)
                    {
                        OLContact conItem = (OLContact)tempRow.Tag;
                        if (string.IsNullOrEmpty(conItem.CEmail))
                        {
                            continue;
                        }
                        string[] emailList = conItem.CEmail.Split(';');
                        if (emailList.Length <= 1)
                        {
                            msg.Recipients.Add(conItem.CName + "<" + conItem.CEmail + ">");
                        }
                        else
                        {
                            for (int ei = 0; ei < emailList.Length; ei++)
                            {

                                msg.Recipients.Add(emailList[ei]);

                            }

                        }

                        // Resolves after each contact instead of once at the end.
                        msg.Recipients.ResolveAll();
                    }

                    // The format is set before the body so the text is stored as HTML.
                    msg.BodyFormat = OlBodyFormat.olFormatHTML;
                    msg.HTMLBody = CMSPlugin.localizationService.OtherVisualLang["ContactDistForm_TellFrendContent"];

                    msg.Display(false);

                    msg = null;
                }

                /// <summary>
                /// In this class a row is added only by RefreshContractForDRV and by the ol_add
                /// branch of the contact handler, so a contact saved from this form appears only
                /// through that notification.
                /// </summary>
                private void pictureBoxAdd_Click(object sender, EventArgs e)
                {
                    // Opens Outlook's own new-contact form; no row is added here.
                    ContactItem cont = (ContactItem)CMSPlugin.GlobalOutlookApp.CreateItem(OlItemType.olContactItem);

                    cont.Display(false);
                    cont = null;
                }

                /// <summary>
                /// Icon click handler for editing the selected contact.
                /// </summary>
                private void pictureBoxEdit_Click(object sender, EventArgs e)
                {
                    this.EditContact();
                }

                /// <summary>
                /// Opens the selected contact in Outlook. In this class the grid changes only when
                /// the ol_edit branch of the contact handler runs.
                /// </summary>
                private void EditContact()
                {
                    // Reads SelectedRows[0], so a row must be selected.
                    if (DataGridContractView.SelectedRows.Count != 0)
                    {
                        OLContact curSele = (OLContact)DataGridContractView.SelectedRows[0].Tag;

                        try
                        {
                            ContactItem oldCon = CMSPlugin.olDataService.ReturnContactItemByEntryID(curSele.CEntryID);
                            // The contact opens without blocking, so the method returns at once.
                            oldCon.Display(false);
                            oldCon = null;
                        }
                        catch
                        {
                            this.DeleteNotMatchedItem(curSele);
                        }

                    }
                }

                /// <summary>
                /// Icon click handler for deleting the selected contact.
                /// </summary>
                private void pictureBoxDelt_Click(object sender, EventArgs e)
                {
                    DeleteContact();
                }

                /// <summary>
                /// Asks before deleting the selected contact's Outlook item. If the lookup throws,
                /// the stale-entry prompt is shown instead.
                /// </summary>
                private void DeleteContact()
                {
                    // Same precondition as EditContact: a selected row is needed.
                    if (DataGridContractView.SelectedRows.Count != 0)
                    {

                        OLContact curSele = (OLContact)DataGridContractView.SelectedRows[0].Tag;

                        try
                        {
                            // The lookup comes before the confirmation, so a missing item goes to
                            // the stale-entry prompt without the delete question.
                            ContactItem finditem = CMSPlugin.olDataService.ReturnContactItemByEntryID(curSele.CEntryID);

                            string caption = CMSPlugin.localizationService.DialogLang["CMPlusContactDeleteTitle"];
                            string msg = string.Format(CMSPlugin.localizationService.DialogLang["CMPlusContactDeleteMsg"], curSele.CName);
                            DialogResult ret = System.Windows.Forms.MessageBox.Show(msg, caption, MessageBoxButtons.YesNo);
                            if (ret == DialogResult.Yes)
                            {
                                // Only the Outlook item is deleted here; the grid row is not
                                // touched.
                                finditem.Delete();
                            
                            }
                        }
                        catch
                        {
                            this.DeleteNotMatchedItem(curSele);
                        }

                    }
                }

                /// <summary>
                /// Asks whether to drop an entry whose Outlook item cannot be found. Answering No
                /// leaves the data service, the grid and the parent form unchanged.
                /// </summary>
                public void DeleteNotMatchedItem(OLContact contactEntry)
                {
                    string caption = CMSPlugin.localizationService.DialogLang["CMPlusCannotfindItemTitle"];
                    string msg = string.Format(CMSPlugin.localizationService.DialogLang["CMPlusCannotfindItemMsg"], contactEntry.CName);
                    // Yes and No buttons only; closing the box counts as No.
                    DialogResult ret = System.Windows.Forms.MessageBox.Show(msg, caption, MessageBoxButtons.YesNo);
                    if (ret == DialogResult.Yes)
                    {

                        // Drops the entry from the data service, then the grid, then tells the
                        // parent form with intrp_delSource and a null group.
                        CMSPlugin.olDataService.DeleteContactObject(contactEntry.CEntryID);
                        // Removes the selected row, not a row looked up by contactEntry, so
                        // callers must pass the contact of the currently selected row.
                        this.DataGridContractView.Rows.Remove(this.DataGridContractView.SelectedRows[0]);
                        this.parentForm.UserCheckViewEventCall(Opptype.intrp_delSource, null, contactEntry);

                    }
                }

                #endregion  Contact Set

                #region CALL
                /// <summary>
                /// Dispatches toolbar and menu commands from the parent form to this panel.
                /// </summary>
                public void OpperationFunction(Opptype oppType)
                {
                    // Commands that take no argument are routed here.
                    switch (oppType)
                    {
                        // Makes every row visible again, undoing a bar_search filter.
                        case Opptype.bar_showall:

                            foreach (DataGridViewRow tempRow in this.DataGridContractView.Rows)
                            {
                                tempRow.Visible = true;
                            }

                            break;

                        case Opptype.bar_edit:
                            this.EditContact();
                            break;

                        case Opptype.bar_delete:
                            this.DeleteContact();
                            break;
                        // Same as clicking the mail icon.
                        case Opptype.bar_wsend:
                            this.WSendtoContact("to");
                            break;
                        case Opptype.bar_psend:
                            this.PSendtoContact();
                            break;
                        case Opptype.bar_tellfriend:
                            this.TellFriendSendtoContact();
                            break;
                        default:

                            break;
                    }
                }

                /// <summary>
                /// Commands that need a text argument are routed here. Only bar_search is handled.
                /// </summary>
                public void CallOpperationFunctionParameter(Opptype oppType, string value)
                {

                    switch (oppType)
                    {
                        case Opptype.bar_search:
                            // All rows are shown again first, so each filter starts from the full
                            // list rather than narrowing the previous one.
                            foreach (DataGridViewRow tempRow in this.DataGridContractView.Rows)
                            {
                                tempRow.Visible = true;
                            }

                            // Holds the first matching row, so only that one becomes selected.
                            DataGridViewRow tempSelrow = null;

                            foreach (DataGridViewRow tempRow in this.DataGridContractView.Rows)
                            {

                                // Name matching lowercases the name but not value, so it is
                                // case-insensitive only when value is lowercase. The e-mail match
                                // is case-sensitive.
                                if (!(tempRow.Cells[0].Value.ToString().ToLower().Contains(value) | (tempRow.Tag as OLContact).CEmail.Contains(value)))
                                {
                                    tempRow.Visible = false;
                                }
                                else if (tempSelrow == null)
                                {
                                    // With value "an", the rows "Ann" and "Dan" both match; if
                                    // "Ann" comes first in the grid, only it is selected.
                                    tempSelrow = tempRow;
                                    // The first visible match replaces the selected row, if any.
                                    if (this.DataGridContractView.SelectedRows.Count != 0)
                                    {
                                        this.DataGridContractView.SelectedRows[0].Selected = false;
                                    }
                                    tempSelrow.Selected = true;
                                }


                            }

                            break;

                        default:


                            break;
                    }
                }

                /// <summary>
                /// Called when the plugin shuts down. It saves group column order and detaches the
                /// three handlers the constructor attached.
                /// </summary>
                public void CMSPluginDisposed()
                {
                    // Column order is persisted before the handlers are detached.
                    this.ResetDGVContactGroupDisplayIndex();

                    // A new delegate with the same target and method compares equal, so this
                    // removes the subscription added in the constructor.
                    CMSPlugin.olDataService.OLDataContactChanged -= new OLDataContactChaging(olDataService_OLDataContactChanged);

                    CMSPlugin.olDataService.OLDataDistChanged -= new OLDataContactChaging(olDataService_OLDataDistChanged);

                    // Detaches from the parent form as well, so a later tree-view change no longer
                    // reaches this control.
                    parentForm.TreeViewColumnEvent -= new TreeViewColumnsDlgt(treeViewColumns1_TreeViewColumnEvent);

                }

                /// <summary>
                /// Writes each group column's on-screen position back as its OrderIndex. For
                /// example, if the user drags the columns to show C, A, B after the name column, C
                /// is stored as 1, A as 2 and B as 3, and the next load builds them in that order.
                /// </summary>
                private void ResetDGVContactGroupDisplayIndex()
                {
                    foreach (DataGridViewColumn item in this.DataGridContractView.Columns)
                    {
                        if (item is DataGridViewTextBoxColumn && item.Index > 0)
                        {

                            OLDistribution obj = item.Tag as OLDistribution;
                            // DisplayIndex counts the frozen name column as 0, so the first group
                            // shown is stored as 1, which RefreshDistRLForDRV reads back at pass i
                            // = 0. This is how a user's column reordering survives a reload.
                            CMSPlugin.olDataService.ModifyGroupOrderIndex(obj.DistEntryID, item.DisplayIndex);

                        }
                    }
                }

                #endregion  CALL

        #endregion EVENTS

        #region VARIABLE
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One tooltip component shared by the toolbar icons and the rate icon.
        /// </summary>
        private ToolTip toolTipWSend;
        /// <summary>
        /// Attached to pictureBoxWSend, so it opens on a right-click of the mail icon.
        /// </summary>
        private ContextMenuStrip contextMenuStripSendType;
        private ToolStripMenuItem toToolStripMenuItem;
        private ToolStripMenuItem ccToolStripMenuItem;
        private ToolStripMenuItem bccToolStripMenuItem;
        private SplitContainer splitContainer;
        private PictureBox pictureBoxAdd;
        private PictureBox pictureBoxDelt;
        private PictureBox pictureBoxEdit;
        private PictureBox pictureBoxWSend;
        /// <summary>
        /// Row Tags hold OLContact objects, and every column after the first holds an
        /// OLDistribution Tag.
        /// </summary>
        private DataGridView DataGridContractView;

        /// <summary>
        /// Column 0, frozen and read-only, showing contact names. It has no Tag.
        /// </summary>
        private DataGridViewTextBoxColumn dgbTextContact;
        /// <summary>
        /// Starts hidden and shows the selected contact's rate image.
        /// </summary>
        private PictureBox CRatePictureBox;
        private Label labelCName;
        private PictureBox pictureBoxCImg;
        /// <summary>
        /// Shown only while the grid has no group columns.
        /// </summary>
        private Label labelDistDataInfo;
        /// <summary>
        /// Shown only while the grid has no rows.
        /// </summary>
        private Label labelConDataInfo;
        /// <summary>
        /// Its localized text is used as a format string at start-up and is later rewritten after
        /// its last ':' with the live contact count.
        /// </summary>
        private Label labelConSumInfo;
        private Label labelCompany;
        private Label labelAddress;
        private Label labelTitle;
        private Label labelTipInfo;
        private Label labelTextTitle;
        private Label labelTextPhone;
        private Label labelTextMobile;
        /// <summary>
        /// A fixed size with AutoSize off, so joined addresses wrap inside 146 by 68 px.
        /// </summary>
        private Label labelTextEmail;
        private Label labelTextCompany;
        private Label labelTextAddress;
        private Label labelPhone;
        private Label labelMobile;
        private Label labelEmail;
        /// <summary>
        /// Works like labelConSumInfo but holds the group count.
        /// </summary>
        private Label labelDistSumInfo;
        #endregion

    }
}
