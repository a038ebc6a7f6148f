/*
 * Checks Console output sent into a TextBox, a log file shown in the same box, and CourbeCharge's
 * equation text and bounded value. The first test puts Console.Out back in its finally block,
 * because later code in the same process would otherwise keep writing into the box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ep_monitor;
using ep_monitor.courbe;
using ep_tbt;
using Xunit;

namespace EpMonitor.Tests
{
    public class ConsoleCourbeTests
    {
        [Fact]
        public void La_console_et_le_journal_s_ecrivent_dans_la_TextBox()
        {
            TextBox tb = new TextBox { Multiline = true };
            TextWriter ancien = Console.Out;
            try
            {
                Console.SetOut(new TextBoxStreamWriter(tb));
                Console.Write("abc");
            }
            finally
            {
                Console.SetOut(ancien);
            }
            Assert.Equal("abc", tb.Text);

            string nom = "log-" + Guid.NewGuid().ToString("N");
            FileOutput o = new FileOutput(nom);
            o.SetTextBox(tb);
            // Attaching the box clears it, so the "abc" written through the console is gone before
            // the log writes to it.
            Assert.Equal("", tb.Text);
            o.WriteLine("ligne");
            Assert.Equal("ligne" + Environment.NewLine, tb.Text);
            File.Delete(new ApplicationPathUser("EpMonitor").PathData + nom + ".txt");
        }

        [Fact]
        public void CourbeCharge_ecrit_son_equation_selon_le_mode()
        {
            CourbeCharge c = new CourbeCharge("C", 0, 100);
            // With no term switched on, the equation reads 0.
            Assert.Equal("C= 0", c.Equation);
            Assert.Equal("C = 0", c.E_Text.ToString());
            c.SetMode(0, true);
            c.SetMode(2, true);
            Assert.Equal("C= Cc + b.N²", c.Equation);
            Assert.Equal("C = Cc + b.N²", c.E_Text.ToString());
            c.Externe = "Ext";
            c.SetMode(3, true);
            c.SetMode(4, true);
            c.SetMode(0, false);
            // Once Externe is set and mode 0 is switched off, the Ext term takes the place of Cc
            // at the head of the equation.
            Assert.Equal("C = Ext + b.N² + J.A", c.E_Text.ToString());
        }

        [Fact]
        public void CourbeCharge_CalculY_reste_dans_ses_bornes()
        {
            CourbeCharge c = new CourbeCharge("C", 5, 50) { Constant = 2, Prop = 3, Carre = 1 };
            // With no mode on, the value is held at the lower bound 5.
            Assert.Equal(5.0, c.CalculY(1));
            c.SetMode(0, true);
            c.SetMode(1, true);
            // With Constant 2 and Prop 3, N = -3 gives 11, that is 2 + 3·3. Adding b.N² gives 2 +
            // 9 + 9 = 20. N = 10 gives 2 + 30 + 100 = 132, held at the upper bound 50.
            Assert.Equal(11.0, c.CalculY(-3));
            c.SetMode(2, true);
            Assert.Equal(20.0, c.CalculY(-3));
            Assert.Equal(50.0, c.CalculY(10));
        }
    }
}
