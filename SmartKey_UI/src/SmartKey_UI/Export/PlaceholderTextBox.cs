using System;
using System.Drawing;
using System.Windows.Forms;

namespace SmartKey_UI.Export
{
    /// <summary>
    /// Text box that paints PlaceholderText in grey while it holds no text. The placeholder is
    /// never part of Text.
    /// </summary>
    public class PlaceholderTextBox : TextBox
    {
        private string placeholderText = string.Empty;

        public string PlaceholderText
        {
            get { return this.placeholderText; }
            set
            {
                this.placeholderText = value ?? string.Empty;
                this.Invalidate();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // 0x000F is WM_PAINT: the placeholder is drawn over the empty box after the box has
            // painted itself.
            if (m.Msg == 0x000F && this.Text.Length == 0 && this.placeholderText.Length != 0)
            {
                using (Graphics g = this.CreateGraphics())
                {
                    TextRenderer.DrawText(g, this.placeholderText, this.Font, this.ClientRectangle, SystemColors.GrayText, this.BackColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
            }
        }
    }
}
