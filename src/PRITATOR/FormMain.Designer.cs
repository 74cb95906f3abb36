namespace PRITATOR
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.PictureLogo = new System.Windows.Forms.PictureBox();
            this.HeaderPanel = new System.Windows.Forms.Panel();
            this.BTRelatorio = new System.Windows.Forms.Button();
            this.LFilename = new System.Windows.Forms.Label();
            this.TextData = new System.Windows.Forms.TextBox();
            this.ProgressData = new System.Windows.Forms.ProgressBar();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.LStatus = new System.Windows.Forms.Label();
            this.LNome = new System.Windows.Forms.Label();
            this.BTCancela = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PictureLogo)).BeginInit();
            this.HeaderPanel.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // PictureLogo
            // 
            this.PictureLogo.Image = ((System.Drawing.Image)(resources.GetObject("PictureLogo.Image")));
            this.PictureLogo.Location = new System.Drawing.Point(11, 11);
            this.PictureLogo.Name = "PictureLogo";
            this.PictureLogo.Size = new System.Drawing.Size(242, 79);
            this.PictureLogo.TabIndex = 0;
            this.PictureLogo.TabStop = false;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.HeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.HeaderPanel.Controls.Add(this.BTRelatorio);
            this.HeaderPanel.Controls.Add(this.PictureLogo);
            this.HeaderPanel.Location = new System.Drawing.Point(1, 1);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Size = new System.Drawing.Size(693, 103);
            this.HeaderPanel.TabIndex = 1;
            // 
            // BTRelatorio
            // 
            this.BTRelatorio.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTRelatorio.Location = new System.Drawing.Point(418, 11);
            this.BTRelatorio.Name = "BTRelatorio";
            this.BTRelatorio.Size = new System.Drawing.Size(261, 79);
            this.BTRelatorio.TabIndex = 1;
            this.BTRelatorio.Text = "RELATÓRIO";
            this.BTRelatorio.UseVisualStyleBackColor = true;
            this.BTRelatorio.Click += new System.EventHandler(this.BTRelatorio_Click);
            // 
            // LFilename
            // 
            this.LFilename.AutoSize = true;
            this.LFilename.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LFilename.Location = new System.Drawing.Point(12, 107);
            this.LFilename.Name = "LFilename";
            this.LFilename.Size = new System.Drawing.Size(236, 29);
            this.LFilename.TabIndex = 2;
            this.LFilename.Text = "Nome  do Arquivo:";
            // 
            // TextData
            // 
            this.TextData.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextData.ForeColor = System.Drawing.Color.Navy;
            this.TextData.Location = new System.Drawing.Point(12, 139);
            this.TextData.Multiline = true;
            this.TextData.Name = "TextData";
            this.TextData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TextData.Size = new System.Drawing.Size(670, 252);
            this.TextData.TabIndex = 3;
            this.TextData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextData_KeyPress);
            // 
            // ProgressData
            // 
            this.ProgressData.Location = new System.Drawing.Point(12, 397);
            this.ProgressData.Name = "ProgressData";
            this.ProgressData.Size = new System.Drawing.Size(670, 23);
            this.ProgressData.Step = 1;
            this.ProgressData.TabIndex = 4;
            // 
            // BottomPanel
            // 
            this.BottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.BottomPanel.Controls.Add(this.LStatus);
            this.BottomPanel.Location = new System.Drawing.Point(1, 426);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(693, 30);
            this.BottomPanel.TabIndex = 5;
            // 
            // LStatus
            // 
            this.LStatus.AutoSize = true;
            this.LStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LStatus.Location = new System.Drawing.Point(3, 4);
            this.LStatus.Name = "LStatus";
            this.LStatus.Size = new System.Drawing.Size(99, 19);
            this.LStatus.TabIndex = 0;
            this.LStatus.Text = "Iniciando...";
            // 
            // LNome
            // 
            this.LNome.AutoSize = true;
            this.LNome.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LNome.ForeColor = System.Drawing.Color.Navy;
            this.LNome.Location = new System.Drawing.Point(263, 107);
            this.LNome.Name = "LNome";
            this.LNome.Size = new System.Drawing.Size(139, 29);
            this.LNome.TabIndex = 6;
            this.LNome.Text = "FILENAME";
            this.LNome.Visible = false;
            // 
            // BTCancela
            // 
            this.BTCancela.Enabled = false;
            this.BTCancela.Location = new System.Drawing.Point(421, 107);
            this.BTCancela.Name = "BTCancela";
            this.BTCancela.Size = new System.Drawing.Size(261, 29);
            this.BTCancela.TabIndex = 7;
            this.BTCancela.Text = "CANCELA DADOS";
            this.BTCancela.UseVisualStyleBackColor = true;
            this.BTCancela.Visible = false;
            this.BTCancela.Click += new System.EventHandler(this.BTCancela_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 457);
            this.Controls.Add(this.BTCancela);
            this.Controls.Add(this.LNome);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.ProgressData);
            this.Controls.Add(this.TextData);
            this.Controls.Add(this.LFilename);
            this.Controls.Add(this.HeaderPanel);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(200, 20);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IWC-107 - DATALOG V3.1X";
            ((System.ComponentModel.ISupportInitialize)(this.PictureLogo)).EndInit();
            this.HeaderPanel.ResumeLayout(false);
            this.BottomPanel.ResumeLayout(false);
            this.BottomPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox PictureLogo;
        private System.Windows.Forms.Panel HeaderPanel;
        private System.Windows.Forms.Button BTRelatorio;
        private System.Windows.Forms.Label LFilename;
        private System.Windows.Forms.TextBox TextData;
        private System.Windows.Forms.ProgressBar ProgressData;
        private System.Windows.Forms.Panel BottomPanel;
        private System.Windows.Forms.Label LStatus;
        private System.Windows.Forms.Label LNome;
        private System.Windows.Forms.Button BTCancela;
    }
}
