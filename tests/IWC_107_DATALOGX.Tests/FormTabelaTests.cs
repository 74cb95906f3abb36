/*
 * Checks that the report window opened by BTRelatorio lists the .iwc files in Programa.Pasta and
 * fills its grid from the chosen file, using the first record line as column titles.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PRITATOR;
using Xunit;

namespace IWC_107_DATALOGX.Tests
{
    public class FormTabelaTests
    {
        [Fact]
        public void Relatorio_ListaOsLogsSalvosEMostraOEscolhido()
        {
            using (var programa = new Programa())
            {
                // Each file ends with '^' after its last '\r'. The table loop stops before that
                // last part, so '^' never becomes a row.
                File.WriteAllText(Path.Combine(Programa.Pasta, "TABELA1.iwc"), "TABELA1 \rDATA;HORA;CORRENTE(A)\r13/12/26;10:00;140\r13/12/26;10:01;141\r^");
                File.WriteAllText(Path.Combine(Programa.Pasta, "TABELA2.iwc"), "TABELA2 \rDATA;CORRENTE(A)\r13/12/26;150\r^");

                programa.Controle<Button>("BTRelatorio").PerformClick();
                var tabela = Application.OpenForms.OfType<FormTabela>().Single();
                Programa.Espera(() => tabela.Visible);
                Assert.Equal(programa.Form.Location + new System.Drawing.Size(40, 40), tabela.Location);

                var lista = (ListBox)tabela.Controls.Find("ListaArquivos", true)[0];
                Assert.Contains("TABELA1", lista.Items.Cast<string>());
                Assert.Contains("TABELA2", lista.Items.Cast<string>());

                // Setting SelectedItem raises SelectedIndexChanged, which reloads the grid at
                // once.
                lista.SelectedItem = "TABELA1";
                var grade = (DataGridView)tabela.Controls.Find("GridDados", true)[0];
                Assert.Equal(new[] { "DATA", "HORA", "CORRENTE(A)" }, grade.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                Assert.Equal(new[] { "13/12/26", "10:01", "141" }, grade.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value));
                // There are two records, and no new-row placeholder because adding rows is
                // disabled.
                Assert.Equal(2, grade.Rows.Count);
            }
        }
    }
}
