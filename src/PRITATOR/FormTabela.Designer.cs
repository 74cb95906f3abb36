namespace PRITATOR
{
    partial class FormTabela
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
            this.ListaArquivos = new System.Windows.Forms.ListBox();
            this.LNome = new System.Windows.Forms.Label();
            this.GridDados = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.GridDados)).BeginInit();
            this.SuspendLayout();
            // 
            // ListaArquivos
            // 
            this.ListaArquivos.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ListaArquivos.ForeColor = System.Drawing.Color.Navy;
            this.ListaArquivos.Location = new System.Drawing.Point(12, 12);
            this.ListaArquivos.Name = "ListaArquivos";
            this.ListaArquivos.Size = new System.Drawing.Size(200, 420);
            this.ListaArquivos.TabIndex = 0;
            this.ListaArquivos.SelectedIndexChanged += new System.EventHandler(this.ListaArquivos_SelectedIndexChanged);
            // 
            // LNome
            // 
            this.LNome.AutoSize = true;
            this.LNome.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LNome.ForeColor = System.Drawing.Color.Navy;
            this.LNome.Location = new System.Drawing.Point(218, 12);
            this.LNome.Name = "LNome";
            this.LNome.Size = new System.Drawing.Size(0, 29);
            this.LNome.TabIndex = 1;
            // 
            // GridDados
            // 
            this.GridDados.AllowUserToAddRows = false;
            this.GridDados.AllowUserToDeleteRows = false;
            this.GridDados.Location = new System.Drawing.Point(218, 48);
            this.GridDados.Name = "GridDados";
            this.GridDados.ReadOnly = true;
            this.GridDados.Size = new System.Drawing.Size(564, 384);
            this.GridDados.TabIndex = 2;
            // 
            // FormTabela
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 444);
            this.Controls.Add(this.GridDados);
            this.Controls.Add(this.LNome);
            this.Controls.Add(this.ListaArquivos);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "FormTabela";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "IWC-107 - RELATÓRIO";
            this.Load += new System.EventHandler(this.FormTabela_Load);
            ((System.ComponentModel.ISupportInitialize)(this.GridDados)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox ListaArquivos;
        private System.Windows.Forms.Label LNome;
        private System.Windows.Forms.DataGridView GridDados;
    }
}
