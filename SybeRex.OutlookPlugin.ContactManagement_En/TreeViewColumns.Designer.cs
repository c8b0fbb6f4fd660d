namespace SybeRex.OutlookPlugin.ContactManagement_En
{
    partial class TreeViewColumns
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStripSendType = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bCCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipWSend = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.pictureBoxNew = new System.Windows.Forms.PictureBox();
            this.pictureBoxRemove = new System.Windows.Forms.PictureBox();
            this.pictureBoxDelt = new System.Windows.Forms.PictureBox();
            this.pictureBoxEdit = new System.Windows.Forms.PictureBox();
            this.pictureBoxWSend = new System.Windows.Forms.PictureBox();
            this.dataGridGroupViewHeader = new System.Windows.Forms.DataGridView();
            this.DGVColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DGVColumnCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DGVColumnRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.treeViewGroupdata = new System.Windows.Forms.TreeView();
            this.panelInfoSummary = new System.Windows.Forms.Panel();
            this.labelSearchCount = new System.Windows.Forms.Label();
            this.labelTextCurGroup = new System.Windows.Forms.Label();
            this.labelCurGroup = new System.Windows.Forms.Label();
            this.krbTabControl1 = new SybeRex.OutlookPlugIn.Visual.KRBTabControl();
            this.tabPageExContact = new SybeRex.OutlookPlugIn.Visual.TabPageEx();
            this.dataGridViewContact = new System.Windows.Forms.DataGridView();
            this.tabPageExGroup = new SybeRex.OutlookPlugIn.Visual.TabPageEx();
            this.dataGridViewSearchGroup = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAdd = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColumnGName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnGRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CheckBoxColumnAdd = new System.Windows.Forms.DataGridViewImageColumn();
            this.contextMenuStripSendType.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDelt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWSend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridGroupViewHeader)).BeginInit();
            this.panelInfoSummary.SuspendLayout();
            this.krbTabControl1.SuspendLayout();
            this.tabPageExContact.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContact)).BeginInit();
            this.tabPageExGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSearchGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStripSendType
            // 
            this.contextMenuStripSendType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tOToolStripMenuItem,
            this.cCToolStripMenuItem,
            this.bCCToolStripMenuItem});
            this.contextMenuStripSendType.Name = "contextMenuStripSendType";
            this.contextMenuStripSendType.Size = new System.Drawing.Size(95, 70);
            // 
            // tOToolStripMenuItem
            // 
            this.tOToolStripMenuItem.Name = "tOToolStripMenuItem";
            this.tOToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            this.tOToolStripMenuItem.Text = "TO";
            this.tOToolStripMenuItem.Click += new System.EventHandler(this.pictureBoxWSend_Click);
            // 
            // cCToolStripMenuItem
            // 
            this.cCToolStripMenuItem.Name = "cCToolStripMenuItem";
            this.cCToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            this.cCToolStripMenuItem.Text = "CC";
            this.cCToolStripMenuItem.Click += new System.EventHandler(this.cCToolStripMenuItem_Click);
            // 
            // bCCToolStripMenuItem
            // 
            this.bCCToolStripMenuItem.Name = "bCCToolStripMenuItem";
            this.bCCToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            this.bCCToolStripMenuItem.Text = "BCC";
            this.bCCToolStripMenuItem.Click += new System.EventHandler(this.bCCToolStripMenuItem_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxNew);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxRemove);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxDelt);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxEdit);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxWSend);
            this.splitContainer.Panel1.Controls.Add(this.dataGridGroupViewHeader);
            this.splitContainer.Panel1.Controls.Add(this.treeViewGroupdata);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer.Panel2.Controls.Add(this.panelInfoSummary);
            this.splitContainer.Panel2.Controls.Add(this.krbTabControl1);
            this.splitContainer.Size = new System.Drawing.Size(737, 512);
            this.splitContainer.SplitterDistance = 397;
            this.splitContainer.SplitterWidth = 1;
            this.splitContainer.TabIndex = 34;
            // 
            // pictureBoxNew
            // 
            this.pictureBoxNew.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxNew.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxNew.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.group_add;
            this.pictureBoxNew.Location = new System.Drawing.Point(3, 66);
            this.pictureBoxNew.Name = "pictureBoxNew";
            this.pictureBoxNew.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxNew.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxNew.TabIndex = 40;
            this.pictureBoxNew.TabStop = false;
            this.pictureBoxNew.Click += new System.EventHandler(this.pictureBoxNew_Click);
            // 
            // pictureBoxRemove
            // 
            this.pictureBoxRemove.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxRemove.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxRemove.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.link_break;
            this.pictureBoxRemove.Location = new System.Drawing.Point(3, 180);
            this.pictureBoxRemove.Name = "pictureBoxRemove";
            this.pictureBoxRemove.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxRemove.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxRemove.TabIndex = 39;
            this.pictureBoxRemove.TabStop = false;
            this.pictureBoxRemove.Click += new System.EventHandler(this.pictureBoxRemove_Click);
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
            this.pictureBoxDelt.TabIndex = 38;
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
            this.pictureBoxEdit.TabIndex = 37;
            this.pictureBoxEdit.TabStop = false;
            this.pictureBoxEdit.Click += new System.EventHandler(this.pictureBoxEdit_Click);
            // 
            // pictureBoxWSend
            // 
            this.pictureBoxWSend.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWSend.ContextMenuStrip = this.contextMenuStripSendType;
            this.pictureBoxWSend.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxWSend.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.email_check;
            this.pictureBoxWSend.Location = new System.Drawing.Point(3, 28);
            this.pictureBoxWSend.Name = "pictureBoxWSend";
            this.pictureBoxWSend.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxWSend.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxWSend.TabIndex = 36;
            this.pictureBoxWSend.TabStop = false;
            this.pictureBoxWSend.Tag = "";
            this.pictureBoxWSend.Click += new System.EventHandler(this.pictureBoxWSend_Click);
            // 
            // dataGridGroupViewHeader
            // 
            this.dataGridGroupViewHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridGroupViewHeader.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridGroupViewHeader.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridGroupViewHeader.ColumnHeadersHeight = 28;
            this.dataGridGroupViewHeader.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridGroupViewHeader.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DGVColumnName,
            this.DGVColumnCount,
            this.DGVColumnRate});
            this.dataGridGroupViewHeader.Location = new System.Drawing.Point(33, 0);
            this.dataGridGroupViewHeader.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridGroupViewHeader.Name = "dataGridGroupViewHeader";
            this.dataGridGroupViewHeader.RowHeadersVisible = false;
            this.dataGridGroupViewHeader.Size = new System.Drawing.Size(365, 26);
            this.dataGridGroupViewHeader.TabIndex = 35;
            this.dataGridGroupViewHeader.ClientSizeChanged += new System.EventHandler(this.dataGridGroupViewHeader_ClientSizeChanged);
            this.dataGridGroupViewHeader.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViews_CellPainting);
            this.dataGridGroupViewHeader.Click += new System.EventHandler(this.dataGridGroupViewHeader_Click);
            // 
            // DGVColumnName
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.DGVColumnName.DefaultCellStyle = dataGridViewCellStyle2;
            this.DGVColumnName.HeaderText = "DGVColumnName";
            this.DGVColumnName.Name = "DGVColumnName";
            this.DGVColumnName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DGVColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DGVColumnName.Width = 240;
            // 
            // DGVColumnCount
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.DGVColumnCount.DefaultCellStyle = dataGridViewCellStyle3;
            this.DGVColumnCount.HeaderText = "DGVColumnCount";
            this.DGVColumnCount.Name = "DGVColumnCount";
            this.DGVColumnCount.ReadOnly = true;
            this.DGVColumnCount.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DGVColumnCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DGVColumnCount.Width = 68;
            // 
            // DGVColumnRate
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.DGVColumnRate.DefaultCellStyle = dataGridViewCellStyle4;
            this.DGVColumnRate.HeaderText = "DGVColumnRate";
            this.DGVColumnRate.Name = "DGVColumnRate";
            this.DGVColumnRate.ReadOnly = true;
            this.DGVColumnRate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DGVColumnRate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DGVColumnRate.Width = 134;
            // 
            // treeViewGroupdata
            // 
            this.treeViewGroupdata.AllowDrop = true;
            this.treeViewGroupdata.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewGroupdata.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewGroupdata.CheckBoxes = true;
            this.treeViewGroupdata.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeViewGroupdata.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeViewGroupdata.HideSelection = false;
            this.treeViewGroupdata.Indent = 15;
            this.treeViewGroupdata.ItemHeight = 22;
            this.treeViewGroupdata.Location = new System.Drawing.Point(33, 27);
            this.treeViewGroupdata.Margin = new System.Windows.Forms.Padding(0);
            this.treeViewGroupdata.Name = "treeViewGroupdata";
            this.treeViewGroupdata.Size = new System.Drawing.Size(363, 468);
            this.treeViewGroupdata.TabIndex = 34;
            this.treeViewGroupdata.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewGroupdata_AfterCheck);
            this.treeViewGroupdata.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewGroupdata_DrawNode);
            this.treeViewGroupdata.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewGroupdata_DragDrop);
            this.treeViewGroupdata.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewGroupdata_AfterSelect);
            this.treeViewGroupdata.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewGroupdata_DragEnter);
            this.treeViewGroupdata.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewGroupdata_ItemDrag);
            this.treeViewGroupdata.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewGroupdata_DragOver);
            this.treeViewGroupdata.Click += new System.EventHandler(this.treeViewGroupdata_Click);
            // 
            // panelInfoSummary
            // 
            this.panelInfoSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelInfoSummary.Controls.Add(this.labelSearchCount);
            this.panelInfoSummary.Controls.Add(this.labelTextCurGroup);
            this.panelInfoSummary.Controls.Add(this.labelCurGroup);
            this.panelInfoSummary.Location = new System.Drawing.Point(0, 471);
            this.panelInfoSummary.Name = "panelInfoSummary";
            this.panelInfoSummary.Size = new System.Drawing.Size(289, 25);
            this.panelInfoSummary.TabIndex = 34;
            // 
            // labelSearchCount
            // 
            this.labelSearchCount.AutoSize = true;
            this.labelSearchCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelSearchCount.Location = new System.Drawing.Point(195, 0);
            this.labelSearchCount.Margin = new System.Windows.Forms.Padding(3, 0, 36, 0);
            this.labelSearchCount.Name = "labelSearchCount";
            this.labelSearchCount.Size = new System.Drawing.Size(0, 13);
            this.labelSearchCount.TabIndex = 2;
            // 
            // labelTextCurGroup
            // 
            this.labelTextCurGroup.AutoSize = true;
            this.labelTextCurGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelTextCurGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTextCurGroup.Location = new System.Drawing.Point(0, 0);
            this.labelTextCurGroup.Name = "labelTextCurGroup";
            this.labelTextCurGroup.Size = new System.Drawing.Size(0, 13);
            this.labelTextCurGroup.TabIndex = 1;
            // 
            // labelCurGroup
            // 
            this.labelCurGroup.AutoSize = true;
            this.labelCurGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelCurGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCurGroup.Location = new System.Drawing.Point(0, 0);
            this.labelCurGroup.Name = "labelCurGroup";
            this.labelCurGroup.Size = new System.Drawing.Size(0, 13);
            this.labelCurGroup.TabIndex = 0;
            // 
            // krbTabControl1
            // 
            this.krbTabControl1.AllowDrop = true;
            this.krbTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.krbTabControl1.BackgroundHatcher.HatchStyle = "DashedDownwardDiagonal";
            this.krbTabControl1.BackgroundHatcher.HatchType = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
            this.krbTabControl1.BackgroundImage = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.titlebarBlit;
            this.krbTabControl1.BorderColor = System.Drawing.Color.Transparent;
            this.krbTabControl1.Controls.Add(this.tabPageExContact);
            this.krbTabControl1.Controls.Add(this.tabPageExGroup);
            this.krbTabControl1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.krbTabControl1.HeaderStyle = SybeRex.OutlookPlugIn.Visual.KRBTabControl.TabHeaderStyle.Texture;
            this.krbTabControl1.ItemSize = new System.Drawing.Size(60, 30);
            this.krbTabControl1.Location = new System.Drawing.Point(0, 0);
            this.krbTabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.krbTabControl1.Name = "krbTabControl1";
            this.krbTabControl1.Padding = new System.Drawing.Point(6, 5);
            this.krbTabControl1.SelectedIndex = 0;
            this.krbTabControl1.Size = new System.Drawing.Size(289, 462);
            this.krbTabControl1.TabBorderColor = System.Drawing.Color.Gray;
            this.krbTabControl1.TabGradient.ColorEnd = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.krbTabControl1.TabGradient.GradientStyle = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.krbTabControl1.TabIndex = 33;
            this.krbTabControl1.TabStyles = default(SybeRex.OutlookPlugIn.Visual.KRBTabControl.TabStyle);
            this.krbTabControl1.UpDownStyle = SybeRex.OutlookPlugIn.Visual.KRBTabControl.UpDown32Style.OfficeBlue;
            // 
            // tabPageExContact
            // 
            this.tabPageExContact.BackColor = System.Drawing.Color.White;
            this.tabPageExContact.Controls.Add(this.dataGridViewContact);
            this.tabPageExContact.Location = new System.Drawing.Point(1, 36);
            this.tabPageExContact.Name = "tabPageExContact";
            this.tabPageExContact.Size = new System.Drawing.Size(287, 425);
            this.tabPageExContact.TabIndex = 0;
            this.tabPageExContact.Text = "tabPageEx1";
            // 
            // dataGridViewContact
            // 
            this.dataGridViewContact.AllowUserToAddRows = false;
            this.dataGridViewContact.AllowUserToDeleteRows = false;
            this.dataGridViewContact.AllowUserToResizeRows = false;
            this.dataGridViewContact.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewContact.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewContact.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.RaisedHorizontal;
            this.dataGridViewContact.ColumnHeadersHeight = 26;
            this.dataGridViewContact.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewContact.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnEmail,
            this.ColumnAdd});
            this.dataGridViewContact.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dataGridViewContact.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewContact.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewContact.MultiSelect = false;
            this.dataGridViewContact.Name = "dataGridViewContact";
            this.dataGridViewContact.RowHeadersVisible = false;
            this.dataGridViewContact.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dataGridViewContact.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewContact.RowTemplate.Height = 26;
            this.dataGridViewContact.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewContact.Size = new System.Drawing.Size(287, 425);
            this.dataGridViewContact.TabIndex = 0;
            this.dataGridViewContact.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewContact_MouseDown);
            this.dataGridViewContact.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridViewContact_MouseMove);
            this.dataGridViewContact.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewContact_MouseUp);
            this.dataGridViewContact.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViews_CellPainting);
            this.dataGridViewContact.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewContact_CellClick);
            // 
            // tabPageExGroup
            // 
            this.tabPageExGroup.BackColor = System.Drawing.Color.White;
            this.tabPageExGroup.Controls.Add(this.dataGridViewSearchGroup);
            this.tabPageExGroup.Location = new System.Drawing.Point(1, 36);
            this.tabPageExGroup.Name = "tabPageExGroup";
            this.tabPageExGroup.Size = new System.Drawing.Size(287, 425);
            this.tabPageExGroup.TabIndex = 1;
            this.tabPageExGroup.Text = "tabPageEx2";
            // 
            // dataGridViewSearchGroup
            // 
            this.dataGridViewSearchGroup.AllowUserToAddRows = false;
            this.dataGridViewSearchGroup.AllowUserToDeleteRows = false;
            this.dataGridViewSearchGroup.AllowUserToResizeRows = false;
            this.dataGridViewSearchGroup.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewSearchGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewSearchGroup.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.RaisedHorizontal;
            this.dataGridViewSearchGroup.ColumnHeadersHeight = 26;
            this.dataGridViewSearchGroup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewSearchGroup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnGName,
            this.ColumnGRate,
            this.CheckBoxColumnAdd});
            this.dataGridViewSearchGroup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dataGridViewSearchGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewSearchGroup.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewSearchGroup.MultiSelect = false;
            this.dataGridViewSearchGroup.Name = "dataGridViewSearchGroup";
            this.dataGridViewSearchGroup.RowHeadersVisible = false;
            this.dataGridViewSearchGroup.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dataGridViewSearchGroup.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewSearchGroup.RowTemplate.Height = 26;
            this.dataGridViewSearchGroup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSearchGroup.Size = new System.Drawing.Size(287, 425);
            this.dataGridViewSearchGroup.TabIndex = 1;
            this.dataGridViewSearchGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewContact_MouseDown);
            this.dataGridViewSearchGroup.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridViewContact_MouseMove);
            this.dataGridViewSearchGroup.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewContact_MouseUp);
            this.dataGridViewSearchGroup.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViews_CellPainting);
            this.dataGridViewSearchGroup.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewContact_CellClick);
            // 
            // ColumnName
            // 
            this.ColumnName.HeaderText = "ColumnName";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.Width = 105;
            // 
            // ColumnEmail
            // 
            this.ColumnEmail.HeaderText = "ColumnEmail";
            this.ColumnEmail.Name = "ColumnEmail";
            this.ColumnEmail.ReadOnly = true;
            this.ColumnEmail.Width = 160;
            // 
            // ColumnAdd
            // 
            this.ColumnAdd.HeaderText = "ColumnAdd";
            this.ColumnAdd.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.group_add_s;
            this.ColumnAdd.Name = "ColumnAdd";
            this.ColumnAdd.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnAdd.Width = 54;
            // 
            // ColumnGName
            // 
            this.ColumnGName.HeaderText = "ColumnGName";
            this.ColumnGName.Name = "ColumnGName";
            this.ColumnGName.ReadOnly = true;
            this.ColumnGName.Width = 105;
            // 
            // ColumnGRate
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnGRate.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnGRate.HeaderText = "ColumnGRate";
            this.ColumnGRate.Name = "ColumnGRate";
            this.ColumnGRate.ReadOnly = true;
            this.ColumnGRate.Width = 160;
            // 
            // CheckBoxColumnAdd
            // 
            this.CheckBoxColumnAdd.HeaderText = "CheckBoxColumnAdd";
            this.CheckBoxColumnAdd.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.group_add_s;
            this.CheckBoxColumnAdd.Name = "CheckBoxColumnAdd";
            this.CheckBoxColumnAdd.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.CheckBoxColumnAdd.Width = 54;
            // 
            // TreeViewColumns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainer);
            this.Name = "TreeViewColumns";
            this.Size = new System.Drawing.Size(737, 512);
            this.contextMenuStripSendType.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDelt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWSend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridGroupViewHeader)).EndInit();
            this.panelInfoSummary.ResumeLayout(false);
            this.panelInfoSummary.PerformLayout();
            this.krbTabControl1.ResumeLayout(false);
            this.tabPageExContact.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContact)).EndInit();
            this.tabPageExGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSearchGroup)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTipWSend;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSendType;
        private System.Windows.Forms.ToolStripMenuItem tOToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bCCToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.PictureBox pictureBoxNew;
        private System.Windows.Forms.PictureBox pictureBoxRemove;
        private System.Windows.Forms.PictureBox pictureBoxDelt;
        private System.Windows.Forms.PictureBox pictureBoxEdit;
        private System.Windows.Forms.PictureBox pictureBoxWSend;
        private System.Windows.Forms.DataGridView dataGridGroupViewHeader;
        private System.Windows.Forms.TreeView treeViewGroupdata;
        private System.Windows.Forms.Panel panelInfoSummary;
        private System.Windows.Forms.Label labelSearchCount;
        private System.Windows.Forms.Label labelTextCurGroup;
        private System.Windows.Forms.Label labelCurGroup;
        private SybeRex.OutlookPlugIn.Visual.KRBTabControl krbTabControl1;
        private SybeRex.OutlookPlugIn.Visual.TabPageEx tabPageExContact;
        private System.Windows.Forms.DataGridView dataGridViewContact;
        private SybeRex.OutlookPlugIn.Visual.TabPageEx tabPageExGroup;
        private System.Windows.Forms.DataGridView dataGridViewSearchGroup;
        private System.Windows.Forms.DataGridViewTextBoxColumn DGVColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DGVColumnCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn DGVColumnRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEmail;
        private System.Windows.Forms.DataGridViewImageColumn ColumnAdd;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnGName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnGRate;
        private System.Windows.Forms.DataGridViewImageColumn CheckBoxColumnAdd;
    }
}
