// Stand-in for the host application's utility library (namespace Vector.UtilityFunctions): the
// expandable splitter that the plug-ins place beside a collapsible pane. It is a Windows Forms
// Splitter that hides and shows its ExpandableControl; the colour and scheme-part properties hold
// what a designer sets, and the colours are used to draw the splitter.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DevComponents.DotNetBar;

namespace Vector.UtilityFunctions
{
    /// <summary>
    /// A splitter that collapses (hides) its ExpandableControl and restores (shows) it again, when
    /// Expanded is set or the splitter is clicked. While collapsed the splitter cannot be dragged.
    /// </summary>
    public class ExpandableSplitter : Splitter
    {
        private bool expanded = true;
        private bool hot;
        private Point mouseDownAt;

        public ExpandableSplitter()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        #region values the designer sets

        public int AnimationTime { get; set; }
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }

        #endregion

        /// <summary>The control that the splitter collapses and restores.</summary>
        public Control ExpandableControl { get; set; }

        /// <summary>Whether the ExpandableControl is shown.</summary>
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value)
                {
                    return;
                }
                expanded = value;
                if (ExpandableControl != null)
                {
                    ExpandableControl.Visible = value;
                }
                Invalidate();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            hot = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseDownAt = e.Location;
            if (expanded)
            {
                base.OnMouseDown(e);
            }
        }

        /// <summary>A release where the press was, without a drag, toggles Expanded.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (expanded)
            {
                base.OnMouseUp(e);
            }
            Size drag = SystemInformation.DragSize;
            if (e.Button == MouseButtons.Left
                && Math.Abs(e.X - mouseDownAt.X) <= drag.Width / 2
                && Math.Abs(e.Y - mouseDownAt.Y) <= drag.Height / 2)
            {
                Expanded = !expanded;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0)
            {
                return;
            }
            Graphics g = e.Graphics;
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;

            using (LinearGradientBrush back = new LinearGradientBrush(r,
                hot ? HotBackColor : BackColor, hot ? HotBackColor2 : BackColor2, vertical ? 0f : 90f))
            {
                g.FillRectangle(back, r);
            }

            // An arrow in the middle points the way the control goes on a click: towards the
            // splitter's docked side while expanded, back out of it while collapsed.
            int cx = r.Width / 2;
            int cy = r.Height / 2;
            int a = Math.Max(2, Math.Min(vertical ? r.Width : r.Height, 8) / 2);
            bool towardsEnd = (Dock == DockStyle.Right || Dock == DockStyle.Bottom) == expanded;
            int d = towardsEnd ? a : -a;
            Point[] arrow = vertical
                ? new[] { new Point(cx - d, cy - 2 * a), new Point(cx + d, cy), new Point(cx - d, cy + 2 * a) }
                : new[] { new Point(cx - 2 * a, cy - d), new Point(cx, cy + d), new Point(cx + 2 * a, cy - d) };
            using (SolidBrush fill = new SolidBrush(hot ? HotExpandFillColor : ExpandFillColor))
            using (Pen line = new Pen(hot ? HotExpandLineColor : ExpandLineColor))
            {
                g.FillPolygon(fill, arrow);
                g.DrawPolygon(line, arrow);
            }

            // Grip dots above and below the arrow (left and right of it on a horizontal splitter).
            using (SolidBrush dark = new SolidBrush(hot ? HotGripDarkColor : GripDarkColor))
            using (SolidBrush light = new SolidBrush(hot ? HotGripLightColor : GripLightColor))
            {
                for (int i = 0; i < 5; i++)
                {
                    int offset = 4 * a + 4 + 4 * i;
                    foreach (int sign in new[] { -1, 1 })
                    {
                        int x = vertical ? cx - 1 : cx + sign * offset;
                        int y = vertical ? cy + sign * offset : cy - 1;
                        g.FillRectangle(light, x + 1, y + 1, 2, 2);
                        g.FillRectangle(dark, x, y, 2, 2);
                    }
                }
            }
        }
    }
}
