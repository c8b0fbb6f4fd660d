namespace SybeRex.OutlookPlugin.ContactManagement_En
{
    partial class Guide
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipWSend = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.labelClickProduct = new System.Windows.Forms.Label();
            this.labelCompanyInfo = new System.Windows.Forms.Label();
            this.pictureBoxBizmaster = new System.Windows.Forms.PictureBox();
            this.pictureBoxCImg = new System.Windows.Forms.PictureBox();
            this.labelCName = new System.Windows.Forms.Label();
            this.labelOtherCon = new System.Windows.Forms.Label();
            this.pictureBoxOther = new System.Windows.Forms.PictureBox();
            this.labelOther = new System.Windows.Forms.Label();
            this.label103060Con = new System.Windows.Forms.Label();
            this.pictureBox103060 = new System.Windows.Forms.PictureBox();
            this.label103060Title = new System.Windows.Forms.Label();
            this.pictureBoxComments = new System.Windows.Forms.PictureBox();
            this.pictureBoxWeb = new System.Windows.Forms.PictureBox();
            this.pictureBoxHelp = new System.Windows.Forms.PictureBox();
            this.pictureBoxCart = new System.Windows.Forms.PictureBox();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBizmaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOther)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox103060)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxComments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWeb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCart)).BeginInit();
            this.SuspendLayout();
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
            this.splitContainer.Panel1.Controls.Add(this.labelOtherCon);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxOther);
            this.splitContainer.Panel1.Controls.Add(this.labelOther);
            this.splitContainer.Panel1.Controls.Add(this.label103060Con);
            this.splitContainer.Panel1.Controls.Add(this.pictureBox103060);
            this.splitContainer.Panel1.Controls.Add(this.label103060Title);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxComments);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxWeb);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxHelp);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxCart);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.labelClickProduct);
            this.splitContainer.Panel2.Controls.Add(this.labelCompanyInfo);
            this.splitContainer.Panel2.Controls.Add(this.pictureBoxBizmaster);
            this.splitContainer.Panel2.Controls.Add(this.pictureBoxCImg);
            this.splitContainer.Panel2.Controls.Add(this.labelCName);
            this.splitContainer.Size = new System.Drawing.Size(737, 512);
            this.splitContainer.SplitterDistance = 550;
            this.splitContainer.SplitterWidth = 1;
            this.splitContainer.TabIndex = 44;
            // 
            // labelClickProduct
            // 
            this.labelClickProduct.BackColor = System.Drawing.Color.Transparent;
            this.labelClickProduct.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelClickProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelClickProduct.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(126)))));
            this.labelClickProduct.Location = new System.Drawing.Point(43, 419);
            this.labelClickProduct.Name = "labelClickProduct";
            this.labelClickProduct.Size = new System.Drawing.Size(119, 47);
            this.labelClickProduct.TabIndex = 48;
            this.labelClickProduct.Click += new System.EventHandler(this.labelClickProduct_Click);
            // 
            // labelCompanyInfo
            // 
            this.labelCompanyInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelCompanyInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCompanyInfo.Location = new System.Drawing.Point(12, 71);
            this.labelCompanyInfo.Name = "labelCompanyInfo";
            this.labelCompanyInfo.Size = new System.Drawing.Size(150, 326);
            this.labelCompanyInfo.TabIndex = 47;
            this.labelCompanyInfo.Text = "labelCompanyInfo";
            // 
            // pictureBoxBizmaster
            // 
            this.pictureBoxBizmaster.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxBizmaster.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxBizmaster.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources._10_30_60_32;
            this.pictureBoxBizmaster.Location = new System.Drawing.Point(11, 418);
            this.pictureBoxBizmaster.Name = "pictureBoxBizmaster";
            this.pictureBoxBizmaster.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxBizmaster.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxBizmaster.TabIndex = 46;
            this.pictureBoxBizmaster.TabStop = false;
            this.pictureBoxBizmaster.Tag = "";
            this.pictureBoxBizmaster.Click += new System.EventHandler(this.pictureBoxBizmaster_Click);
            // 
            // pictureBoxCImg
            // 
            this.pictureBoxCImg.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxCImg.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.logo;
            this.pictureBoxCImg.InitialImage = null;
            this.pictureBoxCImg.Location = new System.Drawing.Point(11, 9);
            this.pictureBoxCImg.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxCImg.Name = "pictureBoxCImg";
            this.pictureBoxCImg.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxCImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxCImg.TabIndex = 45;
            this.pictureBoxCImg.TabStop = false;
            // 
            // labelCName
            // 
            this.labelCName.BackColor = System.Drawing.Color.Transparent;
            this.labelCName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(126)))));
            this.labelCName.Location = new System.Drawing.Point(62, 13);
            this.labelCName.Name = "labelCName";
            this.labelCName.Size = new System.Drawing.Size(99, 47);
            this.labelCName.TabIndex = 44;
            // 
            // labelOtherCon
            // 
            this.labelOtherCon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelOtherCon.Location = new System.Drawing.Point(348, 263);
            this.labelOtherCon.Name = "labelOtherCon";
            this.labelOtherCon.Size = new System.Drawing.Size(231, 200);
            this.labelOtherCon.TabIndex = 49;
            this.labelOtherCon.Text = "labelOtherCon";
            // 
            // pictureBoxOther
            // 
            this.pictureBoxOther.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxOther.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources._103060Tho1;
            this.pictureBoxOther.Location = new System.Drawing.Point(43, 263);
            this.pictureBoxOther.Name = "pictureBoxOther";
            this.pictureBoxOther.Size = new System.Drawing.Size(300, 200);
            this.pictureBoxOther.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxOther.TabIndex = 48;
            this.pictureBoxOther.TabStop = false;
            // 
            // labelOther
            // 
            this.labelOther.AutoSize = true;
            this.labelOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold);
            this.labelOther.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(126)))));
            this.labelOther.Location = new System.Drawing.Point(40, 243);
            this.labelOther.Name = "labelOther";
            this.labelOther.Size = new System.Drawing.Size(84, 17);
            this.labelOther.TabIndex = 47;
            this.labelOther.Text = "labelOther";
            // 
            // label103060Con
            // 
            this.label103060Con.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label103060Con.Location = new System.Drawing.Point(349, 29);
            this.label103060Con.Name = "label103060Con";
            this.label103060Con.Size = new System.Drawing.Size(230, 220);
            this.label103060Con.TabIndex = 46;
            this.label103060Con.Text = "label103060Con";
            // 
            // pictureBox103060
            // 
            this.pictureBox103060.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox103060.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources._103060Tho;
            this.pictureBox103060.Location = new System.Drawing.Point(43, 29);
            this.pictureBox103060.Name = "pictureBox103060";
            this.pictureBox103060.Size = new System.Drawing.Size(300, 200);
            this.pictureBox103060.TabIndex = 45;
            this.pictureBox103060.TabStop = false;
            // 
            // label103060Title
            // 
            this.label103060Title.AutoSize = true;
            this.label103060Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold);
            this.label103060Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(126)))));
            this.label103060Title.Location = new System.Drawing.Point(40, 9);
            this.label103060Title.Name = "label103060Title";
            this.label103060Title.Size = new System.Drawing.Size(129, 17);
            this.label103060Title.TabIndex = 44;
            this.label103060Title.Text = "label103060Title";
            // 
            // pictureBoxComments
            // 
            this.pictureBoxComments.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxComments.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxComments.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.comments;
            this.pictureBoxComments.Location = new System.Drawing.Point(3, 66);
            this.pictureBoxComments.Name = "pictureBoxComments";
            this.pictureBoxComments.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxComments.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxComments.TabIndex = 43;
            this.pictureBoxComments.TabStop = false;
            this.pictureBoxComments.Click += new System.EventHandler(this.pictureBoxComments_Click);
            // 
            // pictureBoxWeb
            // 
            this.pictureBoxWeb.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWeb.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxWeb.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.house;
            this.pictureBoxWeb.Location = new System.Drawing.Point(3, 144);
            this.pictureBoxWeb.Name = "pictureBoxWeb";
            this.pictureBoxWeb.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxWeb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxWeb.TabIndex = 42;
            this.pictureBoxWeb.TabStop = false;
            this.pictureBoxWeb.Click += new System.EventHandler(this.pictureBoxWeb_Click);
            // 
            // pictureBoxHelp
            // 
            this.pictureBoxHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxHelp.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.help;
            this.pictureBoxHelp.Location = new System.Drawing.Point(3, 104);
            this.pictureBoxHelp.Name = "pictureBoxHelp";
            this.pictureBoxHelp.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxHelp.TabIndex = 41;
            this.pictureBoxHelp.TabStop = false;
            this.pictureBoxHelp.Click += new System.EventHandler(this.pictureBoxHelp_Click);
            // 
            // pictureBoxCart
            // 
            this.pictureBoxCart.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxCart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxCart.Image = global::SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources.cart;
            this.pictureBoxCart.Location = new System.Drawing.Point(3, 28);
            this.pictureBoxCart.Name = "pictureBoxCart";
            this.pictureBoxCart.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxCart.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxCart.TabIndex = 40;
            this.pictureBoxCart.TabStop = false;
            this.pictureBoxCart.Tag = "";
            this.pictureBoxCart.Click += new System.EventHandler(this.pictureBoxCart_Click);
            // 
            // Guide
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainer);
            this.Name = "Guide";
            this.Size = new System.Drawing.Size(737, 512);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBizmaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOther)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox103060)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxComments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWeb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCart)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTipWSend;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Label labelOtherCon;
        private System.Windows.Forms.PictureBox pictureBoxOther;
        private System.Windows.Forms.Label labelOther;
        private System.Windows.Forms.Label label103060Con;
        private System.Windows.Forms.PictureBox pictureBox103060;
        private System.Windows.Forms.Label label103060Title;
        private System.Windows.Forms.PictureBox pictureBoxComments;
        private System.Windows.Forms.PictureBox pictureBoxWeb;
        private System.Windows.Forms.PictureBox pictureBoxHelp;
        private System.Windows.Forms.PictureBox pictureBoxCart;
        private System.Windows.Forms.Label labelClickProduct;
        private System.Windows.Forms.Label labelCompanyInfo;
        private System.Windows.Forms.PictureBox pictureBoxBizmaster;
        private System.Windows.Forms.PictureBox pictureBoxCImg;
        private System.Windows.Forms.Label labelCName;
    }
}
