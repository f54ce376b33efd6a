// Stand-in for the DevComponents.DotNetBar UI library, which no registry serves: only what the
// plug-ins call. ExpandablePanel is a Windows Forms panel with a title strip that collapses the
// panel to the strip when the title is clicked; the style classes only hold the values that a
// designer sets, of which the panel draws the title colours.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>The direction in which an expandable panel collapses.</summary>
    public enum eCollapseDirection
    {
        TopToBottom
    }

    /// <summary>The look family of a control.</summary>
    public enum eDotNetBarStyle
    {
        Office2007
    }

    /// <summary>Where the expand button sits in a title strip.</summary>
    public enum eTitleButtonAlignment
    {
        Left
    }

    /// <summary>The border kind of a style.</summary>
    public enum eBorderType
    {
        None,
        Raised,
        Sunken
    }

    /// <summary>A named part of the colour scheme that a colour may be taken from.</summary>
    public enum eColorSchemePart
    {
        None,
        PanelBackground2,
        ItemText,
        DotNetBarBackground
    }

    /// <summary>A colour given directly or as a part of the colour scheme.</summary>
    public class StyleColor
    {
        public Color Color { get; set; } = Color.Empty;
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>The colours, border and margins of a panel or of its title strip.</summary>
    public class PanelStyle
    {
        public PanelStyle()
        {
            UseMnemonic = true;
        }

        public StyleColor BackColor1 { get; } = new StyleColor();
        public StyleColor BackColor2 { get; } = new StyleColor();
        public StyleColor BorderColor { get; } = new StyleColor();
        public StyleColor ForeColor { get; } = new StyleColor();

        public StringAlignment Alignment { get; set; }
        public eBorderType Border { get; set; }
        public int BorderWidth { get; set; }
        public int CornerDiameter { get; set; }
        public int GradientAngle { get; set; }
        public int MarginBottom { get; set; }
        public int MarginLeft { get; set; }
        public bool UseMnemonic { get; set; }
    }

    /// <summary>Tells which state an expandable panel is switching to.</summary>
    public class ExpandedChangeEventArgs : EventArgs
    {
        public ExpandedChangeEventArgs(bool newExpandedValue)
        {
            NewExpandedValue = newExpandedValue;
        }

        /// <summary>The state after the change.</summary>
        public bool NewExpandedValue { get; private set; }
    }

    public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);

    /// <summary>
    /// A panel with a title strip at its top. A click on the title (with ExpandOnTitleClick), or
    /// setting Expanded, collapses the panel to the strip's height and restores the height again.
    /// </summary>
    public class ExpandablePanel : Panel
    {
        private bool expanded = true;
        private int expandedHeight;
        private int titleHeight = 26;
        private string titleText = string.Empty;
        private Image buttonImageCollapse;
        private bool titleHot;
        private bool titlePressed;

        public ExpandablePanel()
        {
            ResizeRedraw = true;
            DoubleBuffered = true;
        }

        /// <summary>Raised after Expanded changed.</summary>
        public event ExpandChangeEventHandler ExpandedChanged;

        #region values the designer sets

        public int AnimationTime { get; set; }
        public bool AntiAlias { get; set; }
        public Color CanvasColor { get; set; }
        public eCollapseDirection CollapseDirection { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public eTitleButtonAlignment ExpandButtonAlignment { get; set; }
        public bool ExpandOnTitleClick { get; set; }
        public bool ShowFocusRectangle { get; set; }
        public bool TextDockConstrained { get; set; }

        public PanelStyle Style { get; } = new PanelStyle();
        public PanelStyle StyleMouseDown { get; } = new PanelStyle();
        public PanelStyle StyleMouseOver { get; } = new PanelStyle();
        public PanelStyle TitleStyle { get; } = new PanelStyle();
        public PanelStyle TitleStyleMouseDown { get; } = new PanelStyle();
        public PanelStyle TitleStyleMouseOver { get; } = new PanelStyle();

        #endregion

        /// <summary>The text of the title strip.</summary>
        public string TitleText
        {
            get { return titleText; }
            set
            {
                titleText = value ?? string.Empty;
                Invalidate(TitleBounds);
            }
        }

        /// <summary>The image drawn at the left of the title strip.</summary>
        public Image ButtonImageCollapse
        {
            get { return buttonImageCollapse; }
            set
            {
                buttonImageCollapse = value;
                Invalidate(TitleBounds);
            }
        }

        /// <summary>The height of the title strip, and of the panel when it is collapsed.</summary>
        public int TitleHeight
        {
            get { return titleHeight; }
            set
            {
                titleHeight = value;
                PerformLayout();
                Invalidate();
            }
        }

        /// <summary>
        /// Whether the panel shows its content. Collapsing keeps only the title strip's height;
        /// expanding restores the height the panel had before.
        /// </summary>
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
                if (value)
                {
                    Height = expandedHeight;
                }
                else
                {
                    expandedHeight = Height;
                    Height = titleHeight;
                }
                Invalidate();
                OnExpandedChanged(new ExpandedChangeEventArgs(value));
            }
        }

        /// <summary>The content lies below the title strip.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;
                int title = Math.Min(titleHeight, r.Height);
                return new Rectangle(r.X, r.Y + title, r.Width, r.Height - title);
            }
        }

        private Rectangle TitleBounds
        {
            get { return new Rectangle(0, 0, Width, titleHeight); }
        }

        protected virtual void OnExpandedChanged(ExpandedChangeEventArgs e)
        {
            ExpandChangeEventHandler handler = ExpandedChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SetTitleState(e.Y < titleHeight, titlePressed);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetTitleState(false, false);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SetTitleState(titleHot, e.Button == MouseButtons.Left && e.Y < titleHeight);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            bool click = titlePressed && e.Y < titleHeight;
            SetTitleState(e.Y < titleHeight, false);
            if (click && ExpandOnTitleClick)
            {
                Expanded = !Expanded;
            }
        }

        private void SetTitleState(bool hot, bool pressed)
        {
            if (hot != titleHot || pressed != titlePressed)
            {
                titleHot = hot;
                titlePressed = pressed;
                Invalidate(TitleBounds);
            }
        }

        /// <summary>The colour of the current mouse state's title style, else the plain title style's.</summary>
        private Color TitleColor(Func<PanelStyle, StyleColor> part, Color fallback)
        {
            PanelStyle state = titlePressed ? TitleStyleMouseDown : titleHot ? TitleStyleMouseOver : null;
            if (state != null && !part(state).Color.IsEmpty)
            {
                return part(state).Color;
            }
            return part(TitleStyle).Color.IsEmpty ? fallback : part(TitleStyle).Color;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle title = TitleBounds;
            if (title.Width <= 0 || title.Height <= 0)
            {
                return;
            }
            Graphics g = e.Graphics;

            using (LinearGradientBrush back = new LinearGradientBrush(title,
                TitleColor(s => s.BackColor1, SystemColors.Control),
                TitleColor(s => s.BackColor2, SystemColors.Control),
                TitleStyle.GradientAngle))
            {
                g.FillRectangle(back, title);
            }
            using (Pen border = new Pen(TitleColor(s => s.BorderColor, SystemColors.ControlDark)))
            {
                g.DrawRectangle(border, 0, 0, title.Width - 1, title.Height - 1);
            }

            int x = TitleStyle.MarginLeft + 2;
            if (buttonImageCollapse != null)
            {
                int size = Math.Min(16, title.Height - 4);
                g.DrawImage(buttonImageCollapse, x, (title.Height - size) / 2, size, size);
                x += size + 4;
            }

            // The arrow at the right points the way the panel goes on a click.
            int cx = title.Width - 12;
            int cy = title.Height / 2;
            Point[] arrow = expanded
                ? new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) }
                : new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) };
            Color foreColor = TitleColor(s => s.ForeColor, ForeColor);
            g.SmoothingMode = AntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.Default;
            using (SolidBrush arrowBrush = new SolidBrush(foreColor))
            {
                g.FillPolygon(arrowBrush, arrow);
            }

            Rectangle text = new Rectangle(x, 0, Math.Max(0, cx - 8 - x), title.Height);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
            PanelStyle textStyle = titleHot ? TitleStyleMouseOver : TitleStyle;
            if (!textStyle.UseMnemonic)
            {
                flags |= TextFormatFlags.NoPrefix;
            }
            if (TitleStyle.Alignment == StringAlignment.Center)
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            else if (TitleStyle.Alignment == StringAlignment.Far)
            {
                flags |= TextFormatFlags.Right;
            }
            TextRenderer.DrawText(g, titleText, Font, text, foreColor, flags);
        }
    }
}
