/*
 * A small modal-style form that draws a progress bar by widening a filled picture box across a
 * fixed 374-pixel track in proportion to a step count. The constructor fixes the step size and
 * picks a localized caption. The caption comes from a langRef entry in a per-user settings file if
 * one exists, otherwise from the current UI culture. Callers then drive the form with Label and
 * Value. Value pumps the message loop, so the bar repaints while the caller's work keeps the UI
 * thread busy. Key presses and mouse clicks on the form are passed on through ProgressBarEvent as
 * the strings "KeyPressed" or "MouseClicked".
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Globalization;

namespace Lorvator.WizTeach.FlashBox
{
    public partial class frmProgressBar : Form
    {
        public delegate void ProgressBarHandler(object sender, string e);
        public event ProgressBarHandler ProgressBarEvent;
        
        /// <summary>
        /// Fill width in pixels at full progress; also the divisor for the percentage shown in
        /// lblPerc.
        /// </summary>
        double MaxWidth=374;
        /// <summary>
        /// Pixels added per unit passed to Value, derived from pMax in the constructor.
        /// </summary>
        double perBlockPixel=0;
 
        double CurrentWidth = 0;


        public frmProgressBar(int pMax)
        {
            InitializeComponent();

            // For example, pMax 10 gives 37.4 pixels per step.
            perBlockPixel = MaxWidth / pMax;
            CurrentWidth = 0;
            pictureBox2.Width = (int)CurrentWidth;

            // The fill image comes from an embedded resource; the designer sets StretchImage, so
            // it stretches to whatever width Value sets.
            pictureBox2.Image=new Bitmap (Assembly.GetExecutingAssembly().GetManifestResourceStream("Lorvator.WizTeach.FlashBox.Resources.progressBar.png"));

            string settingsFile=Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData),@"Lorvator\WizTeach\Settings.xml");

            string localizationLanguage = "en";

            if (File.Exists(settingsFile))
            {
                XmlDocument Doc = new XmlDocument();
                Doc.XmlResolver = null;
                Doc.Load(settingsFile);

                XmlNode rootelement = Doc.DocumentElement;
                // The first langRef element at any depth under the root supplies the language
                // code.
                XmlNode langRef = rootelement.SelectSingleNode("descendant::langRef");

                localizationLanguage = langRef.InnerText;
            }
            else {

                try
                {
                    // Falls back to the UI culture's two-letter code, or "en" if reading it
                    // throws.
                    localizationLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                }
                catch {

                    localizationLanguage = "en";
                }


            }

            // Codes containing an underscore such as pt_BR or zh_CN can only come from the
            // settings file, since the culture path yields plain ISO letters; any unmatched code
            // keeps the designer caption "Please wait..".
            switch (localizationLanguage)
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
            }

            
        }



        private void frmProgressBar_Load(object sender, EventArgs e)
        {
            // Clears the designer placeholder "..." so no percentage shows before the first Value
            // call.
            lblPerc.Text = "";
        }

        public void Label(string pValue)
        {
            label1.Text = pValue;
            // Update repaints the label at once instead of waiting for the message loop.
            label1.Update();
        }

        public void Value(int pValue)
        {
            // With pMax 10 and pValue 4: width 149.6, truncated to 149 pixels; the percentage uses
            // the unrounded 149.6, giving 149.6*100/374 = 40, shown as "40%". There is no
            // clamping, so values above pMax widen the bar past 374 and show over 100%.
            CurrentWidth = pValue * perBlockPixel;

            pictureBox2.Width = (int)CurrentWidth;
            pictureBox2.Invalidate();

            double per = (CurrentWidth * 100) / MaxWidth;

            lblPerc.Text = Math.Round(per,0).ToString() + "%";
            lblPerc.Update();

            // Processes pending messages so paint, key and click events run during the caller's
            // loop.
            Application.DoEvents();
        }
        protected virtual void OnProgressBarEvent(string e) {

            
            // Raises the event only when a handler is attached.
            if (ProgressBarEvent != null)
            {
                ProgressBarEvent(this, e);
            }
        }
        private void frmProgressBar_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key press on the form is reported as "KeyPressed".
            OnProgressBarEvent("KeyPressed");

        }

        private void frmProgressBar_MouseClick(object sender, MouseEventArgs e)
        {
            // Any mouse click on the form is reported as "MouseClicked".
            OnProgressBarEvent("MouseClicked");

        }

    }
}
