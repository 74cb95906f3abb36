using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PRITATOR
{
    public partial class FormTabela : Form
    {
        public FormTabela()
        {
            InitializeComponent();

            // Lista os arquivos salvos no diretorio do programa
            foreach (string arquivo in Directory.GetFiles(@"C:\Dorvetix IWC-107", "*.iwc"))
            {
                ListaArquivos.Items.Add(Path.GetFileNameWithoutExtension(arquivo));
            }
        }

        private void FormTabela_Load(object sender, EventArgs e)
        {
            // Desloca em relação ao form principal, que guarda sua posição depois de criar este
            Location = new Point(FormMain.FormLocal.X + 40, FormMain.FormLocal.Y + 40);
        }

        private void ListaArquivos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mesmas regras do FormMain: primeira linha é o nome, ultima parte é o fim do arquivo
            string[] lines = File.ReadAllText(Path.Combine(@"C:\Dorvetix IWC-107", ListaArquivos.SelectedItem + ".iwc")).Split('\r');

            LNome.Text = lines.First();
            LNome.Text = LNome.Text.Remove(LNome.Text.Length-1);

            GridDados.Rows.Clear();
            GridDados.Columns.Clear();

            // Primeira linha de registro traz os titulos, as demais sao as linhas da tabela
            for (int i = 1; i < lines.Length - 1; i++)
            {
                if (i == 1)
                {
                    foreach (string titulo in lines[i].Split(';'))
                    {
                        GridDados.Columns.Add(titulo, titulo);
                    }
                }
                else
                {
                    GridDados.Rows.Add(lines[i].Split(';'));
                }
            }
        }
    }
}
