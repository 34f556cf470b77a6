using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LanreVel.Tests
{
    /// <summary>
    /// Answers the program's message boxes as a user would: a WinForms timer clicks the given button
    /// ("Yes", "No", "OK") of each new Mono message box and records its text.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        internal readonly List<string> Texts = new List<string>();
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        private readonly Timer _timer = new Timer { Interval = 50 };

        internal Dialogs(string answer)
        {
            _timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    if (!_seen.Add(box)) continue;
                    // a fault that keeps showing boxes would never return: throwing leaves the modal loops
                    if (_seen.Count > 50) { _timer.Stop(); throw new InvalidOperationException("message boxes: " + Texts[0]); }
                    Texts.Add((string)field(box, "msgbox_text"));
                    Button[] buttons = (Button[])field(box, "buttons");
                    buttons.First(b => b != null && (b.Text == answer || b.Text == "OK")).PerformClick();
                }
            };
            _timer.Start();
        }

        private static object field(Form box, string name)
        {
            return box.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
