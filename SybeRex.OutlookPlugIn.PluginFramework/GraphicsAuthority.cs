/*
 * Builds a small verification image that shows a random digit string, and returns that string
 * through the out parameter so the caller can compare it with what the user types. The image is
 * cleared to white, crossed by six random lines, overlaid with the digits, speckled with 50 random
 * pixels and framed. If drawing throws, it returns null with an empty code.
 */
using System;
using System.Drawing;

namespace SybeRex.OutlookPlugIn.PluginFramework
{
    public class GraphicsAuthority
    {
        
        public static Bitmap SetRandomImage(out string code)
        {
            Random num = new Random();
            // Random.Next excludes its upper bound, so num1 is 0–8, num2 is 10–98 and num3 is
            // 100–998. The joined string has six digits; for example, 4, 57 and 312 give "457312".
            int num1 = num.Next(0, 9);
            int num2 = num.Next(10, 99);
            int num3 = num.Next(100, 999);
            string md = "";
            md = num1.ToString() + num2.ToString() + num3.ToString();

            // The width is 10.5 pixels per character, rounded up, so six digits give 63 pixels;
            // the height is fixed at 19.
            Bitmap image = new Bitmap((int)Math.Ceiling(md.Length*10.5), 19);
            Graphics g =  Graphics.FromImage(image);
            try
            {
                Random random = new Random();
                g.Clear(Color.White);

                for (int i = 0; i < 6; i++)
                {
                    int x1 = random.Next(image.Width);
                    int x2 = random.Next(image.Width);
                    int y1 = random.Next(image.Height);
                    int y2 = random.Next(image.Height);

                    g.DrawLine(Pens.Black, x1, y1, x2, y2);
                }

                using (Font font = new System.Drawing.Font("Arial", 13, (FontStyle.Bold)))
                {
                    g.DrawString(md, font, Brushes.Blue, 2, 2);
                }
                for (int i = 0; i < 50; i++)
                {
                    int x = random.Next(image.Width);
                    int y = random.Next(image.Height);

                    image.SetPixel(x, y, Color.FromArgb(random.Next()));
                }
                g.DrawRectangle(Pens.Silver, 0, 0, image.Width - 1, image.Height - 1);
                code = md;
                return image;
            }
            catch (Exception)
            {
                code = string.Empty;
                return null;
            }
            finally
            {
                // The Graphics is released on every path, but the bitmap goes to the caller, who
                // must dispose it.
                g.Dispose();
            }
        }
    }
}
