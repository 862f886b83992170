/*
 * Drives the TakeMultipecamfastFrame form under xUnit by showing it and pressing its buttons with
 * PerformClick, against simulated cameras whose count and sub-sampling come from the LUCAM_CAMERAS
 * and LUCAM_SUBSAMPLE environment variables. Click reads and closes, through a timer, each modal
 * form that a click opens, so the run needs no user; Read turns such a form into text. Frames are
 * checked by reading the picture forms' background images pixel by pixel. Parallel runs are off
 * because the tests share environment variables, Application.OpenForms and the stub's static
 * state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace takesnapshot
{
    public class TakeMultipecamfastFrameTests
    {
        /// <summary>
        /// The search is recursive through child controls, and Single throws unless exactly one
        /// control has the name, so a renamed or duplicated control fails the test here.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        // Runs the clicks on the shown form; what each modal form that opens meanwhile shows is read, then it is closed.
        static List<string> Click(Form form, params string[] buttons)
        {
            var shown = new List<string>();
            // The Windows Forms timer ticks on this thread only while messages are pumped, as
            // inside a modal form's loop. Closing the modal on a tick ends that loop, so
            // PerformClick returns and the next button is clicked.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList copies the modal forms first because closing one changes
                    // Application.OpenForms while it would be enumerated.
                    foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        shown.Add(Read(modal));
                        modal.Close();
                    }
                };
                timer.Start();
                foreach (string button in buttons)
                    Find<Button>(form, button).PerformClick();
            }
            return shown;
        }

        // the report's loop count and lines, or a message box's text (Mono keeps it in a field of its own)
        static string Read(Form modal)
        {
            if (modal is ReportLoopTest)
                return Find<TextBox>(modal, "nbLoopTB").Text + "\n" + Find<RichTextBox>(modal, "reportRTB").Text;
            // This relies on Mono's private msgbox_text field. Where no such field exists,
            // GetField gives null and the GetValue call throws NullReferenceException.
            return (string)modal.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(modal);
        }

        /// <summary>
        /// Pixels are laid out row by row at y * Width + x, so two arrays are equal only for images
        /// of the same size with every ARGB value matching.
        /// </summary>
        static int[] Pixels(Image image)
        {
            var bitmap = (Bitmap)image;
            var pixels = new int[bitmap.Width * bitmap.Height];
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                    pixels[y * bitmap.Width + x] = bitmap.GetPixel(x, y).ToArgb();
            return pixels;
        }

        [Fact]
        public void StartsWithOnlyInitEnabled()
        {
            using (var form = new TakeMultipecamfastFrame())
            {
                form.Show();
                Assert.Equal("Take Multiple cam fast frame", form.Text);
                Assert.True(Find<Button>(form, "initBtn").Enabled);
                foreach (string name in new[] { "takeFrameBtn", "displayBtn" })
                {
                    Assert.False(Find<Button>(form, name).Enabled);
                    Assert.Equal(Color.Red, Find<Button>(form, name).BackColor);
                }
                Assert.Equal("1", Find<TextBox>(form, "RepeatTB").Text);
                Assert.Equal("15", Find<TextBox>(form, "ExposureTB").Text);
            }
        }

        // with sub-sampled frames, and with a Loop Test between Take Frames and Display Frames
        [Theory]
        [InlineData(1, "initBtn", "takeFrameBtn", "displayBtn")]
        [InlineData(2, "initBtn", "takeFrameBtn", "displayBtn")]
        [InlineData(1, "initBtn", "takeFrameBtn", "LoopTestBtn", "displayBtn")]
        public void TakesAndDisplaysAFrameForEachCameraAndLoop(int subSample, params string[] buttons)
        {
            Environment.SetEnvironmentVariable("LUCAM_CAMERAS", "2");
            Environment.SetEnvironmentVariable("LUCAM_SUBSAMPLE", subSample.ToString());
            using (var form = new TakeMultipecamfastFrame())
            {
                form.Show();
                Find<TextBox>(form, "RepeatTB").Text = "2";
                // no message box: only the Loop Test's report of its 2 loops may show
                Assert.All(Click(form, buttons), shown => Assert.StartsWith("2\n", shown));

                List<picture> pictures = Application.OpenForms.OfType<picture>().ToList();
                try
                {
                    // Two cameras with RepeatTB at 2 give four frame windows, one per camera per
                    // loop.
                    Assert.Equal(4, pictures.Count);
                    // For subSample 2 the expected size is 160 x 120, matching the stub's division
                    // of 320 x 240 by SubSampleX and SubSampleY.
                    Assert.All(pictures, p => Assert.Equal(new Size(320 / subSample, 240 / subSample), p.BackgroundImage.Size));
                    Assert.StartsWith("Camera #1", pictures[0].Text);
                    Assert.StartsWith("Camera #2", pictures[1].Text);
                    int[][] frames = pictures.Select(p => Pixels(p.BackgroundImage)).ToArray();
                    // More than one distinct value means the stripe pattern came through, not a
                    // flat image from an unfilled buffer or a fully clamped one.
                    Assert.All(frames, frame => Assert.True(frame.Distinct().Count() > 1));
                    // In the stub a camera's stripe slope is its number (the handle's low byte),
                    // so cameras 1 and 2 must differ. For example, at x 0, y 8 the level is (1 +
                    // n) % 8 + 1 for camera 1 and (2 + n) % 8 + 1 for camera 2.
                    Assert.NotEqual(frames[0], frames[1]);
                    Assert.NotEqual(frames[0], frames[2]);
                    Assert.True(Find<Button>(form, "initBtn").Enabled);
                }
                finally
                {
                    // Closing the pictures keeps later tests' Application.OpenForms free of them,
                    // and clearing LUCAM_SUBSAMPLE restores the stub's default of 1.
                    pictures.ForEach(p => p.Close());
                    Environment.SetEnvironmentVariable("LUCAM_SUBSAMPLE", null);
                }
            }
        }

        [Fact]
        public void InitRefusesLoopRepeatZero()
        {
            using (var form = new TakeMultipecamfastFrame())
            {
                form.Show();
                Find<TextBox>(form, "RepeatTB").Text = "0";
                // A repeat count of 0 must raise exactly one message box and leave the later steps
                // locked.
                Assert.StartsWith("The number of loop is invalid", Assert.Single(Click(form, "initBtn")));
                Assert.False(Find<Button>(form, "takeFrameBtn").Enabled);
                Assert.True(Find<Button>(form, "initBtn").Enabled);
            }
        }

        [Fact]
        public void LoopTestReportsEachLoop()
        {
            Environment.SetEnvironmentVariable("LUCAM_CAMERAS", "2");
            using (var form = new TakeMultipecamfastFrame())
            {
                form.Show();
                Find<TextBox>(form, "RepeatTB").Text = "3";
                // the stand-in's open camera handles: the Loop Test closes those it opens
                var open = (System.Collections.IDictionary)typeof(Lumenera.USB.api).GetField("taken", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                int opened = open.Count;
                // The report's first line is the loop count, then one line per loop.
                // RemoveEmptyEntries drops blank entries such as one after a trailing newline, so
                // 3 loops give 4 entries.
                string[] report = Assert.Single(Click(form, "LoopTestBtn")).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(4, report.Length);
                Assert.Equal("3", report[0]);
                Assert.Equal(opened, open.Count);
                for (int i = 1; i <= 3; i++)
                {
                    Assert.StartsWith(i + "- took ", report[i]);
                    // The stub sleeps for the largest Exposure in milliseconds before filling the
                    // buffers, so with the default exposure of 15 each loop's duration, parsed
                    // from after "i- took ", is at least 15 ms.
                    Assert.True(TimeSpan.Parse(report[i].Substring((i + "- took ").Length)) >= TimeSpan.FromMilliseconds(15));
                }
            }
        }

        [Fact]
        public void LoopTestWithoutCameraShowsTheError()
        {
            // With no cameras the stub's CameraOpen throws for index 1, and the Loop Test must
            // show this exact message, including its trailing space.
            Environment.SetEnvironmentVariable("LUCAM_CAMERAS", "0");
            using (var form = new TakeMultipecamfastFrame())
            {
                form.Show();
                Assert.Equal("Sorry cannot take Synchronous snapshot ", Assert.Single(Click(form, "LoopTestBtn")));
            }
        }
    }
}
