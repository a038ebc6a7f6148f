/*
 * Routes TextWriter output into a WinForms TextBox one character at a time, since base TextWriter
 * funnels string writes into Write(char). Writes are dropped while disabled, marshalled onto the
 * UI thread when needed, and the box is cleared past 1000 lines.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace ep_monitor
{
    class TextBoxStreamWriter : TextWriter
    {
        TextBox _tw;
        bool enable;

        public TextBoxStreamWriter(TextBox tb)
        {
            _tw = tb;
            enable = true;
        }

        public bool Enable
        {
            get { return enable; }
            // Turning output on, even when it is already on, empties the box; turning it off keeps
            // the existing text.
            set
            {
                enable = value;
                if (enable)
                {
                    _tw.Clear();
                }
            }
        }

        void AppendText(string m)
        {
            _tw.AppendText(m);
            _tw.AppendText(Environment.NewLine);
        }

        // 特定の１文字を書き込む時に呼び出される
        public override void Write(char value)
        {
            base.Write(value);
            if (enable)
            {
                if (_tw.InvokeRequired)
                {
                    // Invoke blocks the calling thread until the UI thread appends the character;
                    // this path skips the line limit.
                    _tw.Invoke((MethodInvoker)(() =>
                        {
                            _tw.AppendText(value.ToString());
                        }));
                }
                else
                {

                    _tw.AppendText(value.ToString());
                    if (_tw != null)
                    {
                        if (_tw.Lines.Count() > 1000)
                        {
                            _tw.Invoke((MethodInvoker)(() =>
                                {
                                    _tw.Clear();
                                }));
                        }
                    }
                }
            }
        }

        public override Encoding Encoding
        {
            get { return System.Text.Encoding.UTF8; }
        }
    }
}
