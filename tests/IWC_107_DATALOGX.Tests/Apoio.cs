/*
 * Test fixture that starts the main form with WELDCHECKER_LOG pointing at a temporary log file
 * unique to each instance. A WinForms timer closes open message boxes every 50 ms and records
 * their text. Tests write the log with Grava and then poll with Espera, which pumps messages so
 * the form's events can run. Parallel test runs are disabled because every instance shares one
 * environment variable and one output folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PRITATOR;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IWC_107_DATALOGX.Tests
{
    // Um FormMain como o Program o inicia, com o weld checker (stubs/UsbHid) lendo um log proprio do teste.
    public class Programa : IDisposable
    {
        public static readonly string Pasta = Path.GetFullPath(@"C:\Dorvetix IWC-107");

        public readonly string Log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");

        public readonly List<string> Mensagens = new List<string>();

        public readonly FormMain Form;

        private readonly System.Windows.Forms.Timer fechaMensagens = new System.Windows.Forms.Timer();

        public Programa()
        {
            // Set before the form is created, since UsbHidDevice reads this variable when it is
            // constructed.
            Environment.SetEnvironmentVariable("WELDCHECKER_LOG", Log);
            Form = new FormMain();
            Form.Show();

            // Uma caixa de mensagem trava a thread ate ser fechada; o timer roda dentro dela.
            fechaMensagens.Interval = 50;
            // The timer still fires while a message box blocks the thread, because the box runs
            // its own message loop.
            fechaMensagens.Tick += delegate
            {
                foreach (Form caixa in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // The message box form type is matched by name, and its text is read from a
                    // private field through reflection.
                    Mensagens.Add((string)caixa.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(caixa));
                    caixa.Close();
                }
            };
            fechaMensagens.Start();
        }

        public T Controle<T>(string nome) where T : Control
        {
            // Searches nested controls too; indexing [0] throws if no control has this name.
            return (T)Form.Controls.Find(nome, true)[0];
        }

        public string Status
        {
            get { return Controle<Label>("LStatus").Text; }
        }

        // Grava o log no weld checker: o mesmo que pressionar UPLOAD
        public void Grava(string log)
        {
            File.WriteAllText(Log, log);
        }

        public static void Espera(Func<bool> condicao)
        {
            // Fails the test after 20 seconds; DoEvents lets queued UI events and the timer run on
            // this thread.
            var limite = DateTime.Now.AddSeconds(20);
            while (!condicao())
            {
                Assert.True(DateTime.Now < limite, "tempo esgotado");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Grava o log e espera o programa recebe-lo e salva-lo
        public void Recebe(string nome, string log)
        {
            string arquivo = Path.Combine(Pasta, nome + ".iwc");
            // Deleting first means File.Exists becomes true only for this upload.
            File.Delete(arquivo);
            Grava(log);
            Espera(() => Status == "Pressione UPLOAD no WeldChecker" && File.Exists(arquivo));
            // The saved file ends with '^', the 0x5E end marker sent in the last packet.
            Assert.Equal(log + "^", File.ReadAllText(arquivo));
        }

        public void Dispose()
        {
            fechaMensagens.Stop();
            File.Delete(Log);
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
            }
        }
    }
}
