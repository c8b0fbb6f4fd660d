/*
 * Guide is a UserControl that the plugin framework drives through IOwnerControlsBehavior.
 * Construction builds the designer controls, localizes them through CMSPlugin.localizationService,
 * and then attaches tooltips. OnPaint draws the background on every paint: a gradient sidebar on
 * the right with a header band, a gradient strip on the left, divider lines, and a vertical
 * caption, all sized from the current Width and Height. The click handlers look up a localized
 * string by key and pass it to CMSPlugin.OpenAddress. The interface methods have empty bodies.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using SybeRex.OutlookPlugIn.PluginFramework;
using System.Drawing.Drawing2D;

namespace SybeRex.OutlookPlugin.ContactManagement_En
{
    public partial class Guide : UserControl, IOwnerControlsBehavior
    {
        //初期化処理
        private static LinearGradientBrush sidebarBrush = null;
        /// <summary>
        /// These static fields are shared by every Guide instance. OnPaint disposes whatever they
        /// hold and replaces it on each paint, so each object lives only until the next paint of
        /// any instance.
        /// </summary>
        private static LinearGradientBrush sidebarHeaderBrush = null;
        private static LinearGradientBrush leftBarBrush = null;
        private static SolidBrush captionBrush = null;
        private static Pen pen = null;

        /// <summary>
        /// InitializeComponent must run first, because both the localization call and
        /// VisualFormattor use controls that it creates.
        /// </summary>
        public Guide()
        {
            InitializeComponent();
            //ローカライズサービスのメソッド呼び出しで、Controlの各言語化処理を一括変換してもらう
            CMSPlugin.localizationService.RefreshUControlLanguage(this);

            //このフォーム内でしか使用しないラベル等は下記処理を記述する
            VisualFormattor();

        }

        /// <summary>
        /// The ToolTip was created with the designer's components container, so Dispose releases it
        /// along with these tooltip texts.
        /// </summary>
        private void VisualFormattor()
        {
            this.toolTipWSend.SetToolTip(this.pictureBoxBizmaster, CMSPlugin.localizationService.OtherVisualLang["GuideView_pictureBoxBizmaster"]);
            this.toolTipWSend.SetToolTip(this.pictureBoxCart, CMSPlugin.localizationService.OtherVisualLang["GuideView_pictureBoxCart"]);
            this.toolTipWSend.SetToolTip(this.pictureBoxComments, CMSPlugin.localizationService.OtherVisualLang["GuideView_pictureBoxComments"]);
            this.toolTipWSend.SetToolTip(this.pictureBoxHelp, CMSPlugin.localizationService.OtherVisualLang["GuideView_pictureBoxHelp"]);
            this.toolTipWSend.SetToolTip(this.pictureBoxWeb, CMSPlugin.localizationService.OtherVisualLang["GuideView_pictureBoxWeb"]);
        }

        /// <summary>
        /// The drawing areas come from the control's size. With a width of 737, the sidebar starts
        /// at x = 558 and is 178 wide. Its header covers the top 68 pixels.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The previous paint's pen and brushes are released here before new ones are built for
            // the current size.
            if(pen != null)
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

            pen = new Pen(Color.FromArgb(0, 60, 116), 1);
            captionBrush = new SolidBrush(Color.FromArgb(0, 60, 116));
            sidebarBrush = new LinearGradientBrush(new Rectangle(this.Width - 179, 0, 178, this.Height), Color.FromArgb(235, 243, 255), Color.FromArgb(197, 222, 255), 90);
            sidebarHeaderBrush = new LinearGradientBrush(new Rectangle(this.Width - 179, 0, 178, 68), Color.FromArgb(243, 243, 242), Color.FromArgb(213, 211, 207), 90);
            // An angle of 90 runs the gradient from top to bottom. The 0f angle on the left strip
            // runs it from left to right.
            leftBarBrush = new LinearGradientBrush(new Rectangle(0, 0, 36, this.Height), Color.FromArgb(197, 222, 255), Color.FromArgb(235, 243, 255), 0f);
            
            //①グラデーション方向指定
            float[] factors = {0f, 0.3f, 1f};
            // With these values, the first 70% of the sidebar's height moves only 30% of the way
            // toward the end colour, and the rest of the change happens in the last 30%.
            float[] position = { 0f, 0.7f, 1f };
            Blend blend1 = new Blend();
            blend1.Factors = factors;
            blend1.Positions = position;
            sidebarBrush.Blend = blend1;

            // The header is filled after the sidebar, so it covers the sidebar's top 68 pixels.
            e.Graphics.FillRectangle(sidebarBrush , this.Width - 179, 0, 178, this.Height);
            e.Graphics.FillRectangle(sidebarHeaderBrush, this.Width - 179, 0, 178, 68);
            e.Graphics.FillRectangle(leftBarBrush, 0, 0, 36, this.Height);

            // x = 37 sits just right of the 36-pixel left strip. The third line marks the bottom
            // of the sidebar header.
            e.Graphics.DrawLine(pen, new Point(37, 0), new Point(37, this.Height));
            e.Graphics.DrawLine(pen, new Point(this.Width - 179, 0), new Point(this.Width - 179, this.Height));
            e.Graphics.DrawLine(pen, new Point(this.Width - 178, 68), new Point(this.Width - 1, 68));


            String packageLabel = CMSPlugin.localizationService.OtherVisualLang["GuideView_GuidePropertyView"];
            // Create font and brush.
            Font drawFont = new Font("Arial", 13, FontStyle.Bold, GraphicsUnit.Point);
            StringFormat format_ = new StringFormat();
            // The caption is drawn vertically, starting at x = 3 and y = Height - 234. For a
            // height of 512 that is y = 278.
            format_.FormatFlags = StringFormatFlags.DirectionVertical;
            captionBrush.Dispose();
            // The caption colour replaces captionBrush here, and the next paint disposes it.
            captionBrush = new SolidBrush(Color.FromArgb(102, 102, 126));
            e.Graphics.DrawString(packageLabel, drawFont, captionBrush, 3, this.Height - 234,format_);
            // The font and the format are created on each paint and released here. captionBrush
            // stays alive until the next paint.
            drawFont.Dispose();
            format_.Dispose();
        }

        /// <summary>
        /// This IOwnerControlsBehavior member has an empty body, as do the other two below it.
        /// </summary>
        public void OpperationFunction(Opptype oppType)
        {

        }


        public void CallOpperationFunctionParameter(Opptype oppType, string value)
        {
        }

        /// <summary>
        /// 外部プラグインがUnload時にこのインターフェイスを持つことを
        /// 判確認して呼ぶメソッド
        /// </summary>
        public void CMSPluginDisposed()
        {
        }

        /// <summary>
        /// Each click handler opens the string stored under its own OtherVisualLang key.
        /// </summary>
        private void pictureBoxCart_Click(object sender, EventArgs e)
        {
            CMSPlugin.OpenAddress(CMSPlugin.localizationService.OtherVisualLang["ContactDistForm_WebSite_103060Buy"]);
        }

        private void pictureBoxComments_Click(object sender, EventArgs e)
        {
            CMSPlugin.OpenAddress(CMSPlugin.localizationService.OtherVisualLang["ContactDistForm_Contactus"]);
        }

        private void pictureBoxHelp_Click(object sender, EventArgs e)
        {
            CMSPlugin.OpenAddress(CMSPlugin.localizationService.OtherVisualLang["ContactDistForm_WebSite_103060QS"]);
        }

        private void pictureBoxWeb_Click(object sender, EventArgs e)
        {
            CMSPlugin.OpenAddress(CMSPlugin.localizationService.OtherVisualLang["ContactDistForm_WebSite"]);
        }

        private void pictureBoxBizmaster_Click(object sender, EventArgs e)
        {
            CMSPlugin.OpenAddress(CMSPlugin.localizationService.OtherVisualLang["ContactDistForm_WebSite_103060"]);
        }

        /// <summary>
        /// This uses the same key as pictureBoxBizmaster_Click, so the label and the icon open the
        /// same address.
        /// </summary>
        private void labelClickProduct_Click(object sender, EventArgs e)
        {
            CMSPlugin.OpenAddress(CMSPlugin.localizationService.OtherVisualLang["ContactDistForm_WebSite_103060"]);
        }
    }
}
