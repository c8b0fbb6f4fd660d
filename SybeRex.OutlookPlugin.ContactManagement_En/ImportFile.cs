/*
 * Lets the user pick a data file, imports it into the plugin's data service, and then writes the
 * result to the application's data file. Success sets DialogResult to OK. A failure shows a note
 * and keeps the dialog open.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace SybeRex.OutlookPlugin.ContactManagement_En
{
	/// <summary>
	/// Imports a customer data file chosen by the user: it is compared with Outlook and saved as
	/// the customer data.
	/// </summary>
	public class ImportFile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelImportTitle;
		private System.Windows.Forms.Button buttonBrowser;
		private System.Windows.Forms.TextBox textBoxFileImport;
		private System.Windows.Forms.Label labelImportFile;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBoxArea;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Label labelImportInfo;
		private System.Windows.Forms.Label labelInfo;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelImportTitle = new System.Windows.Forms.Label();
			this.buttonBrowser = new System.Windows.Forms.Button();
			this.textBoxFileImport = new System.Windows.Forms.TextBox();
			this.labelImportFile = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxArea = new System.Windows.Forms.GroupBox();
			this.labelInfo = new System.Windows.Forms.Label();
			this.labelImportInfo = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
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
			// labelImportTitle
			// 
			this.labelImportTitle.AutoSize = true;
			this.labelImportTitle.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.labelImportTitle.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.labelImportTitle.Location = new System.Drawing.Point(9, 11);
			this.labelImportTitle.Name = "labelImportTitle";
			this.labelImportTitle.Size = new System.Drawing.Size(345, 18);
			this.labelImportTitle.TabIndex = 4;
			this.labelImportTitle.Text = "Which BizMaster data do you want to import?";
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
			// textBoxFileImport
			// 
			this.textBoxFileImport.Location = new System.Drawing.Point(37, 39);
			this.textBoxFileImport.Name = "textBoxFileImport";
			this.textBoxFileImport.Size = new System.Drawing.Size(442, 20);
			this.textBoxFileImport.TabIndex = 1;
			// 
			// labelImportFile
			// 
			this.labelImportFile.AutoSize = true;
			this.labelImportFile.Location = new System.Drawing.Point(34, 18);
			this.labelImportFile.Name = "labelImportFile";
			this.labelImportFile.Size = new System.Drawing.Size(151, 13);
			this.labelImportFile.TabIndex = 0;
			this.labelImportFile.Text = "Type of browse to a (*.dat) file:";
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
			this.groupBoxArea.Controls.Add(this.labelImportInfo);
			this.groupBoxArea.Controls.Add(this.buttonBrowser);
			this.groupBoxArea.Controls.Add(this.textBoxFileImport);
			this.groupBoxArea.Controls.Add(this.labelImportFile);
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
			this.labelInfo.Text = "Please Note:  The imported data is compared with Outlook and replaces your current " +
				"BizMaster data.";
			// 
			// labelImportInfo
			// 
			this.labelImportInfo.AutoSize = true;
			this.labelImportInfo.Font = new System.Drawing.Font("Times New Roman", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.labelImportInfo.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.labelImportInfo.Location = new System.Drawing.Point(37, 200);
			this.labelImportInfo.Name = "labelImportInfo";
			this.labelImportInfo.Size = new System.Drawing.Size(0, 16);
			this.labelImportInfo.TabIndex = 3;
			// 
			// openFileDialog
			// 
			this.openFileDialog.FileName = "customer.dat";
			this.openFileDialog.Filter = "data files (*.dat)|*.dat";
			// 
			// ImportFile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(512, 363);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelImportTitle);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBoxArea);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportFile";
			this.ShowIcon = false;
			this.Text = "Import Setting";
			this.groupBoxArea.ResumeLayout(false);
			this.groupBoxArea.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		public ImportFile()
		{
			InitializeComponent();
		}

		private void buttonBrowser_Click(object sender, System.EventArgs e)
		{
			// A cancelled dialog leaves the typed path unchanged.
			if(openFileDialog.ShowDialog()==DialogResult.OK)
			{
			  textBoxFileImport.Text=openFileDialog.FileName;
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// An empty or mistyped path fails this check, and only the note below changes.
			if(File.Exists(textBoxFileImport.Text))
			{
				// A file that is not BizMaster data shows one message and keeps the dialog open; the
				// customer data, saved only after a good import, is read back from its file.
				try
				{
					CMSPlugin.olDataService.InitialOlDataFromOriDatasource(textBoxFileImport.Text, CMSPlugin.application.OlDataFilePath);
					labelImportInfo.Text="You have successfully imported BizMaster datas";
					// Setting DialogResult closes a dialog shown with ShowDialog, so the success
					// text above is barely seen.
					this.DialogResult=DialogResult.OK;
				}
				catch
				{
					// If this reload also throws, the exception leaves the click handler.
					CMSPlugin.olDataService.InitialOLData(CMSPlugin.application.OlDataFilePath);
					labelImportInfo.Text="Note: Import file is not valid BizMaster data";
				}
			}
			else
			{
				labelImportInfo.Text="Note: Cannot find out the file to import";
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Closing without setting DialogResult makes ShowDialog return Cancel.
			this.Close();
		}
	}

}
