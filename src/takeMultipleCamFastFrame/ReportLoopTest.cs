/*
 * Shows the outcome of a timed loop test: the total duration and the pass count sit in the top
 * boxes, and the read-only text box lists one line per pass.
 */
using System;
using System.Windows.Forms;

namespace takesnapshot
{
    public partial class ReportLoopTest : System.Windows.Forms.Form
    {
        public ReportLoopTest(ref TimeSpan totalTime, ref TimeSpan []iteration)
        {
            InitializeComponent();
            totalTimeTB.Text = totalTime.ToString();
            nbLoopTB.Text = iteration.Length.ToString();
            for (int i = 0; i < iteration.Length; i++)
            {
                // Passes are numbered from 1, e.g. "1- took 00:00:00.1200000". An empty array
                // leaves the list blank and the count at 0.
                reportRTB.Text += string.Format("{0}- took {1}\n", i + 1, iteration[i].ToString());
            }
        }

        private void ReportLoopTest_Load(object sender, EventArgs e)
        {
        }
    }
}
