// Stand-in for Syncfusion.Windows.Forms.Tools.CheckBoxAdv (Syncfusion Essential Studio for WinForms):
// a check box with the members the designer sets; BeginInit/EndInit hold the layout back while it is set up.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class CheckBoxAdv : CheckBox, ISupportInitialize
    {
        /// <summary>Whether accessibility clients are served (the WinForms check box always serves them).</summary>
        public bool AccessibilityEnabled { get; set; } = true;

        /// <summary>Size of the control before it was enlarged for touch input.</summary>
        public Size BeforeTouchSize { get; set; }

        public void BeginInit() => SuspendLayout();

        public void EndInit() => ResumeLayout();
    }
}
