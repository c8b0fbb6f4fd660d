/*
 * Copies customer.dat from the current user's application-data folder (under SybeRex\BizMaster) to
 * a path that the user types or picks with a save dialog. The Browser button only fills the text
 * box. Finish does the copy, closes the form on success, and otherwise leaves the form open with a
 * message in the info label.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using SybeRex.OutlookPlugIn.PluginFramework;
using SybeRex.OutlookPlugIn.Visual;

namespace SybeRex.OutlookPlugin.ContactManagement_En
{
	/// <summary>
	/// Exports the customer data file to a user-chosen location.
	/// </summary>
	public class ExportFile : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelExportTitle;
		private System.Windows.Forms.Button buttonBrowser;
		private System.Windows.Forms.TextBox textBoxFilexport;
		private System.Windows.Forms.Label labelExportFile;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBoxArea;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.Label labelExportInfo;
		private System.Windows.Forms.Label labelInfo;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelExportTitle = new System.Windows.Forms.Label();
			this.buttonBrowser = new System.Windows.Forms.Button();
			this.textBoxFilexport = new System.Windows.Forms.TextBox();
			this.labelExportFile = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxArea = new System.Windows.Forms.GroupBox();
			this.labelInfo = new System.Windows.Forms.Label();
			this.labelExportInfo = new System.Windows.Forms.Label();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.groupBoxArea.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(342, 329);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "Finish";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelExportTitle
			// 
			this.labelExportTitle.AutoSize = true;
			this.labelExportTitle.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.labelExportTitle.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.labelExportTitle.Location = new System.Drawing.Point(9, 11);
			this.labelExportTitle.Name = "labelExportTitle";
			this.labelExportTitle.Size = new System.Drawing.Size(345, 18);
			this.labelExportTitle.TabIndex = 4;
			this.labelExportTitle.Text = "Where do you want to export your BizMaster data?";
			// 
			// buttonBrowser
			// 
			this.buttonBrowser.Location = new System.Drawing.Point(404, 81);
			this.buttonBrowser.Name = "buttonBrowser";
			this.buttonBrowser.Size = new System.Drawing.Size(75, 23);
			this.buttonBrowser.TabIndex = 2;
			this.buttonBrowser.Text = "Browser...";
			this.buttonBrowser.UseVisualStyleBackColor = true;
			this.buttonBrowser.Click += new System.EventHandler(this.buttonBrowser_Click);
			// 
			// textBoxFilexport
			// 
			this.textBoxFilexport.Location = new System.Drawing.Point(37, 39);
			this.textBoxFilexport.Name = "textBoxFilexport";
			this.textBoxFilexport.Size = new System.Drawing.Size(442, 20);
			this.textBoxFilexport.TabIndex = 1;
			// 
			// labelExportFile
			// 
			this.labelExportFile.AutoSize = true;
			this.labelExportFile.Location = new System.Drawing.Point(34, 18);
			this.labelExportFile.Name = "labelExportFile";
			this.labelExportFile.Size = new System.Drawing.Size(151, 13);
			this.labelExportFile.TabIndex = 0;
			this.labelExportFile.Text = "Type of browse to a (*.dat) file:";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(423, 329);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// groupBoxArea
			// 
			this.groupBoxArea.Controls.Add(this.labelInfo);
			this.groupBoxArea.Controls.Add(this.labelExportInfo);
			this.groupBoxArea.Controls.Add(this.buttonBrowser);
			this.groupBoxArea.Controls.Add(this.textBoxFilexport);
			this.groupBoxArea.Controls.Add(this.labelExportFile);
			this.groupBoxArea.Location = new System.Drawing.Point(-8, 54);
			this.groupBoxArea.Name = "groupBoxArea";
			this.groupBoxArea.Size = new System.Drawing.Size(529, 263);
			this.groupBoxArea.TabIndex = 5;
			this.groupBoxArea.TabStop = false;
			// 
			// labelInfo
			// 
			this.labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.labelInfo.Location = new System.Drawing.Point(34, 223);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(456, 35);
			this.labelInfo.TabIndex = 9;
			this.labelInfo.Text = "Please Note:  Periodical data export can ensure data security and integrity, and " +
				"prevent unpredictable data loss.";
			// 
			// labelExportInfo
			// 
			this.labelExportInfo.AutoSize = true;
			this.labelExportInfo.Font = new System.Drawing.Font("Times New Roman", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.labelExportInfo.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.labelExportInfo.Location = new System.Drawing.Point(37, 200);
			this.labelExportInfo.Name = "labelExportInfo";
			this.labelExportInfo.Size = new System.Drawing.Size(0, 16);
			this.labelExportInfo.TabIndex = 3;
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.FileName = "customer.dat";
			this.saveFileDialog.Filter = "data files (*.dat)|*.dat";
			// 
			// ExportFile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(512, 363);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelExportTitle);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBoxArea);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportFile";
			this.ShowIcon = false;
			this.Text = "Export Setting";
			this.groupBoxArea.ResumeLayout(false);
			this.groupBoxArea.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		public ExportFile()
		{
			InitializeComponent();
		}

		private void buttonBrowser_Click(object sender, System.EventArgs e)
		{
			if(saveFileDialog.ShowDialog()==DialogResult.OK)
			{
			  textBoxFilexport.Text=saveFileDialog.FileName;
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The source path is fixed. If the file is missing, a message is shown and the text
			// box is never read.
			string   fileSourcePath=Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\SybeRex\\BizMaster\\customer.dat";
			if(File.Exists(fileSourcePath))
			{
				// Copy the BizMaster customer.dat file to the chosen path
				FileInfo fList=new FileInfo(fileSourcePath);
				try
				{
					// Overwrite is true, so an existing target file is replaced. Any exception,
					// including one from an empty or invalid path in the text box, goes to the
					// catch and keeps the form open.
					fList.CopyTo(textBoxFilexport.Text,true);
					labelExportInfo.Text="You have successfully exported BizMaster datas";
					this.Close();
				}
				catch
				{
					labelExportInfo.Text="Note: Export path is not valid";
				}
			}
			else
			{
				labelExportInfo.Text="Note: Cannot find out any BizMaster datas on your system";
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}

}
