/*
 * A small topmost Windows Forms window that shows progress as a green strip and a rounded
 * percentage. The caller sets the number of steps in the constructor and then reports the finished
 * step count through Value. The constructor also reads a language code from a settings XML file
 * under local application data and picks a matching window title. Clicks and key presses on the
 * form are passed on as a string through ProgressBarEvent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using System.IO;

namespace Lorvator.WizTeach.Export
{
    public class frmProgressBar : Form
    {
        #region Events

        /// <summary>
        /// The string argument carries which input happened: "KeyPressed" or "MouseClicked".
        /// </summary>
        public delegate void ProgressBarHandler(object sender, string e);
        public event ProgressBarHandler ProgressBarEvent;

        protected virtual void OnProgressBarEvent(string e)
        {
            if (ProgressBarEvent != null)
            {
                ProgressBarEvent(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Full strip width in pixels; the moving picture box grows from 0 to this width inside the
        /// frame box.
        /// </summary>
        private double MaxWidth = 374;
        /// <summary>
        /// Pixels added per step, set once from the step count given to the constructor.
        /// </summary>
        private double perBlockPixel;
        private double CurrentWidth;

        private IContainer components = null;
        private Label label1;
        private Label lblPerc;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;

        public frmProgressBar(int pMax)
        {
            InitializeComponent();


            // With pMax = 4 each step is 374 / 4 = 93.5 pixels.
            perBlockPixel = MaxWidth / pMax;
            CurrentWidth = 0.0;
            pictureBox2.Width = (int)CurrentWidth;

            // The bitmap is owned by the form and released in Dispose.
            pictureBox2.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Lorvator.WizTeach.Export.Resources.progressBar.png"));


            #region Extracting language reference from the settings file according to the selected language
            // The settings file must exist and contain a langRef element; otherwise loading or the
            // lookup throws and the form is not built.
            String vFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Lorvator\WizTeach\Settings.xml");
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(vFileName);
            XmlNode xDocElmt = xDoc.DocumentElement;

            //Select the langRef element
            XmlNode node = xDocElmt.SelectSingleNode("descendant::langRef");
            // Only the title changes; a code not listed keeps the title set by
            // InitializeComponent.
            switch (node.InnerText)
            {

                case "en":
                    this.Text = "Please Wait...";
                    break;

                case "ar":
                    this.Text = "يرجى الانتظار...";
                    break;

                case "pt_BR":
                    this.Text = "Aguarde...";
                    break;

                case "bg":
                    this.Text = "Моля изчакайте...";
                    break;

                case "hr":
                    this.Text = "Molimo pričakajte...";
                    break;

                case "cs":
                    this.Text = "Vyčkejte prosím...";
                    break;

                case "da":
                    this.Text = "Vent lidt...";
                    break;

                case "nl":
                    this.Text = "Een ogenblik geduld...";
                    break;

                case "et":
                    this.Text = "Palun Oodake...";
                    break;

                case "fr":
                    this.Text = "Veuillez patienter...";
                    break;

                case "de":
                    this.Text = "Bitte warten...";
                    break;

                case "el":
                    this.Text = "Παρακαλώ Περιμένετε...";
                    break;

                case "hu":
                    this.Text = "Kérem, várjon...";
                    break;

                case "it":
                    this.Text = "Attendere...";
                    break;

                case "ja":
                    this.Text = "お待ちください...";
                    break;

                case "kk":
                    this.Text = "Күтіңіз...";
                    break;

                case "ko":
                    this.Text = "잠시만 기다려 주십시오...";
                    break;

                case "lv":
                    this.Text = "Lūdzu, uzgaidiet...";
                    break;

                case "es_MX":
                    this.Text = "Espere...";
                    break;

                case "no":
                    this.Text = "Vent litt...";
                    break;

                case "pl":
                    this.Text = "Czekaj...";
                    break;

                case "pt":
                    this.Text = "Aguarde...";
                    break;

                case "ro":
                    this.Text = "Vă rugăm aşteptaţi...";
                    break;

                case "ru":
                    this.Text = "Подождите...";
                    break;

                case "sl":
                    this.Text = "Prosimo Počakajte...";
                    break;

                case "zh_CN":
                    this.Text = "请稍等...";
                    break;

                case "es":
                    this.Text = "Por favor, espere...";
                    break;

                case "sv":
                    this.Text = "Vänta...";
                    break;

                case "th":
                    this.Text = "โปรดรอสักครู่...";
                    break;

                case "zh_TW":
                    this.Text = "請稍等...";
                    break;

                case "tk":
                    this.Text = "Garaşmagyňyzy haýyş edýäris...";
                    break;

                case "tr":
                    this.Text = "Lütfen Bekleyin...";
                    break;

                case "vi":
                    this.Text = "Xin hãy đợi...";
                    break;

                case "fi":
                    this.Text = "Odota...";
                    break;

                case "he":
                    this.Text = "נא המתן...";
                    break;

                default: break;
            }
            #endregion
        }

        private void frmProgressBar_Load(object sender, EventArgs e)
        {
            // Clears the designer placeholder so no text shows before the first Value call.
            this.lblPerc.Text = "";

        }

        /// <summary>
        /// Update repaints the label at once, since the caller may be busy on the UI thread.
        /// </summary>
        public void Label(string pValue)
        {
            label1.Text = pValue;
            label1.Update();
        }

        /// <summary>
        /// pValue is the count of finished steps, not a percentage; Value(pMax) fills the bar.
        /// </summary>
        public void Value(int pValue)
        {
            CurrentWidth = pValue * perBlockPixel;
            // The width is truncated, e.g. 93.5 becomes 93 pixels, while the percentage uses the
            // unrounded width.
            pictureBox2.Width = (int)CurrentWidth;
            pictureBox2.Invalidate();
            // Equals pValue / pMax * 100, e.g. step 1 of 4 gives 25 and shows "25%".
            double perc = (CurrentWidth * 100) / MaxWidth;

            lblPerc.Text = (Math.Round(perc, 0)).ToString() + "%";
            lblPerc.Update();
            // Lets the window repaint while the caller keeps working on the same thread.
            Application.DoEvents();
        }

        private void frmProgressBar_KeyPress(object sender, KeyPressEventArgs e)
        {

            OnProgressBarEvent("KeyPressed");
        }

        private void frmProgressBar_MouseClick(object sender, MouseEventArgs e)
        {

            OnProgressBarEvent("MouseClicked");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Releases the bitmap loaded in the constructor.
            if (disposing && pictureBox2.Image != null)
            {
                pictureBox2.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lblPerc = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "...";
            // 
            // lblPerc
            // 
            this.lblPerc.Location = new System.Drawing.Point(315, 10);
            this.lblPerc.Name = "lblPerc";
            this.lblPerc.Size = new System.Drawing.Size(66, 13);
            this.lblPerc.TabIndex = 4;
            this.lblPerc.Text = "...";
            this.lblPerc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Location = new System.Drawing.Point(8, 26);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(377, 23);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.WaitOnLoad = true;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.YellowGreen;
            this.pictureBox2.Location = new System.Drawing.Point(10, 28);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(134, 18);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 6;
            this.pictureBox2.TabStop = false;
            // 
            // frmProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 51);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.lblPerc);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProgressBar";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please wait..";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmProgressBar_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmProgressBar_MouseClick);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmProgressBar_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
