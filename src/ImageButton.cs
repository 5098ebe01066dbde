/*
 * Draws a clickable image button. The image is painted with its top-left pixel's color made
 * transparent and, while a mouse button is held, shrunk by one pixel on each side inside a black
 * frame. Drawing goes to a reused offscreen bitmap that is then copied to the screen in one step.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;


namespace MisaLin
{
    public class ImageButton : System.Windows.Forms.Control
    {
        public Image Image
        {
            get
            {
return image;
            }
            set
            {
// Setting an image resizes the control to the image's size; null leaves the size as it is.
image=value;
if (image != null) this.Size=image.Size;
            }
        }

        private System.Drawing.Image image;
        private bool bPushed;
        private System.Drawing.Bitmap m_bmpOffscreen;

        public ImageButton()
        {
            bPushed = false;
            // This size is used until an image is assigned.
            this.Size = new System.Drawing.Size(21, 21);
        }

        public void PerformClick()
        {
            // Raises Click directly, without showing the pressed look.
            base.OnClick(new System.EventArgs());
        }



        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // A disabled button draws nothing here; OnPaintBackground paints the plain background
            // only in that state.
            if (!this.Enabled) return;

            // The buffer is reused between paints and rebuilt only when the client size changes.
            if (m_bmpOffscreen == null || m_bmpOffscreen.Size != ClientSize)
            {
                if (m_bmpOffscreen != null) m_bmpOffscreen.Dispose();
                m_bmpOffscreen = new System.Drawing.Bitmap(ClientSize.Width, ClientSize.Height);
            }

            Graphics g = Graphics.FromImage(m_bmpOffscreen);
            g.Clear(BackColor);

            if (image != null)
            {
                Rectangle rect;
                if (!bPushed) rect = new Rectangle(0, 0, Width, Height);
                else rect = new Rectangle(1, 1, Width - 2, Height - 2);

                ImageAttributes attr = new ImageAttributes();
                Color cKey = BackgroundImageColor(image);
                attr.SetColorKey(cKey, cKey);
                g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);
                attr.Dispose();
            }

            if (bPushed)
            {
                Rectangle rect = ClientRectangle;
                // Reducing the size by one keeps the right and bottom lines of the frame inside
                // the client area.
                rect.Width -= 1;
                rect.Height -= 1;
                g.DrawRectangle(Pens.Black, rect);
            }

            e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
            g.Dispose();

            base.OnPaint(e);

        }
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            if (!this.Enabled) base.OnPaintBackground(e);
        }




        protected override bool IsInputKey(Keys keyData)
        {
            // Left, Up, Right and Down are consecutive Keys values, so this range matches exactly
            // those four keys.
            return (keyData >= Keys.Left && keyData <= Keys.Down); // the arrows go on to the form's KeyDown
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Repaints at once, switching between the background-only look and the image.
            base.Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            bPushed = true;
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            bPushed = false;
            this.Invalidate();
        }

        private Color BackgroundImageColor(Image image)
        {
            // The image is copied into a Bitmap so GetPixel can read it, and using disposes the
            // copy; this runs on every paint.
            using (Bitmap inputImage = new Bitmap(image))
                return inputImage.GetPixel(0, 0);
        }
    }
}
