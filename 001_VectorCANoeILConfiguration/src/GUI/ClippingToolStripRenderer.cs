using System;
using System.Drawing;
using System.Windows.Forms;

namespace Vector.CANoe.ILConfiguration.GUI
{
    /// <summary>
    /// A tool strip renderer that ends the text of a label with an ellipsis where the label doesn't
    /// fit into its tool strip, so the user sees that the caption goes on (the label's tool tip
    /// shows it whole). Everything else is drawn as the professional renderer draws it.
    /// </summary>
    class ClippingToolStripRenderer
        : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Draws the text of a label within the part of the item that its tool strip shows.
        /// </summary>
        /// <param name="e">
        /// The actual render event args.
        /// </param>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            if (!(e.Item is ToolStripLabel) || string.IsNullOrEmpty(e.Text))
            {
                base.OnRenderItemText(e);
                return;
            }

            // the item's own area, in the item's coordinates
            int right = e.Item.Width;

            // the strip may show less of the item than its width
            if (e.ToolStrip != null)
            {
                right = Math.Min(right, e.ToolStrip.DisplayRectangle.Right - e.Item.Bounds.Left);
            }

            Rectangle textRect = e.TextRectangle;
            textRect.Width = Math.Max(0, Math.Min(textRect.Right, right) - textRect.X);

            TextRenderer.DrawText(e.Graphics, e.Text, e.TextFont, textRect, e.TextColor,
                                  e.TextFormat | TextFormatFlags.EndEllipsis);
        }
    }
}
