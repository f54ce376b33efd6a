// Stand-in for the DevExpress UI library, which no registry serves: only the members that the
// plug-ins call. AppearanceObject holds a cell's colours and font, ImageCollection a list of
// images, GroupControl a panel with a caption; all are drawn by Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>The look of one cell: colours and font.</summary>
    public class AppearanceObject
    {
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Font Font { get; set; }

        /// <summary>Changes take effect at once here, so there is nothing to batch.</summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    /// <summary>A list of images, read by index.</summary>
    public class ImageCollection
    {
        private readonly List<Image> images = new List<Image>();

        public IList<Image> Images
        {
            get { return images; }
        }
    }
}

namespace DevExpress.Data
{
    /// <summary>The value type of a column that is not bound to a data source.</summary>
    public enum UnboundColumnType
    {
        Integer,
        Boolean,
        Decimal,
        String
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>The skin settings of a control; the stand-in keeps them only.</summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A panel that shows its Text as a caption above its content.</summary>
    public class GroupControl : Panel, ISupportInitialize
    {
        private const int CaptionHeight = 20;
        private readonly DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel();

        public GroupControl()
        {
            Padding = new Padding(1, CaptionHeight, 1, 1);
            ResizeRedraw = true;
        }

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle caption = new Rectangle(0, 0, Width - 1, CaptionHeight - 1);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, caption);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, Text, Font, caption, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
