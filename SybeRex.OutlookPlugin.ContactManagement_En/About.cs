using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SybeRex.OutlookPlugin.ContactManagement_En
{
	/// <summary>
	/// The About box: the product, its version and the maker.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelProduct;
		private System.Windows.Forms.Label labelCopyright;
		private System.Windows.Forms.Button buttonOK;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelProduct = new System.Windows.Forms.Label();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelProduct
			// 
			this.labelProduct.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold);
			this.labelProduct.Location = new System.Drawing.Point(12, 15);
			this.labelProduct.Name = "labelProduct";
			this.labelProduct.Size = new System.Drawing.Size(330, 22);
			this.labelProduct.TabIndex = 0;
			// 
			// labelCopyright
			// 
			this.labelCopyright.Location = new System.Drawing.Point(12, 45);
			this.labelCopyright.Name = "labelCopyright";
			this.labelCopyright.Size = new System.Drawing.Size(330, 34);
			this.labelCopyright.TabIndex = 1;
			this.labelCopyright.Text = "Contact and group management for Outlook. Copyright SybeRex.";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(267, 88);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// About
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(354, 123);
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.labelCopyright);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowIcon = false;
			this.Text = "About BizMaster";
			this.ResumeLayout(false);

		}
		#endregion

		public About()
		{
			// The designer leaves the product label blank, so it is filled after
			// InitializeComponent; if CMSPlugin carries no Description attribute, the cast gives
			// null and the constructor throws.
			InitializeComponent();
			// The product line is the plugin's own description, e.g. "Outlook2007/03 BizMaster V1.0".
			labelProduct.Text = ((DescriptionAttribute)Attribute.GetCustomAttribute(typeof(CMSPlugin), typeof(DescriptionAttribute))).Description;
		}
	}
}
