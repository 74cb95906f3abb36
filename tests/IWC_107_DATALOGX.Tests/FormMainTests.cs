/*
 * Exercises FormMain end to end through the Programa helper. Each fact builds a log with Log,
 * feeds it through Programa.Recebe or Programa.Grava, and then checks named controls, the status
 * text and Programa.Mensagens. Device reports reach the form from another thread, so
 * Programa.Espera waits for a condition before the asserts run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace IWC_107_DATALOGX.Tests
{
    public class FormMainTests
    {
        // Nome, titulos e registros; cada parte termina em '\r'. O ultimo caractere do nome cai fora.
        private static string Log(string nome, int registros)
        {
            // The name line ends with a space, and that space is the character dropped, so the
            // label shows exactly the name. For example, "SOLDA01 \r" is 9 characters and the
            // header is 32.
            string log = nome + " \rDATA;HORA;CORRENTE(A);TEMPO(ms)\r";
            for (int i = 0; i < registros; i++)
            {
                // Record i carries minute i and current 140 + i. For example, i = 4 gives
                // "13/12/26;10:04;144;300\r", which is 23 characters.
                log += "13/12/26;10:" + i.ToString("00") + ";" + (140 + i) + ";300\r";
            }
            return log;
        }

        [Fact]
        public void Inicio_SemWeldChecker_MostraNaoEncontrouUsb()
        {
            using (var programa = new Programa())
            {
                Assert.Equal("Iniciando...", programa.Status);
                Programa.Espera(() => programa.Status == "Não encontrou USB");
            }
        }

        [Fact]
        public void LogRecusaTeclado()
        {
            using (var programa = new Programa())
            {
                // A tecla chega ao TextBox pelo OnKeyPress, como uma digitada
                var tecla = new KeyPressEventArgs('x');
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(programa.Controle<TextBox>("TextData"), new object[] { tecla });

                Assert.True(tecla.Handled);
                Assert.Equal("ATENÇÃO: Desabilitada Entrada pelo Teclado!!", programa.Mensagens.Single());
            }
        }

        [Fact]
        public void Upload_MostraESalvaOLog()
        {
            using (var programa = new Programa())
            {
                string log = Log("SOLDA01", 5);
                // Here 9 + 32 + 5 × 23 = 156 characters, more than one 62-byte payload, so the
                // transfer needs several packets.
                Assert.True(log.Length > 62);
                programa.Recebe("SOLDA01", log);

                Assert.Equal("SOLDA01", programa.Controle<Label>("LNome").Text);
                // The form shows ';' as '|' and ends lines with "\r\n". The 6 lines containing '|'
                // are the header plus the 5 records.
                Assert.StartsWith("DATA|HORA|CORRENTE(A)|TEMPO(ms)\r\n13/12/26|10:00|140|300\r\n", programa.Controle<TextBox>("TextData").Text);
                Assert.Equal(6, programa.Controle<TextBox>("TextData").Lines.Count(l => l.Contains("|")));
            }
        }

        [Fact]
        public void Upload_LogSemRegistros_AvisaQueNaoHaDados()
        {
            using (var programa = new Programa())
            {
                programa.Recebe("VAZIO", Log("VAZIO", 0));

                // With only the name and header, the box holds a notice instead of a table.
                Assert.Equal("Não há dados de solda neste arquivo!!\r\n", programa.Controle<TextBox>("TextData").Text);
            }
        }

        [Fact]
        public void ProximoUpload_RecebidoSemReiniciar()
        {
            using (var programa = new Programa())
            {
                programa.Recebe("PRIMEIRO", Log("PRIMEIRO", 1));
                // The status is back to the UPLOAD prompt, so the first session has ended and the
                // second upload arrives on the same running form.
                Assert.Equal("Pressione UPLOAD no WeldChecker", programa.Status);

                programa.Recebe("SEGUNDO", Log("SEGUNDO", 3));
                Assert.Equal("SEGUNDO", programa.Controle<Label>("LNome").Text);
            }
        }

        [Fact]
        public void Salvar_NomeForaDaPasta_Recusado()
        {
            using (var programa = new Programa())
            {
                // "../FORA" resolves one folder above Programa.Pasta. Deleting that path first
                // means the later File.Exists check sees only what this fact could have written.
                string fora = Path.GetFullPath(Path.Combine(Programa.Pasta, "../FORA.iwc"));
                File.Delete(fora);
                programa.Grava(Log("../FORA", 2));
                Programa.Espera(() => programa.Status == "Pressione UPLOAD no WeldChecker");

                Assert.Equal("Nome de arquivo inválido: ../FORA", programa.Mensagens.Single());
                Assert.False(File.Exists(fora));
            }
        }

        [Fact]
        public void Cancela_DuranteATransferencia_NadaSalvoEOProximoRecebido()
        {
            using (var programa = new Programa())
            {
                string cancelado = Path.Combine(Programa.Pasta, "CANCELADO.iwc");
                File.Delete(cancelado);
                // 100 records give 11 + 32 + 100 × 23 = 2343 characters, many packets, so the
                // transfer is still running when the status is checked.
                programa.Grava(Log("CANCELADO", 100));
                Programa.Espera(() => programa.Status == "Transferindo... ");

                programa.Controle<Button>("BTCancela").PerformClick();
                // Waits for the disconnection before checking that the cancel button is hidden and
                // the report button is usable again.
                Programa.Espera(() => !programa.Form.Device.IsDeviceConnected);
                Assert.False(programa.Controle<Button>("BTCancela").Visible);
                Assert.True(programa.Controle<Button>("BTRelatorio").Enabled);

                programa.Recebe("DEPOIS", Log("DEPOIS", 2));
                Assert.Equal("DEPOIS", programa.Controle<Label>("LNome").Text);
                Assert.False(File.Exists(cancelado));
            }
        }

        [Fact]
        public void ChecksumErrado_RecusaATransferenciaEODepoisERecebido()
        {
            using (var programa = new Programa())
            {
                // Os reports do aparelho passam pela thread do teste, e o escolhido chega com o checksum errado
                int errado = 0, reports = 0;
                string mensagem = null;
                // Delegate equality on target and method lets -= remove the form's own
                // DeviceDataReceived handler. The replacement counts reports, corrupts the chosen
                // one and posts every report to the form's thread with BeginInvoke.
                Action<byte[]> recebe = (Action<byte[]>)Delegate.CreateDelegate(typeof(Action<byte[]>), programa.Form,
                    typeof(PRITATOR.FormMain).GetMethod("DeviceDataReceived", BindingFlags.NonPublic | BindingFlags.Instance));
                programa.Form.Device.DataReceived -= recebe;
                programa.Form.Device.DataReceived += report =>
                {
                    if (++reports == errado)
                    {
                        // Flipping the low bit makes the checksum wrong by one. The expected
                        // message gives 0xFFFF minus the original checksum, then the received
                        // value. For example, 4660 becomes 4661, giving "ERRO: CHECKSUM
                        // 60875|4661".
                        report[2] ^= 1;
                        int recebido = report[1] * 0x100 + report[2];
                        mensagem = "ERRO: CHECKSUM " + (0xFFFF - (recebido ^ 1)) + "|" + recebido;
                    }
                    programa.Form.BeginInvoke(recebe, report);
                };

                // No tamanho (report 1) e num pacote no meio da transferencia (report 2)
                foreach (int n in new[] { 1, 2 })
                {
                    programa.Mensagens.Clear();
                    reports = 0;
                    errado = n;
                    programa.Grava(Log("ERRADO" + n, 3));
                    // One message plus the UPLOAD prompt means the refusal is finished.
                    Programa.Espera(() => programa.Mensagens.Count == 1 && programa.Status == "Pressione UPLOAD no WeldChecker");
                    Assert.Equal(mensagem, programa.Mensagens.Single());
                    Assert.False(programa.Form.Device.IsDeviceConnected);
                    Assert.False(File.Exists(Path.Combine(Programa.Pasta, "ERRADO" + n + ".iwc")));

                    // With errado reset, CERTO arrives intact, showing that a refused transfer
                    // does not block the next upload.
                    errado = 0;
                    programa.Recebe("CERTO", Log("CERTO", 2));
                }
            }
        }
    }
}
