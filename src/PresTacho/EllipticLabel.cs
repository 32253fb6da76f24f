using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PresTacho
{
    /// <summary>
    /// Elyptic label control that changes the back color.
    /// </summary>
    public class EllipticLabel : Label
    {
        /// <summary>
        /// Paints the background of the control as an ellipse.
        /// </summary>
        /// <param name="e">event args.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Painting the parent's colour first makes the corners outside the ellipse blend in
            // with the surrounding form.
            e.Graphics.Clear(Parent.BackColor);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = ClientRectangle;
            // This shrinks the bounds by one pixel so the right and bottom edges of the ellipse
            // are not clipped.
            r.Width--;
            r.Height--;
            using (SolidBrush b = new SolidBrush(BackColor))
            {
                e.Graphics.FillEllipse(b, r);
            }
        }
    }
}
