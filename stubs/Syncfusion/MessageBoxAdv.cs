// Stand-in for Syncfusion.Windows.Forms.MessageBoxAdv, LocalizationProvider and ILocalizationProvider
// (Syncfusion Essential Studio for WinForms): a modal message box with caption, buttons, icon and
// optional details; the captions of its standard buttons come from the installed localization provider.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
    /// <summary>Gives the texts of the Syncfusion controls in the language of the program.</summary>
    public interface ILocalizationProvider
    {
        string GetLocalizedString(CultureInfo culture, string name, object ctrl);
    }

    public sealed class LocalizationProvider
    {
        private LocalizationProvider() { }

        /// <summary>The provider the controls ask for their texts; null gives the English defaults.</summary>
        public static ILocalizationProvider Provider { get; set; }
    }

    public static class MessageBoxAdv
    {
        public static DialogResult Show(string text, string caption) => Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);

        public static DialogResult Show(IWin32Window owner, string text, string caption) => Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => Show(owner, text, caption, buttons, MessageBoxIcon.None);

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            // Closing without a button counts as Cancel where there is one, or as the only button.
            bool closeAllowed = results.Length == 1 || results.Last() == DialogResult.Cancel;
            int chosen = ShowCore(owner, text, caption, results.Select(r => Localized(r.ToString())).ToArray(), icon, null, closeAllowed);
            return chosen > 0 ? results[chosen - 1] : closeAllowed ? results.Last() : DialogResult.None;
        }

        /// <summary>Shows the given button captions and the details; returns the 1-based number of the chosen button, 0 when closed without one.</summary>
        public static int Show(IWin32Window owner, string text, string caption, string[] buttons, MessageBoxIcon icon, string details)
            => ShowCore(owner, text, caption, buttons, icon, details, false);

        private static string Localized(string name)
        {
            string s = LocalizationProvider.Provider?.GetLocalizedString(CultureInfo.CurrentUICulture, name, null);
            return string.IsNullOrEmpty(s) ? name : s;
        }

        private static int ShowCore(IWin32Window owner, string text, string caption, string[] captions, MessageBoxIcon icon, string details, bool escCancelsWithLast)
        {
            int chosen = 0;
            using (var form = new Form
            {
                Text = caption ?? "",
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen,
            })
            {
                // Icon left, text beside it, details below, buttons bottom right.
                int x = 12, y, width;
                Icon ico = icon == MessageBoxIcon.Error ? SystemIcons.Error : icon == MessageBoxIcon.Question ? SystemIcons.Question
                    : icon == MessageBoxIcon.Warning ? SystemIcons.Warning : icon == MessageBoxIcon.Information ? SystemIcons.Information : null;
                if (ico != null)
                {
                    form.Controls.Add(new PictureBox { Image = ico.ToBitmap(), Bounds = new Rectangle(12, 12, 32, 32) });
                    x = 56;
                }
                var textSize = TextRenderer.MeasureText(text ?? "", form.Font, new Size(420, 0), TextFormatFlags.WordBreak);
                form.Controls.Add(new Label { Text = text ?? "", Bounds = new Rectangle(x, 20, textSize.Width + 4, textSize.Height + 4) });
                width = x + textSize.Width + 4;
                y = Math.Max(ico != null ? 44 : 0, 24 + textSize.Height) + 12;
                if (!string.IsNullOrEmpty(details))
                {
                    form.Controls.Add(new TextBox { Text = details, ReadOnly = true, Multiline = true, ScrollBars = ScrollBars.Vertical, TabStop = false, Bounds = new Rectangle(12, y, 460, 110) });
                    width = Math.Max(width, 472);
                    y += 122;
                }
                var sizes = captions.Select(c => Math.Max(80, TextRenderer.MeasureText(c, form.Font).Width + 20)).ToArray();
                width = Math.Max(width, 12 + sizes.Sum() + 6 * (sizes.Length - 1));
                form.ClientSize = new Size(width + 12, y + 26 + 12);
                int bx = width - sizes.Sum() - 6 * (sizes.Length - 1);
                for (int i = 0; i < captions.Length; i++)
                {
                    int number = i + 1;
                    var b = new Button { Text = captions[i], Bounds = new Rectangle(bx, y, sizes[i], 26) };
                    bx += sizes[i] + 6;
                    b.Click += (s, e) => { chosen = number; form.Close(); };
                    form.Controls.Add(b);
                    if (i == 0) form.AcceptButton = b;
                    if (escCancelsWithLast && i == captions.Length - 1) form.CancelButton = b;
                }
                // Über dem Besitzer zentriert, aber ganz auf dem Bildschirm
                form.Shown += (s, e) =>
                {
                    var area = Screen.FromControl(form).WorkingArea;
                    form.Left = Math.Max(area.Left, Math.Min(form.Left, area.Right - form.Width));
                    form.Top = Math.Max(area.Top, Math.Min(form.Top, area.Bottom - form.Height));
                };
                form.ShowDialog(owner);
            }
            return chosen;
        }
    }
}
