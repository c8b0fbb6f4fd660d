using System;
using System.Windows.Forms;
using stdole;
using System.Drawing;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    /// <summary>
    /// converts an image to an IPictureDisp
    /// </summary>
    public class ImageConverter : AxHost
    {
        /// <summary>
        /// Never constructed. Deriving from AxHost only gives access to its protected static
        /// GetIPictureDispFromPicture.
        /// </summary>
        private ImageConverter() : base(null)
        {
        }

        //Function to do the conversion

        public static IPictureDisp Convert(Image image)
        {           
            return GetIPictureDispFromPicture(image) as IPictureDisp;
        }
    } 
}
