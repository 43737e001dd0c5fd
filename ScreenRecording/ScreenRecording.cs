/*
 * Records one screen through an ActiveX capture control into a temporary file, then lets the user
 * save it. SetAudioDevice stores a device index that StartRecording later applies. StartRecording
 * sets the capture area to the given screen's bounds and starts capture. StopRecording stops it,
 * asks for a destination, moves or copies the temporary file there, records the chosen path
 * through StoreData and raises CommandEvent. The recording flag gates both start and stop, so
 * repeated calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Lorvator.WizTeach.Logging;
using Lorvator.WizTeach.StorageRecords;

namespace Lorvator.ScreenRecording
{
    public class ScreenRecording : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private AxSCREEN2VIDEOLib.AxScreen2Video axScreen2Video1;
        /// <summary>
        /// Receives the final saved path after a successful move or copy in StopRecording.
        /// </summary>
        StoreData sd = new StoreData();
        public delegate void CommandEventHandler(object sender, string e);
        /// <summary>
        /// Listeners get "error" when capture fails to start and "refresh" after a recording is
        /// saved and stored.
        /// </summary>
        public event CommandEventHandler CommandEvent;
        /// <summary>
        /// Holds the index from FindDevice; it stays 0 if SetAudioDevice was never called, and
        /// keeps its old value if a lookup fails.
        /// </summary>
        short myAudioDevice;

        /// <summary>
        /// Becomes true only when the control's Start succeeds, and is cleared by StopRecording.
        /// </summary>
        bool recording = false;
        /// <summary>
        /// Temporary path of the current capture, set in StartRecording and reused by StopRecording
        /// to move, copy or delete it.
        /// </summary>
        private string saveVideo;

        public ScreenRecording()
        {
            try
            {
                // A failure here is logged rather than rethrown, so the form is still constructed.
                InitializeComponent();
            }
            catch (Exception w)
            {
                string errormsg = "Error SR:101: " + w.ToString();
                string errormsg1 = "Error SR:101: " + w.Message;
                Trace.WriteLine(errormsg1, errormsg, true);
            }
        }

        protected virtual void OnCommandEvent(string e)
        {
            CommandEvent?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenRecording));
            this.axScreen2Video1 = new AxSCREEN2VIDEOLib.AxScreen2Video();
            ((System.ComponentModel.ISupportInitialize)(this.axScreen2Video1)).BeginInit();
            this.SuspendLayout();
            // 
            // axScreen2Video1
            // 
            this.axScreen2Video1.Enabled = true;
            this.axScreen2Video1.Location = new System.Drawing.Point(87, 47);
            this.axScreen2Video1.Name = "axScreen2Video1";
            this.axScreen2Video1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axScreen2Video1.OcxState")));
            this.axScreen2Video1.Size = new System.Drawing.Size(100, 50);
            this.axScreen2Video1.TabIndex = 0;
            // 
            // ScreenRecording
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Controls.Add(this.axScreen2Video1);
            this.Name = "ScreenRecording";
            this.Text = "ScreenRecording1";
            ((System.ComponentModel.ISupportInitialize)(this.axScreen2Video1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public void SetAudioDevice(string pAudioDevice)
        {
            try
            {
                // The name is cut to its first 31 characters, e.g. a 40-character name passes
                // characters 0 to 30, while a 10-character name passes whole; a null name throws
                // and is logged below.
                myAudioDevice = this.axScreen2Video1.AudioDevices.FindDevice(pAudioDevice.Substring(0, Math.Min(31, pAudioDevice.Length)));
            }
            catch (Exception w)
            {
                string errormsg = "Error SR:111: " + w.ToString();
                string errormsg1 = "Error SR:111: " + w.Message;
                Trace.WriteLine(errormsg1, errormsg, true);
                // myAudioDevice still holds its previous value here, which is what gets logged.
                Trace.WriteLine("Problem Selecting Audio Device: " + myAudioDevice);
            }
        }

        public void StartRecording(Screen CurrentScreen)
        {
            if (!recording)
            {
                // The current tick count makes each capture's temporary name distinct between
                // calls.
                saveVideo = Path.Combine(Path.GetTempPath(), "LorvatorVC_" + DateTime.Now.Ticks) + ".avi";

                axScreen2Video1.OutputType = SCREEN2VIDEOLib.MYOUTPUT.MO_FLV;
                axScreen2Video1.FLVVideoBitrate = 1756000;
                axScreen2Video1.FLVAudioBitrate = 48000;
                axScreen2Video1.FLVAudioSampleRate = 22050; // 22.050 kHz

                // Output size equals the capture size, e.g. a 1920 by 1080 screen gives a 1920 by
                // 1080 video.
                axScreen2Video1.FLVOutputWidth = (short)CurrentScreen.Bounds.Width;
                axScreen2Video1.FLVOutputHeight = (short)CurrentScreen.Bounds.Height;
                axScreen2Video1.FileName = saveVideo;

                axScreen2Video1.FPS = 15;
                // Bounds are in virtual-desktop coordinates, so a monitor placed left of the
                // primary one gives a negative X.
                axScreen2Video1.CaptureLeft = (short)CurrentScreen.Bounds.X;
                axScreen2Video1.CaptureTop = (short)CurrentScreen.Bounds.Y;
                axScreen2Video1.CaptureWidth = (short)CurrentScreen.Bounds.Width;
                axScreen2Video1.CaptureHeight = (short)CurrentScreen.Bounds.Height;
                axScreen2Video1.CaptureCursor = true; // draw cursor
                // An audio setting failure is logged and capture still starts.
                try
                {
                    axScreen2Video1.AudioDevice = myAudioDevice;
                    axScreen2Video1.AudioInputPin = 0;
                }
                catch (Exception w)
                {
                    string errormsg = "Error SR:112: " + w.ToString();
                    string errormsg1 = "Error SR:112: " + w.Message;
                    Trace.WriteLine(errormsg1, errormsg, true);
                }
                bool iStart = axScreen2Video1.Start();
                if (iStart == false)
                {
                    MessageBox.Show("Cannot screen record,file opening or video/audio compressor not correct");
                    OnCommandEvent("error");
                }

                // A failed start leaves the flag false, so StartRecording can be retried and
                // StopRecording does nothing.
                recording = iStart;
            }
        }

        public void StopRecording()
        {
            if (recording)
            {
                this.axScreen2Video1.Stop();
                // Cleared right after stopping, so a later call skips the save flow whatever the
                // dialog outcome.
                recording = false;

                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                saveDialog.Filter = "WizTeach Video (*.qwv)|*.qwv|Flash Video (*.flv)|*.flv";

                // OK saves the recording; any other result deletes the temporary file.
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    // try to move the file instead of copy because the copy will take forever
                    FileInfo fileInfo = new FileInfo(saveVideo);
                    try
                    {
                        // A move is tried first; on failure the file is copied with overwrite
                        // instead.
                        fileInfo.MoveTo(saveDialog.FileName);
                    }
                    catch (Exception w)
                    {
                        string errormsg = "Error SR:113: " + w.ToString();
                        string errormsg1 = "Error SR:113: " + w.Message;
                        Trace.WriteLine(errormsg1, errormsg, false);

                        try
                        {
                            fileInfo.CopyTo(saveDialog.FileName, true);
                        }
                        catch (Exception x)
                        {
                            // the recording stays in its temporary file
                            string errormsg7 = "Error SR:117: " + x.ToString();
                            string errormsg8 = "Error SR:117: " + x.Message;
                            Trace.WriteLine(errormsg8, errormsg7, true);
                            // Returning here skips both Store and the "refresh" event.
                            return;
                        }

                        // the source might be locked, try to clear it.
                        try
                        {
                            // After a successful copy the temporary source is removed; errors are
                            // only logged.
                            fileInfo.Delete();
                        }
                        catch (Exception y)
                        {
                            string errormsg2 = "Error SR:114: " + y.ToString();
                            string errormsg3 = "Error SR:114: " + y.Message;
                            Trace.WriteLine(errormsg3, errormsg2, false);
                        }

                        fileInfo = null; // release the file
                        try
                        {
                            // A second removal attempt by path, after the FileInfo reference is
                            // dropped.
                            File.Delete(saveVideo);
                        }
                        catch (Exception z)
                        {
                            string errormsg5 = "Error SR:115: " + z.ToString();
                            string errormsg6 = "Error SR:115: " + z.Message;
                            Trace.WriteLine(errormsg6, errormsg5, false);
                        }
                    }
                    // Reached after either a successful move or a successful copy.
                    sd.Store(saveDialog.FileName);
                    OnCommandEvent("refresh");
                }
                else // in case user don't want with specified name and close the dialog
                {
                    try
                    {
                        File.Delete(saveVideo);
                    }
                    catch (Exception w)
                    {
                        string errormsg = "Error SR:116: " + w.ToString();
                        string errormsg1 = "Error SR:116: " + w.Message;
                        Trace.WriteLine(errormsg1, errormsg, true);
                    }
                }
            }
        }
    }
}
