using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Vector.CANoe.ILConfiguration.GUI
{
    /// <summary>
    /// A panel that draws a one-pixel border in its BorderColor around its client area. Give it a
    /// padding of at least one pixel so docked content leaves the border visible.
    /// </summary>
    class CustomBorderPanel
        : Panel
    {
        /// <summary>
        /// The colour of the border.
        /// </summary>
        private Color mBorderColor = SystemColors.ControlDark;

        /// <summary>
        /// Initializes a new instance of the panel.
        /// </summary>
        public CustomBorderPanel()
        {
            // the border runs along the edges, so it must be drawn anew whenever the size changes
            this.ResizeRedraw = true;
        }

        /// <summary>
        /// Gets or sets the colour of the border.
        /// </summary>
        [Category("Appearance")]
        public Color BorderColor
        {
            get { return mBorderColor; }
            set
            {
                mBorderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Draws the border after the panel itself.
        /// </summary>
        /// <param name="e">
        /// The actual paint event args.
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle r = this.ClientRectangle;
            if (r.Width > 0 && r.Height > 0)
            {
                using (Pen pen = new Pen(mBorderColor))
                {
                    e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
                }
            }
        }
    }
}
