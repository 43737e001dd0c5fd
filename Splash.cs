/*
 * Shows a borderless, topmost 500x300 splash window with a background image and the main
 * executable's file version, then fades it out and closes it. The constructor fills in the version
 * text, and the Load handler starts a timer. The timer holds for 3.5 seconds, then lowers opacity
 * by 0.05 every 20 ms until it closes the form, which ends the ShowDialog that displayed it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Lorvator.WizTeach.Logging;
using Trace = Lorvator.WizTeach.Logging.Trace;

namespace Lorvator.WizTeach
{
    public class Splash : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox txtVersion;
        private Timer aTimer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the disabled, borderless version box near the bottom-right corner of the 500x300
        /// client area and wires Load to start the fade timer.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtVersion
            // 
            this.txtVersion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.txtVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtVersion.Enabled = false;
            this.txtVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVersion.Location = new System.Drawing.Point(397, 284);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(100, 13);
            this.txtVersion.TabIndex = 0;
            this.txtVersion.Text = "Version 3.0";
            this.txtVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Splash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Lorvator.WizTeach.Properties.Resources.Splash;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Controls.Add(this.txtVersion);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "Splash";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Splash";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Splash_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public Splash()
        {
            InitializeComponent();

            try
            {
                this.StartPosition = FormStartPosition.CenterScreen;
                // Replaces the default "Version 3.0" text with the executable's FileVersion; on
                // failure the error is logged and the default text stays.
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(Application.StartupPath, "Lorvator.WizTeach.Main.exe"));
                this.txtVersion.Text = fileVersionInfo.FileVersion.ToString();
            }
            catch (Exception excp)
            {
                String sTrace = "Error SplashVersion: " + excp.ToString();
                String sError = "Error SplashVersion: " + excp.Message;

                Trace.WriteLine(sError, sTrace, false);
            }
        }

        private void Splash_Load(object sender, EventArgs e)
        {
            aTimer = new System.Windows.Forms.Timer();
            aTimer.Tick += new EventHandler(aTimer_Tick);
            // The first tick comes after a 3500 ms hold, and the tick handler then shortens the
            // interval to 20 ms.
            aTimer.Interval = 3500;
            aTimer.Enabled = true;
        }

        private void aTimer_Tick(object sender, EventArgs e)
        {
            // Starting from full opacity, each tick removes 0.05, so the fade takes roughly twenty
            // ticks of 20 ms before the form closes.
            aTimer.Interval = 20;
            if (this.Opacity > 0.05)
            {
                this.Opacity -= 0.05;
                return;
            }
            aTimer.Enabled = false;
            // Closing ends ShowDialog in API.SplashForm, which lets that thread and the Join in
            // OpenForm finish.
            this.Close();
        }


    }
}
