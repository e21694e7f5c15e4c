using System.Windows.Forms;

namespace SmartKey_UI.Forms
{
    public class EnhancedFlowLayoutPanel : FlowLayoutPanel
    {
        public EnhancedFlowLayoutPanel()
            : base()
        {
            //Required to avoid flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Windows reads CreateParams only when the window handle is created, so the XP check
        /// applies once per handle.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                //Except on Windows XP, turn on composited painting which eliminates painting flicker.
                if (!MainForm.IsWindowsXPSeries)
                    p.ExStyle |= 0x02000000;    // Turn on WS_EX_COMPOSITED
                return p;
            }
        }
    }
}
