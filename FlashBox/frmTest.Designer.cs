namespace Lorvator.WizTeach.FlashBox
{
    partial class frmTest
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnQuit = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnRestartWT = new System.Windows.Forms.Button();
            this.btnAddImage = new System.Windows.Forms.Button();
            this.btnScreenShotBackground = new System.Windows.Forms.Button();
            this.btnScreenShotArea = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnLicenseRequest = new System.Windows.Forms.Button();
            this.TransparencyDisable = new System.Windows.Forms.Button();
            this.btnTransparencyEnable = new System.Windows.Forms.Button();
            this.btnPasteFromMemory = new System.Windows.Forms.Button();
            this.btnCopyToMemory = new System.Windows.Forms.Button();
            this.btnScreenShotSaveDialog = new System.Windows.Forms.Button();
            this.btnVideoCapture = new System.Windows.Forms.Button();
            this.btnScreenRecordingStop = new System.Windows.Forms.Button();
            this.btnScreenRecordingStart = new System.Windows.Forms.Button();
            this.btnScreenShotForTorch = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnClearScreen = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnMedia = new System.Windows.Forms.Button();
            this.btnNone = new System.Windows.Forms.Button();
            this.btnText = new System.Windows.Forms.Button();
            this.btnLine = new System.Windows.Forms.Button();
            this.btnHighlight = new System.Windows.Forms.Button();
            this.btnPen = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnQuickScreenshot = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnGoToSlide = new System.Windows.Forms.Button();
            this.btnLoadXMLOpenDialog = new System.Windows.Forms.Button();
            this.btnSaveXMLSaveDialog = new System.Windows.Forms.Button();
            this.btnLoadXML = new System.Windows.Forms.Button();
            this.btnSaveXML = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonEnableMultiPen = new System.Windows.Forms.Button();
            this.buttonDisableMultiPen = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnQuit
            // 
            this.btnQuit.Location = new System.Drawing.Point(6, 19);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(141, 28);
            this.btnQuit.TabIndex = 0;
            this.btnQuit.Text = "Quit";
            this.btnQuit.UseVisualStyleBackColor = true;
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnRestartWT);
            this.groupBox1.Controls.Add(this.btnAddImage);
            this.groupBox1.Controls.Add(this.btnScreenShotBackground);
            this.groupBox1.Controls.Add(this.btnScreenShotArea);
            this.groupBox1.Controls.Add(this.lblStatus);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnLicenseRequest);
            this.groupBox1.Controls.Add(this.TransparencyDisable);
            this.groupBox1.Controls.Add(this.btnTransparencyEnable);
            this.groupBox1.Controls.Add(this.btnPasteFromMemory);
            this.groupBox1.Controls.Add(this.btnCopyToMemory);
            this.groupBox1.Controls.Add(this.btnScreenShotSaveDialog);
            this.groupBox1.Controls.Add(this.btnVideoCapture);
            this.groupBox1.Controls.Add(this.btnScreenRecordingStop);
            this.groupBox1.Controls.Add(this.btnScreenRecordingStart);
            this.groupBox1.Controls.Add(this.btnScreenShotForTorch);
            this.groupBox1.Controls.Add(this.btnQuit);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(302, 311);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // btnRestartWT
            // 
            this.btnRestartWT.Location = new System.Drawing.Point(153, 269);
            this.btnRestartWT.Name = "btnRestartWT";
            this.btnRestartWT.Size = new System.Drawing.Size(141, 26);
            this.btnRestartWT.TabIndex = 16;
            this.btnRestartWT.Text = "Restart WizTeach";
            this.btnRestartWT.UseVisualStyleBackColor = true;
            this.btnRestartWT.Click += new System.EventHandler(this.btnRestartWT_Click);
            // 
            // btnAddImage
            // 
            this.btnAddImage.Location = new System.Drawing.Point(10, 153);
            this.btnAddImage.Name = "btnAddImage";
            this.btnAddImage.Size = new System.Drawing.Size(137, 23);
            this.btnAddImage.TabIndex = 15;
            this.btnAddImage.Text = "Add Image(s)";
            this.btnAddImage.UseVisualStyleBackColor = true;
            this.btnAddImage.Click += new System.EventHandler(this.btnAddImage_Click);
            // 
            // btnScreenShotBackground
            // 
            this.btnScreenShotBackground.Location = new System.Drawing.Point(153, 153);
            this.btnScreenShotBackground.Name = "btnScreenShotBackground";
            this.btnScreenShotBackground.Size = new System.Drawing.Size(141, 26);
            this.btnScreenShotBackground.TabIndex = 14;
            this.btnScreenShotBackground.Text = "ScreenShotBackground";
            this.btnScreenShotBackground.UseVisualStyleBackColor = true;
            this.btnScreenShotBackground.Click += new System.EventHandler(this.btnScreenShotBackground_Click);
            // 
            // btnScreenShotArea
            // 
            this.btnScreenShotArea.Location = new System.Drawing.Point(153, 121);
            this.btnScreenShotArea.Name = "btnScreenShotArea";
            this.btnScreenShotArea.Size = new System.Drawing.Size(141, 26);
            this.btnScreenShotArea.TabIndex = 13;
            this.btnScreenShotArea.Text = "ScreenShotArea";
            this.btnScreenShotArea.UseVisualStyleBackColor = true;
            this.btnScreenShotArea.Click += new System.EventHandler(this.btnScreenShotArea_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(53, 273);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(10, 13);
            this.lblStatus.TabIndex = 12;
            this.lblStatus.Text = "-";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 273);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Status:";
            // 
            // btnLicenseRequest
            // 
            this.btnLicenseRequest.Location = new System.Drawing.Point(153, 19);
            this.btnLicenseRequest.Name = "btnLicenseRequest";
            this.btnLicenseRequest.Size = new System.Drawing.Size(141, 28);
            this.btnLicenseRequest.TabIndex = 10;
            this.btnLicenseRequest.Text = "LicenseRequest";
            this.btnLicenseRequest.UseVisualStyleBackColor = true;
            this.btnLicenseRequest.Click += new System.EventHandler(this.btnLicenseRequest_Click);
            // 
            // TransparencyDisable
            // 
            this.TransparencyDisable.Location = new System.Drawing.Point(153, 201);
            this.TransparencyDisable.Name = "TransparencyDisable";
            this.TransparencyDisable.Size = new System.Drawing.Size(141, 28);
            this.TransparencyDisable.TabIndex = 9;
            this.TransparencyDisable.Text = "TransparencyDisable";
            this.TransparencyDisable.UseVisualStyleBackColor = true;
            this.TransparencyDisable.Click += new System.EventHandler(this.TransparencyDisable_Click);
            // 
            // btnTransparencyEnable
            // 
            this.btnTransparencyEnable.Location = new System.Drawing.Point(6, 201);
            this.btnTransparencyEnable.Name = "btnTransparencyEnable";
            this.btnTransparencyEnable.Size = new System.Drawing.Size(141, 28);
            this.btnTransparencyEnable.TabIndex = 8;
            this.btnTransparencyEnable.Text = "TransparencyEnable";
            this.btnTransparencyEnable.UseVisualStyleBackColor = true;
            this.btnTransparencyEnable.Click += new System.EventHandler(this.btnTransparencyEnable_Click);
            // 
            // btnPasteFromMemory
            // 
            this.btnPasteFromMemory.Location = new System.Drawing.Point(153, 235);
            this.btnPasteFromMemory.Name = "btnPasteFromMemory";
            this.btnPasteFromMemory.Size = new System.Drawing.Size(141, 28);
            this.btnPasteFromMemory.TabIndex = 7;
            this.btnPasteFromMemory.Text = "Paste-From-Memory";
            this.btnPasteFromMemory.UseVisualStyleBackColor = true;
            this.btnPasteFromMemory.Click += new System.EventHandler(this.btnPasteFromMemory_Click);
            // 
            // btnCopyToMemory
            // 
            this.btnCopyToMemory.Location = new System.Drawing.Point(6, 235);
            this.btnCopyToMemory.Name = "btnCopyToMemory";
            this.btnCopyToMemory.Size = new System.Drawing.Size(141, 28);
            this.btnCopyToMemory.TabIndex = 6;
            this.btnCopyToMemory.Text = "Copy-To-Memory";
            this.btnCopyToMemory.UseVisualStyleBackColor = true;
            this.btnCopyToMemory.Click += new System.EventHandler(this.btnCopyToMemory_Click);
            // 
            // btnScreenShotSaveDialog
            // 
            this.btnScreenShotSaveDialog.Location = new System.Drawing.Point(153, 53);
            this.btnScreenShotSaveDialog.Name = "btnScreenShotSaveDialog";
            this.btnScreenShotSaveDialog.Size = new System.Drawing.Size(141, 28);
            this.btnScreenShotSaveDialog.TabIndex = 5;
            this.btnScreenShotSaveDialog.Text = "ScreenShot SaveDialog";
            this.btnScreenShotSaveDialog.UseVisualStyleBackColor = true;
            this.btnScreenShotSaveDialog.Click += new System.EventHandler(this.btnScreenShotSaveDialog_Click);
            // 
            // btnVideoCapture
            // 
            this.btnVideoCapture.Location = new System.Drawing.Point(6, 121);
            this.btnVideoCapture.Name = "btnVideoCapture";
            this.btnVideoCapture.Size = new System.Drawing.Size(141, 28);
            this.btnVideoCapture.TabIndex = 4;
            this.btnVideoCapture.Text = "VideoCapture";
            this.btnVideoCapture.UseVisualStyleBackColor = true;
            this.btnVideoCapture.Click += new System.EventHandler(this.btnVideoCapture_Click);
            // 
            // btnScreenRecordingStop
            // 
            this.btnScreenRecordingStop.Location = new System.Drawing.Point(153, 87);
            this.btnScreenRecordingStop.Name = "btnScreenRecordingStop";
            this.btnScreenRecordingStop.Size = new System.Drawing.Size(141, 28);
            this.btnScreenRecordingStop.TabIndex = 3;
            this.btnScreenRecordingStop.Text = "ScreenRecordingStop";
            this.btnScreenRecordingStop.UseVisualStyleBackColor = true;
            this.btnScreenRecordingStop.Click += new System.EventHandler(this.btnScreenRecordingStop_Click);
            // 
            // btnScreenRecordingStart
            // 
            this.btnScreenRecordingStart.Location = new System.Drawing.Point(6, 87);
            this.btnScreenRecordingStart.Name = "btnScreenRecordingStart";
            this.btnScreenRecordingStart.Size = new System.Drawing.Size(141, 28);
            this.btnScreenRecordingStart.TabIndex = 2;
            this.btnScreenRecordingStart.Text = "ScreenRecordingStart";
            this.btnScreenRecordingStart.UseVisualStyleBackColor = true;
            this.btnScreenRecordingStart.Click += new System.EventHandler(this.btnScreenRecording_Click);
            // 
            // btnScreenShotForTorch
            // 
            this.btnScreenShotForTorch.Location = new System.Drawing.Point(6, 53);
            this.btnScreenShotForTorch.Name = "btnScreenShotForTorch";
            this.btnScreenShotForTorch.Size = new System.Drawing.Size(141, 28);
            this.btnScreenShotForTorch.TabIndex = 1;
            this.btnScreenShotForTorch.Text = "ScreenShot for Torch";
            this.btnScreenShotForTorch.UseVisualStyleBackColor = true;
            this.btnScreenShotForTorch.Click += new System.EventHandler(this.btnScreenShot_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnClearScreen);
            this.groupBox2.Controls.Add(this.btnDelete);
            this.groupBox2.Controls.Add(this.btnMedia);
            this.groupBox2.Controls.Add(this.btnNone);
            this.groupBox2.Controls.Add(this.btnText);
            this.groupBox2.Controls.Add(this.btnLine);
            this.groupBox2.Controls.Add(this.btnHighlight);
            this.groupBox2.Controls.Add(this.btnPen);
            this.groupBox2.Location = new System.Drawing.Point(322, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(157, 311);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Tablet";
            // 
            // btnClearScreen
            // 
            this.btnClearScreen.Location = new System.Drawing.Point(6, 223);
            this.btnClearScreen.Name = "btnClearScreen";
            this.btnClearScreen.Size = new System.Drawing.Size(141, 28);
            this.btnClearScreen.TabIndex = 10;
            this.btnClearScreen.Text = "ClearScreen";
            this.btnClearScreen.UseVisualStyleBackColor = true;
            this.btnClearScreen.Click += new System.EventHandler(this.btnClearScreen_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(6, 257);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(141, 28);
            this.btnDelete.TabIndex = 9;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnMedia
            // 
            this.btnMedia.Location = new System.Drawing.Point(6, 155);
            this.btnMedia.Name = "btnMedia";
            this.btnMedia.Size = new System.Drawing.Size(141, 28);
            this.btnMedia.TabIndex = 8;
            this.btnMedia.Text = "Media";
            this.btnMedia.UseVisualStyleBackColor = true;
            this.btnMedia.Click += new System.EventHandler(this.btnMedia_Click);
            // 
            // btnNone
            // 
            this.btnNone.Location = new System.Drawing.Point(6, 189);
            this.btnNone.Name = "btnNone";
            this.btnNone.Size = new System.Drawing.Size(141, 28);
            this.btnNone.TabIndex = 6;
            this.btnNone.Text = "None (Arrow)";
            this.btnNone.UseVisualStyleBackColor = true;
            this.btnNone.Click += new System.EventHandler(this.btnNone_Click);
            // 
            // btnText
            // 
            this.btnText.Location = new System.Drawing.Point(6, 121);
            this.btnText.Name = "btnText";
            this.btnText.Size = new System.Drawing.Size(141, 28);
            this.btnText.TabIndex = 4;
            this.btnText.Text = "Text";
            this.btnText.UseVisualStyleBackColor = true;
            this.btnText.Click += new System.EventHandler(this.btnText_Click);
            // 
            // btnLine
            // 
            this.btnLine.Location = new System.Drawing.Point(6, 87);
            this.btnLine.Name = "btnLine";
            this.btnLine.Size = new System.Drawing.Size(141, 28);
            this.btnLine.TabIndex = 2;
            this.btnLine.Text = "Line";
            this.btnLine.UseVisualStyleBackColor = true;
            this.btnLine.Click += new System.EventHandler(this.btnLine_Click);
            // 
            // btnHighlight
            // 
            this.btnHighlight.Location = new System.Drawing.Point(6, 53);
            this.btnHighlight.Name = "btnHighlight";
            this.btnHighlight.Size = new System.Drawing.Size(141, 28);
            this.btnHighlight.TabIndex = 1;
            this.btnHighlight.Text = "Highlight";
            this.btnHighlight.UseVisualStyleBackColor = true;
            this.btnHighlight.Click += new System.EventHandler(this.btnHighlight_Click);
            // 
            // btnPen
            // 
            this.btnPen.Location = new System.Drawing.Point(6, 19);
            this.btnPen.Name = "btnPen";
            this.btnPen.Size = new System.Drawing.Size(141, 28);
            this.btnPen.TabIndex = 0;
            this.btnPen.Text = "Pen";
            this.btnPen.UseVisualStyleBackColor = true;
            this.btnPen.Click += new System.EventHandler(this.btnPen_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnQuickScreenshot);
            this.groupBox3.Controls.Add(this.btnReset);
            this.groupBox3.Controls.Add(this.btnGoToSlide);
            this.groupBox3.Controls.Add(this.btnLoadXMLOpenDialog);
            this.groupBox3.Controls.Add(this.btnSaveXMLSaveDialog);
            this.groupBox3.Controls.Add(this.btnLoadXML);
            this.groupBox3.Controls.Add(this.btnSaveXML);
            this.groupBox3.Location = new System.Drawing.Point(485, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(158, 311);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "API";
            // 
            // btnQuickScreenshot
            // 
            this.btnQuickScreenshot.Enabled = false;
            this.btnQuickScreenshot.Location = new System.Drawing.Point(6, 223);
            this.btnQuickScreenshot.Name = "btnQuickScreenshot";
            this.btnQuickScreenshot.Size = new System.Drawing.Size(141, 50);
            this.btnQuickScreenshot.TabIndex = 7;
            this.btnQuickScreenshot.Text = "Quick Screenshot of WT Flash only";
            this.btnQuickScreenshot.UseVisualStyleBackColor = true;
            this.btnQuickScreenshot.Click += new System.EventHandler(this.btnQuickScreenshot_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(6, 189);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(141, 28);
            this.btnReset.TabIndex = 6;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnGoToSlide
            // 
            this.btnGoToSlide.Location = new System.Drawing.Point(6, 155);
            this.btnGoToSlide.Name = "btnGoToSlide";
            this.btnGoToSlide.Size = new System.Drawing.Size(141, 28);
            this.btnGoToSlide.TabIndex = 5;
            this.btnGoToSlide.Text = "GoToSlide(5)";
            this.btnGoToSlide.UseVisualStyleBackColor = true;
            this.btnGoToSlide.Click += new System.EventHandler(this.btnGoToSlide_Click);
            // 
            // btnLoadXMLOpenDialog
            // 
            this.btnLoadXMLOpenDialog.Location = new System.Drawing.Point(6, 121);
            this.btnLoadXMLOpenDialog.Name = "btnLoadXMLOpenDialog";
            this.btnLoadXMLOpenDialog.Size = new System.Drawing.Size(141, 28);
            this.btnLoadXMLOpenDialog.TabIndex = 4;
            this.btnLoadXMLOpenDialog.Text = "Load XML OpenDialog";
            this.btnLoadXMLOpenDialog.UseVisualStyleBackColor = true;
            this.btnLoadXMLOpenDialog.Click += new System.EventHandler(this.btnLoadXMLOpenDialog_Click);
            // 
            // btnSaveXMLSaveDialog
            // 
            this.btnSaveXMLSaveDialog.Location = new System.Drawing.Point(6, 87);
            this.btnSaveXMLSaveDialog.Name = "btnSaveXMLSaveDialog";
            this.btnSaveXMLSaveDialog.Size = new System.Drawing.Size(141, 28);
            this.btnSaveXMLSaveDialog.TabIndex = 3;
            this.btnSaveXMLSaveDialog.Text = "Save XML SaveDialog";
            this.btnSaveXMLSaveDialog.UseVisualStyleBackColor = true;
            this.btnSaveXMLSaveDialog.Click += new System.EventHandler(this.btnSaveXMLSaveDialog_Click);
            // 
            // btnLoadXML
            // 
            this.btnLoadXML.Location = new System.Drawing.Point(6, 53);
            this.btnLoadXML.Name = "btnLoadXML";
            this.btnLoadXML.Size = new System.Drawing.Size(141, 28);
            this.btnLoadXML.TabIndex = 2;
            this.btnLoadXML.Text = "Load XML";
            this.btnLoadXML.UseVisualStyleBackColor = true;
            this.btnLoadXML.Click += new System.EventHandler(this.btnLoadXML_Click);
            // 
            // btnSaveXML
            // 
            this.btnSaveXML.Location = new System.Drawing.Point(6, 19);
            this.btnSaveXML.Name = "btnSaveXML";
            this.btnSaveXML.Size = new System.Drawing.Size(141, 28);
            this.btnSaveXML.TabIndex = 1;
            this.btnSaveXML.Text = "Save XML";
            this.btnSaveXML.UseVisualStyleBackColor = true;
            this.btnSaveXML.Click += new System.EventHandler(this.btnSaveXML_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(557, 329);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Print PDF";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonEnableMultiPen
            // 
            this.buttonEnableMultiPen.Location = new System.Drawing.Point(18, 329);
            this.buttonEnableMultiPen.Name = "buttonEnableMultiPen";
            this.buttonEnableMultiPen.Size = new System.Drawing.Size(141, 28);
            this.buttonEnableMultiPen.TabIndex = 5;
            this.buttonEnableMultiPen.Text = "Enable MultiPen";
            this.buttonEnableMultiPen.UseVisualStyleBackColor = true;
            this.buttonEnableMultiPen.Click += new System.EventHandler(this.buttonEnableMultiPen_Click);
            // 
            // buttonDisableMultiPen
            // 
            this.buttonDisableMultiPen.Location = new System.Drawing.Point(165, 329);
            this.buttonDisableMultiPen.Name = "buttonDisableMultiPen";
            this.buttonDisableMultiPen.Size = new System.Drawing.Size(141, 28);
            this.buttonDisableMultiPen.TabIndex = 6;
            this.buttonDisableMultiPen.Text = "Disable MultiPen";
            this.buttonDisableMultiPen.UseVisualStyleBackColor = true;
            this.buttonDisableMultiPen.Click += new System.EventHandler(this.buttonDisableMultiPen_Click);
            // 
            // frmTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 399);
            this.Controls.Add(this.buttonDisableMultiPen);
            this.Controls.Add(this.buttonEnableMultiPen);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmTest";
            this.Text = "Tester: DEBUG VERSION ONLY";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmTest_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnQuit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnScreenShotForTorch;
        private System.Windows.Forms.Button btnScreenRecordingStart;
        private System.Windows.Forms.Button btnScreenRecordingStop;
        private System.Windows.Forms.Button btnVideoCapture;
        private System.Windows.Forms.Button btnScreenShotSaveDialog;
        private System.Windows.Forms.Button btnCopyToMemory;
        private System.Windows.Forms.Button btnPasteFromMemory;
        private System.Windows.Forms.Button TransparencyDisable;
        private System.Windows.Forms.Button btnTransparencyEnable;
        private System.Windows.Forms.Button btnLicenseRequest;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnMedia;
        private System.Windows.Forms.Button btnNone;
        private System.Windows.Forms.Button btnText;
        private System.Windows.Forms.Button btnLine;
        private System.Windows.Forms.Button btnHighlight;
        private System.Windows.Forms.Button btnPen;
        private System.Windows.Forms.Button btnScreenShotArea;
        private System.Windows.Forms.Button btnClearScreen;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnLoadXML;
        private System.Windows.Forms.Button btnSaveXML;
        private System.Windows.Forms.Button btnGoToSlide;
        private System.Windows.Forms.Button btnLoadXMLOpenDialog;
        private System.Windows.Forms.Button btnSaveXMLSaveDialog;
        private System.Windows.Forms.Button btnScreenShotBackground;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnAddImage;
        private System.Windows.Forms.Button btnQuickScreenshot;
        private System.Windows.Forms.Button btnRestartWT;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buttonEnableMultiPen;
        private System.Windows.Forms.Button buttonDisableMultiPen;
    }
}
