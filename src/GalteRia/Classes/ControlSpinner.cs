/*
 * Shows a busy animation on a WinForms control: Start disables the control and launches a
 * background thread that paints the next of twelve spinner frames, plus optional text, straight
 * onto the control's surface. Stop aborts that thread, re-enables the control and invalidates it
 * so normal painting covers the last frame. SetText changes the label while spinning through the
 * shared text field.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using GalteRia.Images;

namespace GalteRia.Classes
{
        public class ControlSpinner
        {
            private Control ctr;
            private Thread longTaskThread;
            private int spinIndex = 0;
            private string text = "";

            public ControlSpinner(Control ctr)
            {
                this.ctr = ctr;
            }

            public void Start()
            {
                Start("");
            }

            public void SetText(string text)
            {
                this.text = text;
            }

            public void Start(String text)
            {
                // Only one spin thread is kept; any earlier one is aborted before the field is
                // replaced.
                if (longTaskThread != null) longTaskThread.Abort();

                this.text = text;

                longTaskThread = new Thread(new ThreadStart(spinMe));

                if (ctr != null)
                    ctr.Enabled = false;

                if (longTaskThread != null)
                    longTaskThread.Start();
            }

            public void Stop()
            {
                if (longTaskThread != null) 
                    longTaskThread.Abort();

                if (ctr != null)
                    ctr.Enabled = true;

                Thread.Sleep(150);

                if (ctr != null && !ctr.Disposing && !ctr.IsDisposed)
                    ctr.Invalidate();
            }


            private void spinMe()
            {
                String previousText = "";
                // Loops until the field's thread is aborting or aborted, or the control is null or
                // disposing.
                while (longTaskThread != null && longTaskThread.ThreadState != ThreadState.AbortRequested && longTaskThread.ThreadState != ThreadState.Aborted && ctr != null && !ctr.Disposing && !ctr.IsDisposed)
                {
                    try
                    {
                        Image img = (Image)SpinnerResource.ResourceManager.GetObject("spinner_" + spinIndex.ToString());
                        Graphics gr = ctr.CreateGraphics();
                        if (previousText != text)
                        {
                            // On a text change, invalidates a 300×300 area starting 10 px right of
                            // the image's right edge at mid-height, erasing the old text.
                            ctr.Invalidate(new Rectangle((ctr.Width / 2) + (img.Width / 2) + 10, (ctr.Height / 2), 300, 300), false);
                            previousText = text;
                        }
                        // For a 400×200 control and a 32×32 frame, the image lands at (184, 84)
                        // and text starts at (226, 100).
                        gr.DrawImage(img, (ctr.Width / 2) - (img.Width / 2), (ctr.Height / 2) - (img.Height / 2));
                        if (text != "")
                            using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
                                gr.DrawString(text, font, Brushes.DarkGray, (ctr.Width / 2) + (img.Width / 2) + 10, (ctr.Height / 2));
                        gr.Dispose();
                        img.Dispose();
                        spinIndex++;
                        if (spinIndex > 11)
                            spinIndex = 0;

                        // Waits up to 150 ms per frame in 15 ms slices, rechecking abort and
                        // disposal between slices.
                        for (int i = 0; i < 10 && longTaskThread.ThreadState != ThreadState.AbortRequested && longTaskThread.ThreadState != ThreadState.Aborted && ctr != null && !ctr.IsDisposed && !ctr.Disposing; i++)
                            Thread.Sleep(15);
                    }
                    catch
                    {
                        // Any drawing failure ends the spinner and clears the thread field, unless
                        // a new spin thread has taken it.
                        Thread.Sleep(500);
                        if (longTaskThread == Thread.CurrentThread)
                            longTaskThread = null;
                        return;
                    }
                }

                // Clears the field only if it still holds this thread, leaving a newer spin thread
                // in place.
                if (longTaskThread == Thread.CurrentThread)
                    longTaskThread = null;
            }

        }
}
