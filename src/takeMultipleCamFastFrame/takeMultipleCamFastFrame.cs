/*
 * Takes synchronized snapshots from every connected camera through a form with three staged
 * buttons and a separate timing test. Init reads the pass count and exposure, opens each camera
 * found, and builds one snapshot settings entry per camera plus one raw and one RGB buffer per
 * camera per pass. It then enables synchronous snapshots. Take Frames fires one trigger per pass
 * into the shared raw buffers, and Display Frames converts each raw frame to RGB, shows it in its
 * own window and closes the cameras. The buttons enforce that order by enabling the next step and
 * disabling the earlier ones. Loop Test works only on its own locals, timing repeated synchronous
 * captures and handing the durations to ReportLoopTest.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using Lumenera.USB;

namespace takesnapshot
{
    public partial class TakeMultipecamfastFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Camera handles indexed from 0, where camera i is opened as number i + 1. Init fills
        /// every entry and Display Frames closes every entry.
        /// </summary>
        private IntPtr[] hcam;
        private int nbCamera;
        /// <summary>
        /// Index of the camera being shown by Display Frames. It is reset to 0 before each pass and
        /// again before the cameras are closed.
        /// </summary>
        private int counter;
        /// <summary>
        /// Pass count read from RepeatTB in Init. It sizes the outer level of pdata, pBmp and bt
        /// and drives the trigger and display loops.
        /// </summary>
        private int nbLoop = 1;
        private dll.LucamFrameFormat[] frame;
        private dll.LucamSnapshot[] snap;
        private dll.LucamConversion conversion;
        /// <summary>
        /// Pixel count per camera after subsampling: one byte per pixel in the raw buffer and three
        /// in the RGB buffer.
        /// </summary>
        private int[] imageSize;
        /// <summary>
        /// Raw frames indexed [pass][camera], handed whole to each SoftTrigger in Take Frames.
        /// </summary>
        private byte[][][] pdata;
        /// <summary>
        /// RGB24 output of the conversion, indexed like pdata and three times its size.
        /// </summary>
        private byte[][][] pBmp;
        private Bitmap[][] bt;
        private BitmapData btData;
        /// <summary>
        /// Handle returned by EnableSynchronousSnapshots in Init and passed to every SoftTrigger.
        /// </summary>
        private int syncHandle;

        public TakeMultipecamfastFrame()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // At start only Init is usable. The other two steps stay disabled until Init runs.
            takeFrameBtn.Enabled = false;
            takeFrameBtn.BackColor = System.Drawing.Color.Red;
            displayBtn.Enabled = false;
            displayBtn.BackColor = System.Drawing.Color.Red;
            RepeatTB.Text = "1";
        }

        private void initBtn_Click(object sender, EventArgs e)
        {
            // Non-numeric text makes Convert.ToInt32 throw before the range check. Zero or a
            // negative count is rejected with a message and nothing else changes.
            nbLoop = System.Convert.ToInt32(RepeatTB.Text);
            if (nbLoop < 1)
            {
                System.Windows.Forms.MessageBox.Show("The number of loop is invalid, this number need to be 1 or higher");
                return;
            }
            // When no camera is found the arrays are not created, yet the button changes below
            // still run.
            nbCamera = dll.LucamNumCameras();
            if (nbCamera > 0)
            {
                hcam = new IntPtr[nbCamera];
                frame = new dll.LucamFrameFormat[nbCamera];
                snap = new dll.LucamSnapshot[nbCamera];
                // The outer level is per pass and the inner level per camera, so pass 2 of camera
                // 0 lives at [1][0].
                pdata = new byte[nbLoop][][];
                pBmp = new byte[nbLoop][][];
                bt = new Bitmap[nbLoop][];
                imageSize = new int[nbCamera];
          
                for (int loop = 0; loop < nbLoop; loop++)
                {
                    pdata[loop] = new byte[nbCamera][];
                    pBmp[loop] = new byte[nbCamera][];
                    bt[loop] = new Bitmap[nbCamera];
                }
                // Each snapshot entry copies the camera's current frame format field by field.
                // Captures therefore use whatever size, subsampling and pixel format the camera
                // already has, with the exposure taken from ExposureTB.
                for (int cam = 0; cam < nbCamera; cam++)
                {
                    //open a camera and store into camera array
                    hcam[cam] = api.CameraOpen(cam + 1);
                    // Set the Frame Format
                    frame[cam] = api.GetFormat(hcam[cam]);
                    snap[cam].Exposure = Convert.ToSingle(ExposureTB.Text);
                    snap[cam].ExposureDelay = 0.0f;
                    snap[cam].flReserved1 = 0.0f;
                    snap[cam].flReserved2 = 0.0f;
                    snap[cam].Format.BinningX = frame[cam].BinningX;
                    snap[cam].Format.BinningY = frame[cam].BinningY;
                    snap[cam].Format.FlagsX = frame[cam].FlagsX;
                    snap[cam].Format.FlagsY = frame[cam].FlagsY;
                    snap[cam].Format.Height = frame[cam].Height;
                    snap[cam].Format.PixelFormat = frame[cam].PixelFormat;
                    snap[cam].Format.Size = frame[cam].Size;
                    snap[cam].Format.SubSampleX = frame[cam].SubSampleX;
                    snap[cam].Format.SubSampleY = frame[cam].SubSampleY;
                    snap[cam].Format.Width = frame[cam].Width;
                    snap[cam].Format.X = frame[cam].X;
                    snap[cam].Format.Y = frame[cam].Y;
                    // Gain is 2.9 here, while the Loop Test uses 1.0. The four color gains are 1.0
                    // in both.
                    snap[cam].Gain = 2.9f;
                    snap[cam].GainBlue = 1.0f;
                    snap[cam].GainGrn1 = 1.0f;
                    snap[cam].GainGrn2 = 1.0f;
                    snap[cam].GainRed = 1.0f;
                    snap[cam].ShutterType = dll.LucamShutterType.TYPE_I__GLOBAL_SHUTTER;
                    snap[cam].StrobeDelay = 0.0f;
                    snap[cam].StrobeFlags = 0;
                    snap[cam].Timeout = 5000.0f;
                    snap[cam].UseHwTrigger = false;
                    // This uses integer division: 1280 / 2 by 1024 / 2 gives 640 × 512 = 327,680
                    // pixels.
                    imageSize[cam] = (snap[cam].Format.Width / snap[cam].Format.SubSampleX) *
                        (snap[cam].Format.Height / snap[cam].Format.SubSampleY);
                }//end for nbCam

                for (int loop = 0; loop < nbLoop; loop++)
                {
                    for (int cam = 0; cam < nbCamera; cam++)
                    {
                        pdata[loop][cam] = new byte[imageSize[cam]];
                        // For that example the RGB buffer holds 327,680 × 3 = 983,040 bytes.
                        pBmp[loop][cam] = new byte[imageSize[cam] * 3];
                    }
                }
                // This must follow the camera loop, because it takes the filled hcam and snap
                // arrays for all cameras at once.
                syncHandle = api.EnableSynchronousSnapshots(nbCamera, hcam, snap);
            }//end if nbCamera
            // Init stays locked until Display Frames re-enables it. RepeatTB is frozen so that
            // nbLoop keeps matching the buffer sizes.
            initBtn.BackColor = System.Drawing.Color.Red;
            initBtn.Enabled = false;
            takeFrameBtn.BackColor = System.Drawing.Color.Green;
            takeFrameBtn.Enabled = true;
            RepeatTB.Enabled = false;
        }

        private void takeFrameBtn_Click(object sender, EventArgs e)
        {
            try
            {
                //Soft Trigger 
                for (int loop = 0; loop < nbLoop; loop++)  
                {
                    // A new SoftTrigger is made for each pass with the sync handle and the whole
                    // pdata array. Its Ntrigger is set to the pass number counted from 1, and the
                    // object is disposed before the next pass.
                    SoftTrigger LiveST = new SoftTrigger(syncHandle, pdata); 

                    LiveST.Ntrigger = loop + 1;
                
                    LiveST.Dispose(); 
                }  
            }
            catch
            {
                // An exception in any pass ends the remaining passes, and the button changes below
                // still run.
                System.Windows.Forms.MessageBox.Show("Sorry cannot take Synchronous snapshot ");
            }
            displayBtn.BackColor = System.Drawing.Color.Green;
            displayBtn.Enabled = true;
            // Take Frames stays enabled, shown yellow, so the capture can be repeated into the
            // same buffers before displaying.
            takeFrameBtn.BackColor = System.Drawing.Color.Yellow;
        }

        private void displayBtn_Click(object sender, EventArgs e)
        {
            // The buttons are reset first, so the next round has to start again from Init.
            displayBtn.Enabled = false;
            displayBtn.BackColor = System.Drawing.Color.Red;
            takeFrameBtn.BackColor = System.Drawing.Color.Red;
            takeFrameBtn.Enabled = false;
            initBtn.Enabled = true;
            initBtn.BackColor = System.Drawing.Color.Green;
            RepeatTB.Enabled = true;
            for (int loop = 0; loop < nbLoop; loop++)
            {
            counter = 0;
            while (counter < nbCamera)
            {
                // One 320 × 240 picture window opens per camera per pass, so 2 passes with 3
                // cameras open six windows.
                picture p1 = new picture();
                p1.Text = "Camera #" + (counter + 1) + "at " + DateTime.Now.ToUniversalTime();
                p1.Width = 320;
                p1.Height = 240;
                // The conversion settings are rebuilt on each iteration with the 2×2 demosaic
                // method and the per-unit calibration matrix.
                conversion = new dll.LucamConversion
                    (dll.LucamDemosaicMethod.METHOD_2X2__FOR_NG_CAM,
                     dll.LucamCorrectionMatrix.FORMAT_MATRIX__CALIBRATE_PER_UNIT);
                // Writes the RGB24 result for this pass and camera into pBmp, using the same
                // subsampled width and height that sized imageSize.
                dll.LucamConvertFrameToRgb24(hcam[counter], pBmp[loop][counter], pdata[loop][counter],
                    frame[counter].Width / frame[counter].SubSampleX, 
                    frame[counter].Height / frame[counter].SubSampleY, 
                    frame[counter].PixelFormat, ref conversion);

                bt[loop][counter] = new Bitmap(frame[counter].Width / frame[counter].SubSampleX, frame[counter].Height / frame[counter].SubSampleY, PixelFormat.Format24bppRgb);
                btData = new BitmapData();
                Rectangle rect = new Rectangle(0, 0, frame[counter].Width / frame[counter].SubSampleX, frame[counter].Height / frame[counter].SubSampleY);
                // Locks the whole bitmap so the RGB bytes can be copied straight into its pixel
                // memory.
                btData = bt[loop][counter].LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb, btData);
                // Copies imageSize × 3 bytes back to back from Scan0. This matches the bitmap's
                // rows only when width × 3 is a multiple of four, as 640 × 3 = 1920 is.
                Marshal.Copy(pBmp[loop][counter], 0, btData.Scan0, imageSize[counter] * 3);
                bt[loop][counter].UnlockBits(btData);

                // Rotate180FlipX has the same net effect as a vertical flip, mirroring the image
                // top to bottom.
                bt[loop][counter].RotateFlip(RotateFlipType.Rotate180FlipX);
                this.Text = "Snapshot";

                // The bitmap stays referenced both by bt and by the window after this point.
                p1.BackgroundImage = bt[loop][counter];
                p1.Show();

                counter += 1;
            }
            }//end for loop
            // Each camera is closed only after all windows are shown, so a new capture needs Init
            // again to reopen them.
            counter = 0;

            while (counter < nbCamera)
            {
                api.CameraClose(hcam[counter]);
                counter += 1;
            }
        }

        private void RepeatTB_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads the current pass count and exposure, opens the cameras again, and times each call
        /// to TakeSynchronousSnapshots.
        /// </summary>
        private void LoopTestBtn_Click(object sender, EventArgs e)
        {
            DateTime totalTimeBegining = DateTime.Now;
            DateTime oneLoopBegining = DateTime.Now;
            DateTime oneLoopEnding;
            DateTime totalTimeEnding;
            TimeSpan [] iteration;
            TimeSpan TotalTime;
            // A value minus itself is zero, so each stored iteration time is the raw elapsed time.
            TimeSpan oneLoopTime = (oneLoopBegining - oneLoopBegining);
            // the Loop Test opens its own cameras and buffers: what Init and Take Frames set stays for Display Frames
            int nbLoop, nbCamera, syncHandle = 0;
            IntPtr[] hcam = null;
            dll.LucamFrameFormat[] frame;
            dll.LucamSnapshot[] snap;
            byte[][][] pdata = null, pBmp;
            Bitmap[][] bt;
            int[] imageSize;

            nbLoop = System.Convert.ToInt32(RepeatTB.Text);
            if (nbLoop < 1)
            {
                System.Windows.Forms.MessageBox.Show("The number of loop is invalid, this number need to be 1 or higher");
                return;
            }
            // Holds one duration per pass, passed along with the total to the report form.
            iteration = new TimeSpan[nbLoop];
            nbCamera = dll.LucamNumCameras();
            if (nbCamera > 0)
            {
                hcam = new IntPtr[nbCamera];
                frame = new dll.LucamFrameFormat[nbCamera];
                snap = new dll.LucamSnapshot[nbCamera];
                // Only one set of buffers is built, so every pass overwrites the same pdata[0]
                // frames.
                pdata = new byte[1][][];
                pBmp = new byte[1][][];
                bt = new Bitmap[1][];
                imageSize = new int[nbCamera];

                pdata[0] = new byte[nbCamera][];
                pBmp[0] = new byte[nbCamera][];
 
                for (int cam = 0; cam < nbCamera; cam++)
                {
                    //open a camera and store into camera array
                    hcam[cam] = api.CameraOpen(cam + 1);
                    // Set the Frame Format
                    frame[cam] = api.GetFormat(hcam[cam]);
                    
                    snap[cam].Exposure = Convert.ToSingle(ExposureTB.Text);
                    snap[cam].ExposureDelay = 0.0f;
                    snap[cam].flReserved1 = 0.0f;
                    snap[cam].flReserved2 = 0.0f;
                    snap[cam].Format.BinningX = frame[cam].BinningX;
                    snap[cam].Format.BinningY = frame[cam].BinningY;
                    snap[cam].Format.FlagsX = frame[cam].FlagsX;
                    snap[cam].Format.FlagsY = frame[cam].FlagsY;
                    snap[cam].Format.Height = frame[cam].Height;
                    snap[cam].Format.PixelFormat = frame[cam].PixelFormat;
                    snap[cam].Format.Size = frame[cam].Size;
                    snap[cam].Format.SubSampleX = frame[cam].SubSampleX;
                    snap[cam].Format.SubSampleY = frame[cam].SubSampleY;
                    snap[cam].Format.Width = frame[cam].Width;
                    snap[cam].Format.X = frame[cam].X;
                    snap[cam].Format.Y = frame[cam].Y;
                    snap[cam].Gain = 1.0f;
                    snap[cam].GainBlue = 1.0f;
                    snap[cam].GainGrn1 = 1.0f;
                    snap[cam].GainGrn2 = 1.0f;
                    snap[cam].GainRed = 1.0f;
                    snap[cam].ShutterType = dll.LucamShutterType.TYPE_I__GLOBAL_SHUTTER;
                    snap[cam].StrobeDelay = 0.0f;
                    snap[cam].StrobeFlags = 0;
                    snap[cam].Timeout = 5000.0f;
                    snap[cam].UseHwTrigger = false;
                    imageSize[cam] = (snap[cam].Format.Width / snap[cam].Format.SubSampleX) *
                        (snap[cam].Format.Height / snap[cam].Format.SubSampleY);
                }//end for nbCam

                for (int cam = 0; cam < nbCamera; cam++)
                {
                    pdata[0][cam] = new byte[imageSize[cam]];
                    pBmp[0][cam] = new byte[imageSize[cam] * 3];
                }
                syncHandle = api.EnableSynchronousSnapshots(nbCamera, hcam, snap);
            }//end if nbCamera
            //begin calculation of time to proceed with all requested loop 
            try
            {
                // Value starts at 1 and grows by 1 per pass, and Increment stops at Maximum. With
                // 3 passes it reaches 3 after two passes and stays there.
                toolStripProgressBar1.Minimum = 0;
                toolStripProgressBar1.Maximum = nbLoop;
                toolStripProgressBar1.Value = 1;
                toolStripProgressBar1.Visible = true;
                toolStripProgressBar1.Style = ProgressBarStyle.Continuous;
                
                // The total is restarted here so the camera opening and buffer setup above are not
                // counted.
                totalTimeBegining = DateTime.Now;
                for (int loop = 0; loop < nbLoop; loop++)  
                {
                    oneLoopBegining = DateTime.Now;
                    // With no camera found, pdata is null here, so the indexing throws and the
                    // catch below handles it.
                    api.TakeSynchronousSnapshots(syncHandle, pdata[0]);
                    oneLoopEnding = DateTime.Now;
                    // For example, a capture that starts at 10:00:00.000 and ends at 10:00:00.120
                    // stores 120 ms.
                    iteration[loop] =  (oneLoopEnding - oneLoopBegining) - oneLoopTime;
                    toolStripProgressBar1.Increment(1);
                }
                totalTimeEnding = DateTime.Now;
                TotalTime = (totalTimeEnding - totalTimeBegining);

                toolStripProgressBar1.Visible = false;
                // The report is shown modally, so the cleanup below waits until it is closed.
                ReportLoopTest rlt = new ReportLoopTest(ref TotalTime, ref iteration);
                rlt.ShowDialog();
                rlt.Dispose();
           }
            catch
            {
                // Returning here skips the DisableSynchronousSnapshots call and the camera closing
                // below.
                System.Windows.Forms.MessageBox.Show("Sorry cannot take Synchronous snapshot ");
                return;
            }

            try
            {
                // Ends the synchronous mode started above before the cameras are closed. A failure
                // is reported, and the closing loop still runs.
                api.DisableSynchronousSnapshots(syncHandle);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Error: Could not disable Synchronous snapshot mode.");
            }
            for (int cam = 0; cam < nbCamera; cam++)
            {
                api.CameraClose(hcam[cam]);
            }
        }
    }
}
