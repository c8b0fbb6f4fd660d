/*
 * Lists every plugin name known to the plugin service and shows whether an instance of it exists.
 * The Load and Unload buttons act on the selected row and then rebuild the list. The list
 * therefore always reflects the service state after each action.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SybeRex.OutlookPlugIn.PluginFramework;

namespace SybeRex.OutlookPlugin.ContactManagement_En
{
	/// <summary>
	/// Lists the plugins of the plugin service, whether each is loaded, and loads or unloads the
	/// selected one.
	/// </summary>
	public class PluginManagementForm : System.Windows.Forms.Form
	{
		private IPluginService pluginService;
		private System.Windows.Forms.ListView listViewPlugins;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ColumnHeader columnState;
		private System.Windows.Forms.Button buttonLoad;
		private System.Windows.Forms.Button buttonUnload;
		private System.Windows.Forms.Button buttonClose;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.listViewPlugins = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnState = new System.Windows.Forms.ColumnHeader();
			this.buttonLoad = new System.Windows.Forms.Button();
			this.buttonUnload = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewPlugins
			// 
			this.listViewPlugins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnName,
			this.columnState});
			this.listViewPlugins.FullRowSelect = true;
			this.listViewPlugins.HideSelection = false;
			this.listViewPlugins.Location = new System.Drawing.Point(12, 12);
			this.listViewPlugins.MultiSelect = false;
			this.listViewPlugins.Name = "listViewPlugins";
			this.listViewPlugins.Size = new System.Drawing.Size(330, 180);
			this.listViewPlugins.TabIndex = 0;
			this.listViewPlugins.View = System.Windows.Forms.View.Details;
			// 
			// columnName
			// 
			this.columnName.Text = "Plug-in";
			this.columnName.Width = 220;
			// 
			// columnState
			// 
			this.columnState.Text = "State";
			this.columnState.Width = 100;
			// 
			// buttonLoad
			// 
			this.buttonLoad.Location = new System.Drawing.Point(105, 204);
			this.buttonLoad.Name = "buttonLoad";
			this.buttonLoad.Size = new System.Drawing.Size(75, 23);
			this.buttonLoad.TabIndex = 1;
			this.buttonLoad.Text = "Load";
			this.buttonLoad.UseVisualStyleBackColor = true;
			this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
			// 
			// buttonUnload
			// 
			this.buttonUnload.Location = new System.Drawing.Point(186, 204);
			this.buttonUnload.Name = "buttonUnload";
			this.buttonUnload.Size = new System.Drawing.Size(75, 23);
			this.buttonUnload.TabIndex = 2;
			this.buttonUnload.Text = "Unload";
			this.buttonUnload.UseVisualStyleBackColor = true;
			this.buttonUnload.Click += new System.EventHandler(this.buttonUnload_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(267, 204);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			// 
			// PluginManagementForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(354, 239);
			this.Controls.Add(this.listViewPlugins);
			this.Controls.Add(this.buttonLoad);
			this.Controls.Add(this.buttonUnload);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PluginManagementForm";
			this.ShowIcon = false;
			this.Text = "Plug-ins";
			this.ResumeLayout(false);

		}
		#endregion

		public PluginManagementForm(IApplication application)
		{
			InitializeComponent();
			// If the application provides no IPluginService, the cast gives null and
			// RefreshPluginList throws.
			pluginService = (IPluginService)application.GetService(typeof(IPluginService));
			RefreshPluginList();
		}

		private void RefreshPluginList()
		{
			// Clearing and rebuilding the list also drops the selection, so the user must select a
			// row again after each action.
			listViewPlugins.Items.Clear();
			foreach (string pluginName in pluginService.GetAllPluginNames())
			{
				ListViewItem item = listViewPlugins.Items.Add(pluginName);
				// Each row's Name holds the plugin name, and the button handlers read the name
				// from there.
				item.Name = pluginName;
				item.SubItems.Add(pluginService.GetPluginInstance(pluginName) != null ? "Loaded" : "Not loaded");
			}
		}

		private void buttonLoad_Click(object sender, System.EventArgs e)
		{
			if (listViewPlugins.SelectedItems.Count != 0)
			{
				// The boolean result is ignored; a plugin that could not be created shows as "Not
				// loaded" after the refresh.
				pluginService.LoadPlugin(listViewPlugins.SelectedItems[0].Name);
				RefreshPluginList();
			}
		}

		private void buttonUnload_Click(object sender, System.EventArgs e)
		{
			if (listViewPlugins.SelectedItems.Count != 0)
			{
				pluginService.UnLoadPlugin(listViewPlugins.SelectedItems[0].Name);
				RefreshPluginList();
			}
		}
	}
}
