/*
 * Activation dialog that shows the trial status and lets the user either activate with a user name
 * and license key or keep using the trial. The constructor takes a trial value and a mode flag;
 * these decide whether "Try It" is allowed and what follows a successful activation. Activation
 * checks the input format, decodes the key against the user name, and stores the pair. It then
 * either closes every open form or passes the user name to ContactDistForm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SybeRex.OutlookPlugIn.Visual;
using System.Text.RegularExpressions; 
using SybeRex.OutlookPlugIn.PluginFramework;

namespace SybeRex.OutlookPlugin.ContactManagement_En
{
  /// <summary>
  /// TrialMessage
  /// </summary>
  public class   TrialMessage : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;
    private SybeRex.OutlookPlugIn.Visual.ButtonXP buttonXPActive;
	private SybeRex.OutlookPlugIn.Visual.ButtonXP buttonXPTry;
	private System.Windows.Forms.Label labelUserName;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox textBoxUserName;
    private System.Windows.Forms.TextBox textBoxActiveCode;
	private System.Windows.Forms.Label labelTrialInfo;
    private System.Windows.Forms.LinkLabel linkLabelBuyit;
	/// <summary>
	/// 1: "Try It" is disabled and all open forms close after activation.
	/// </summary>
	public int formSign;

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

    #region Windows
    private void InitializeComponent()
    {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrialMessage));
			this.buttonXPActive = new SybeRex.OutlookPlugIn.Visual.ButtonXP();
			this.buttonXPTry = new SybeRex.OutlookPlugIn.Visual.ButtonXP();
			this.labelUserName = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxUserName = new System.Windows.Forms.TextBox();
			this.textBoxActiveCode = new System.Windows.Forms.TextBox();
			this.labelTrialInfo = new System.Windows.Forms.Label();
			this.linkLabelBuyit = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// buttonXPActive
			// 
			this.buttonXPActive.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(212)), ((System.Byte)(208)), ((System.Byte)(200)));
			this.buttonXPActive.DefaultScheme = true;
			this.buttonXPActive.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buttonXPActive.Hint = "";
			this.buttonXPActive.Location = new System.Drawing.Point(244, 200);
			this.buttonXPActive.Name = "buttonXPActive";
			this.buttonXPActive.Scheme = SybeRex.OutlookPlugIn.Visual.ButtonXP.Schemes.Blue;
			this.buttonXPActive.Size = new System.Drawing.Size(97, 32);
			this.buttonXPActive.TabIndex = 1;
			this.buttonXPActive.Text = "Activate Now";
			this.buttonXPActive.Click += new System.EventHandler(this.buttonXPActive_Click);
			// 
			// buttonXPTry
			// 
			this.buttonXPTry.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(212)), ((System.Byte)(208)), ((System.Byte)(200)));
			this.buttonXPTry.DefaultScheme = true;
			this.buttonXPTry.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buttonXPTry.Hint = "";
			this.buttonXPTry.Location = new System.Drawing.Point(353, 200);
			this.buttonXPTry.Name = "buttonXPTry";
			this.buttonXPTry.Scheme = SybeRex.OutlookPlugIn.Visual.ButtonXP.Schemes.Blue;
			this.buttonXPTry.Size = new System.Drawing.Size(85, 32);
			this.buttonXPTry.TabIndex = 2;
			this.buttonXPTry.Text = "Try It ";
			this.buttonXPTry.Click += new System.EventHandler(this.buttonXPTry_Click);
			// 
			// labelUserName
			// 
			this.labelUserName.AutoSize = true;
			this.labelUserName.Location = new System.Drawing.Point(12, 101);
			this.labelUserName.Name = "labelUserName";
			this.labelUserName.Size = new System.Drawing.Size(63, 13);
			this.labelUserName.TabIndex = 3;
			this.labelUserName.Text = "User Name:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 137);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "License Key:";
			// 
			// textBoxUserName
			// 
			this.textBoxUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxUserName.Location = new System.Drawing.Point(88, 99);
			this.textBoxUserName.Name = "textBoxUserName";
			this.textBoxUserName.Size = new System.Drawing.Size(304, 20);
			this.textBoxUserName.TabIndex = 5;
			// 
			// textBoxActiveCode
			// 
			this.textBoxActiveCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxActiveCode.Location = new System.Drawing.Point(88, 135);
			this.textBoxActiveCode.Name = "textBoxActiveCode";
			this.textBoxActiveCode.Size = new System.Drawing.Size(304, 20);
			this.textBoxActiveCode.TabIndex = 6;
			// 
			// labelTrialInfo
			// 
			this.labelTrialInfo.Location = new System.Drawing.Point(12, 8);
			this.labelTrialInfo.Name = "labelTrialInfo";
			this.labelTrialInfo.Size = new System.Drawing.Size(443, 90);
			this.labelTrialInfo.TabIndex = 7;
			this.labelTrialInfo.Text = resources.GetString("labelTrialInfo.Text");
			// 
			// linkLabelBuyit
			// 
			this.linkLabelBuyit.AutoSize = true;
			this.linkLabelBuyit.Location = new System.Drawing.Point(12, 172);
			this.linkLabelBuyit.Name = "linkLabelBuyit";
			this.linkLabelBuyit.Size = new System.Drawing.Size(120, 13);
			this.linkLabelBuyit.TabIndex = 8;
			this.linkLabelBuyit.TabStop = true;
			this.linkLabelBuyit.Text = "Get a license key Now !";
			this.linkLabelBuyit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelBuyit_LinkClicked);
			// 
			// TrialMessage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(452, 244);
			this.Controls.Add(this.linkLabelBuyit);
			this.Controls.Add(this.labelTrialInfo);
			this.Controls.Add(this.textBoxActiveCode);
			this.Controls.Add(this.textBoxUserName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.labelUserName);
			this.Controls.Add(this.buttonXPTry);
			this.Controls.Add(this.buttonXPActive);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TrialMessage";
			this.Text = "BizMaster Activation";
			this.ResumeLayout(false);
			this.PerformLayout();

    }
    #endregion

    public TrialMessage(int TrailDate,int sign)
    {
      InitializeComponent();
	  formSign=sign;
      // "Try It" is disabled when the trial value is zero or less, which includes the -1 and -2
      // codes, or when sign is 1. For example, 0 disables it, while 5 with sign 0 leaves it
      // enabled.
      if(TrailDate<1||sign==1)
	  {
		buttonXPTry.Enabled=false;
	  }
      if(TrailDate==-1)
      {
        labelTrialInfo.Text="Ilegal system registration detected by system, please activate product.";
      }
      else if(TrailDate==-2)
      {
        labelTrialInfo.Text="Incorrect Username and License key, please retype license key and username to activate product.";
      }
      // Any {0} placeholder in the current text is replaced with the trial value, such as the
      // remaining count.
      labelTrialInfo.Text=String.Format(labelTrialInfo.Text,TrailDate.ToString());
    }

	private void buttonXPActive_Click(object sender, System.EventArgs e)
    {
      Regex regex = new Regex("^[A-Z0-9]+$");
      // The name must be 5 to 16 characters long. The key must be exactly 32 uppercase letters or
      // digits, so a key typed in lowercase fails here.
      if( textBoxUserName.Text.Length>4 && textBoxUserName.Text.Length<17 && textBoxActiveCode.Text.Length==32  && regex.IsMatch(textBoxActiveCode.Text))
      {
        string resultText=Encrypt.DeCode(textBoxActiveCode.Text,textBoxUserName.Text);
        // The key is accepted only when decoding it with the name gives back that same name.
        if(resultText==textBoxUserName.Text)
        {  
          // If storing the pair fails, no message is shown and the dialog stays open.
          if(TrialInfoUtil.InsertActivatedInfo(textBoxActiveCode.Text,textBoxUserName.Text))
          {
			if(formSign==1)
			{
				MessageBox.Show("Thank you very much for your support,Restart BizMaster for take efforts.","Activate Success");
				// The loop runs from the end because closing a form removes it from OpenForms,
				// which would shift the indexes in a forward loop.
				for(int i=Application.OpenForms.Count-1;i>=0;i--)
				{
					Application.OpenForms[i].Close();
				}
			}
			else
			{
				MessageBox.Show("Thank you very much for your support!","Activate Success");
				ContactDistForm.ActiveContactFormObject(textBoxUserName.Text);
				this.Close();
			}
          }
        }
        else
        {
          MessageBox.Show("Please enter correct Name and License key.","Activate Failed");
        }
      }
      else
      {
       MessageBox.Show("Please enter correct Name and License key.","Activate Failed");
      }
    }

    private void buttonXPTry_Click(object sender, System.EventArgs e)
    {
      // The trial path passes an empty string where the activated path passes the user name.
      ContactDistForm.ActiveContactFormObject(String.Empty);
      this.Close();
    }

	private void linkLabelBuyit_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
      {
		CMSPlugin.OpenAddress("http://syberex.example/Purchase/price.aspx" );
      }

  }
}
