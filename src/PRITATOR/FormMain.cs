/*
 * Runs a timer-driven state machine that finds the USB HID device, asks it for a file size,
 * receives the file in checksummed packets, then shows its lines and saves it under C:\Dorvetix
 * IWC-107. The 100 ms timer moves StateOnOff through connecting (0), a short wait after command 51
 * (1) and the size request 55 (3, then 5). From there DeviceDataReceived drives the transfer,
 * answering with 52, 53, 54 or 50 through handlers run on the UI thread. The fields are shared
 * between the device callback and those handlers, and WaitSize, WaitPackage and EndData decide
 * which handler a verified packet reaches. A finished or refused transfer leaves state 4, which
 * the device's disconnect turns into 2, where the next connect event starts a new exchange.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using UsbHid;

namespace PRITATOR
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Its connect, disconnect and data events feed the state machine.
        /// </summary>
        public UsbHidDevice Device;

        /// <summary>
        /// Receives bytes 1 and 2 of each packet, the high and low bytes of the sender's checksum.
        /// </summary>
        private byte[] checksum = new byte[2];

        /// <summary>
        /// Accumulates the decoded text of every packet of the current transfer; emptied when a
        /// size reply is accepted and after a successful save.
        /// </summary>
        private string DataFile = string.Empty;

        /// <summary>
        /// Holds the characters of the last decoded packet; 62 is the payload of a packet that is
        /// not the last.
        /// </summary>
        private char[] CharData = new char[62];

        /// <summary>
        /// Each tick advances StateOnOff and counts time in tempo.
        /// </summary>
        private Timer ComTimeout = new Timer();

        /// <summary>
        /// True from the size request until a size reply passes its checksum.
        /// </summary>
        private bool WaitSize;

        /// <summary>
        /// Set by a failed checksum so the size handler refuses the transfer; cleared only when the
        /// next size request is sent.
        /// </summary>
        private bool ErrorChecksum;

        /// <summary>
        /// True while file packets are expected; only then is 0x5E read as the end marker.
        /// </summary>
        private bool WaitPackage;

        /// <summary>
        /// Set when a packet holds 0x5E, marking it as the last one of the file.
        /// </summary>
        private bool EndData;

        /// <summary>
        /// Sender's checksum from bytes 1 and 2; a packet is valid when it plus calc_checksum
        /// equals 0xFFFF.
        /// </summary>
        private int rcv_checksum;

        private int calc_checksum;

        /// <summary>
        /// Index in the packet of the last 0x5E found.
        /// </summary>
        private int pack_size;

        /// <summary>
        /// Public and static, so this form's position can be read without a reference to it.
        /// </summary>
        public static Point FormLocal;

        /// <summary>
        /// Codes as used here: 0 searching, 1 waiting after 51, 2 connected and ready, 3 size
        /// request due, 5 receiving, 6 assembling, 4 finished or refused.
        /// </summary>
        private ushort StateOnOff;

        private uint tempo;

        /// <summary>
        /// Value of tempo when 51 was sent; state 1 waits until tempo passes it by more than 8.
        /// </summary>
        private uint tempovolta;

        /// <summary>
        /// The state starts at 0, so the first tick tries to connect.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();

            // Criando diretorio do programa se não existir!
            if (!Directory.Exists(@"C:\Dorvetix IWC-107"))
            {
                Directory.CreateDirectory(@"C:\Dorvetix IWC-107");
            }

            // Inicializando o Device USB.
            Device = new UsbHidDevice(0x1234, 1);
            Device.OnConnected += DeviceOnConnected;
            Device.OnDisConnected += DeviceOnDisConnected;
            Device.DataReceived += DeviceDataReceived;

            // Iniciando USB...
            ComTimeout.Tick += new EventHandler(TimerEventProcessor);
            // At 100 ms per tick the wait in state 1 lasts nine ticks, about 0.9 s.
            ComTimeout.Interval = 100;
            ComTimeout.Enabled = true;
            ComTimeout.Start();
        }

        private void DeviceDataReceived(Byte[] data)
        {
            // Packets are only processed in state 5, set just before the size request is sent; data
            // arriving in any other state is dropped.
            if (StateOnOff == 5)
            {
                byte CHR = 0;
                // Reset for each packet; with 3 bytes or fewer rcv_checksum stays 0 and the check
                // fails.
                rcv_checksum = 0;
                calc_checksum = 0;

                // Byte 0 is skipped; bytes 1 and 2 carry the checksum, bytes 3 onward the payload.
                for (int i = 1; i < data.Length; i++)
                {
                    if (i < 3)
                    {
                        checksum[i - 1] = data[i];
                    }
                    else
                    {
                        rcv_checksum = (checksum[0] * 0x100) + checksum[1];
                        CHR = data[i];
                        // Zero bytes count as 0xAA. Example: payload 0x41, 0x00 sums to 0x41 +
                        // 0xAA = 0xEB, so the sender's checksum must be 0xFFFF − 0xEB = 0xFF14.
                        if (CHR == 0x00)
                        {
                            calc_checksum += 0xAA;
                        }
                        else
                        {
                            calc_checksum += CHR;
                        }

                        // The scan goes on after a match, so pack_size ends at the last 0x5E in
                        // the packet.
                        if (WaitPackage)
                        {
                            if (data[i] == 0x5E)
                            {
                                EndData = true;
                                pack_size = i;
                            }
                        }
                    }
                }

                // Verifica Checksum
                if ((rcv_checksum + calc_checksum) != 0xFFFF)
                {
                    // Não bate, Erro!
                    MessageBox.Show("ERRO: CHECKSUM " + calc_checksum.ToString() + "|" + rcv_checksum.ToString());
                    ErrorChecksum = true;
                    // A bad checksum is routed through the size handler, which refuses the transfer
                    // (50), both for the size reply and for a packet during the transfer.
                    ResultSize(data);
                }
                else
                {
                    // Bate Checksum, Continua...
                    if (WaitSize == true)
                    {
                        // WaitSize is tested before WaitPackage, so the first verified packet
                        // after the request is read as the size.
                        ResultSize(data);
                    }
                    else
                    {
                        if (WaitPackage == true)
                        {
                            if (EndData == true)
                            {
                                // Copies indices 3 through pack_size, so the 0x5E marker is part
                                // of the text. Example: marker at 20 copies 18 bytes, indices 3 to
                                // 20.
                                var Data = new Byte[pack_size - 2];
                                System.Buffer.BlockCopy(data, 3, Data, 0, pack_size - 2);

                                CharData = Encoding.ASCII.GetString(Data).ToCharArray();

                                string pacote = new string(CharData);

                                if (DataFile == String.Empty)
                                {
                                    DataFile = pacote;
                                }
                                else
                                {
                                    DataFile += pacote;
                                }
                                ResultPackage(data);
                            }
                            else
                            {
                                // Copies indices 3 to 64, so such a report must be at least 65
                                // bytes long.
                                var Data = new Byte[62];
                                System.Buffer.BlockCopy(data, 3, Data, 0, 62);

                                CharData = Encoding.ASCII.GetString(Data).ToCharArray();
                                string pacote = new string(CharData);

                                if (DataFile == String.Empty)
                                {
                                    DataFile = pacote;
                                }
                                else
                                {
                                    DataFile += pacote;
                                }
                                // Answered with 53, asking for the next packet.
                                KeepSending(data);
                            }
                        }
                    }
                }
            }
        }

        private void DeviceOnDisConnected()
        {
            ThreadSafe(delegate
            {
                RotinaFimUSB();
            });
        }

        /// <summary>
        /// Starts a new exchange only in state 2, through RotinaInicioUSB.
        /// </summary>
        private void DeviceOnConnected()
        {
            ThreadSafe(delegate
            {
                RotinaInicioUSB();
            });
        }

        /// <summary>
        /// Invoke waits until the delegate finishes, so the device callback returns only after the
        /// state change it caused is done.
        /// </summary>
        private void ThreadSafe(MethodInvoker method)
        {
            if (InvokeRequired)
            {
                Invoke(method);
            }
            else
            {
                method.Invoke();
            }
        }

        private void RotinaInicioUSB()
        {
            // Clears the screen, sends 51 and moves to state 1, where the timer waits before
            // asking the size.
            if (StateOnOff == 2)
            {
                LStatus.Text = "";
                LStatus.Text = "Comunicação iniciada";
                BTRelatorio.Enabled = false;
                LNome.Visible = false;
                BTCancela.Visible = true;
                BTCancela.Enabled = true;
                TextData.Clear();
                Device.SendCommandMessage(51);

                // Ajuste contador timeout
                tempovolta = tempo;
                StateOnOff = 1;
            }
        }

        private void RotinaFimUSB()
        {
            // Only resets after a completed or refused transfer (state 4); disconnects in other
            // states leave the state unchanged.
            if (StateOnOff == 4)
            {
                // Reinicia programa
                LStatus.Text = "Pressione UPLOAD no WeldChecker";
                ProgressData.Value = 0;
                pack_size = 0;
                BTRelatorio.Enabled = true;
                WaitSize = false;
                WaitPackage = false;
                EndData = false;
                Array.Clear(CharData, 0, CharData.Length);
                StateOnOff = 2;
            }
        }

        /// <summary>
        /// Takes both the size reply and any packet with a bad checksum onto the UI thread.
        /// </summary>
        private void ResultSize(Byte[] gotsize)
        {
            ThreadSafe(delegate
            {
                RotinaInicializaTransferencia(gotsize);
            });
        }

        private void BTCancela_Click(object sender, EventArgs e)
        {
            // Refuses with 50 and drops the connection; either way the state ends at 0, so the
            // timer searches for the device again.
            if (Device.IsDeviceConnected)
            {
                Device.SendCommandMessage(50);
                Device.Disconnect();
            }
            else
            {
                LStatus.Text = "Comunicação cancelada... Para reiniciar pressione UPLOAD no WeldChecker";
                ProgressData.Value = 0;
                pack_size = 0;
            }

            BTRelatorio.Enabled = true;
            BTCancela.Visible = false;
            BTCancela.Enabled = false;

            if (StateOnOff != 0)
            {
                StateOnOff = 0;
            }
        }



        private void BTRelatorio_Click(object sender, EventArgs e)
        {
            // Shown without blocking this form.
            FormTabela NewForm = new FormTabela();
            FormLocal = Location; // Desloca quando abre outro form

            NewForm.Show();
        }

        private void TextData_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks each typed character handled, so TextData shows only received data.
            e.Handled = true;
            MessageBox.Show("ATENÇÃO: Desabilitada Entrada pelo Teclado!!");
        }

        private void ResultPackage(Byte[] gotpack)
        {
            ThreadSafe(delegate
            {
                RotinaMontaArquivo(gotpack);
            });
        }

        private void KeepSending(Byte[] gotpack)
        {
            ThreadSafe(delegate
            {
                RotinaTransferencia(gotpack);
            });
        }

        private void RotinaInicializaTransferencia(Byte[] dt)
        {
            // With a bad checksum, refuses with 50 and passes through state 4 so RotinaFimUSB
            // resets to 2; otherwise reads the size and asks for packets.
            if (WaitSize == true || ErrorChecksum)
            {
                if (ErrorChecksum)
                {
                    Device.SendCommandMessage(50);
                    StateOnOff = 4;
                    RotinaFimUSB();
                }
                else
                {
                    // Bytes 3 to 6 carry the size, lowest byte first; on a little-endian machine
                    // 0x00, 0x10, 0x00, 0x00 gives 4096.
                    var _tamanhoarq = new Byte[4];

                    _tamanhoarq[0] = 0x00;
                    _tamanhoarq[1] = 0x00;
                    _tamanhoarq[2] = 0x00;
                    _tamanhoarq[3] = dt[6];     // BYTE MAIS ALTO
                    _tamanhoarq[2] = dt[5];
                    _tamanhoarq[1] = dt[4];
                    _tamanhoarq[0] = dt[3];     // BYTE MAIS BAIXO

                    uint h32 = BitConverter.ToUInt32(_tamanhoarq, 0);

                    //Inicialza barra progresso
                    ProgressData.Value = 0;
                    ProgressData.Maximum = (int)h32;
                    // Each acknowledged non-final packet steps the bar by 64.
                    ProgressData.Step = 64;
                    WaitSize = false;
                    LStatus.Text = "Iniciando a transferencia... ";
                    // Descarta o que sobrou de uma transferência cancelada ou recusada
                    DataFile = String.Empty;
                    // No end marker yet, packets expected, and 52 asks the device to start
                    // sending.
                    EndData = false;
                    WaitPackage = true;
                    Device.SendCommandMessage(52);
                }
            }
        }

        private void RotinaMontaArquivo(Byte[] dt)
        {
            // Runs on the final packet; the flags are cleared so later data is not taken as part
            // of this file.
            StateOnOff = 6;
            WaitPackage = false;
            EndData = false;
            string[] lines = DataFile.Split('\r');

            // The first line gives the file name, minus its last character; example: "ABC1x" gives
            // "ABC1".
            LNome.Text = lines.First();
            LNome.Text = LNome.Text.Remove(LNome.Text.Length-1);
            LNome.Visible = true;

            // Define barras de progresso
            ProgressData.Value = 0;
            ProgressData.Maximum = lines.Length;
            ProgressData.Step = 1;

            // Three or fewer lines hold no records to show.
            if (lines.Length <= 3)
            {
                // Erro nos dados do arquivo
                TextData.AppendText("Não há dados de solda neste arquivo!!\r\n");
            }
            else
            {
                //Imprimindo textos
                for (int i = 1; i < lines.Length - 1; i++)
                {
                    TextData.AppendText(lines[i].Replace(';', '|') + "\r\n");
                    ProgressData.PerformStep();
                }
            }

            try
            {
                // The name comes from the device, so the resolved path must start with the folder
                // plus a separator; a name such as "..\x" is refused.
                string caminhoArquivo = Path.GetFullPath(Path.Combine(@"C:\Dorvetix IWC-107", LNome.Text + ".iwc"));
                if (!caminhoArquivo.StartsWith(Path.GetFullPath(@"C:\Dorvetix IWC-107") + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    throw new IOException("Nome de arquivo inválido: " + LNome.Text);
                }

                // Apaga arquivo antigo se existir
                if (File.Exists(caminhoArquivo))
                {
                    // Deleting first makes AppendText start a new file holding only this transfer.
                    File.Delete(caminhoArquivo);
                }

                using (StreamWriter w = File.AppendText(caminhoArquivo))
                {
                    // Writes all of DataFile, name line and marker included.
                    w.Write(DataFile);
                }
            }
            catch (Exception exc)
            {
                // Any failure to save refuses the transfer and resets to state 2.
                MessageBox.Show(exc.Message);
                // Não salvou: recusa a transferência (50) em vez de informar o fim (54)
                Device.SendCommandMessage(50);
                BTCancela.Visible = false;
                BTCancela.Enabled = false;
                StateOnOff = 4;
                RotinaFimUSB();
                return;
            }

            // Success: 54 reports the end, and state 4 waits for the disconnect that RotinaFimUSB
            // turns into state 2.
            ProgressData.Value = lines.Length;
            LStatus.Text = "Transferência Completa!!";
            DataFile = String.Empty;
            Device.SendCommandMessage(54);
            BTCancela.Visible = false;
            BTCancela.Enabled = false;
            StateOnOff = 4;
        }

        private void RotinaTransferencia(Byte[] dt)
        {
            LStatus.Text = "Transferindo... ";

            // Once the bar is full only the final packet is left, so cancelling is no longer
            // offered.
            if (ProgressData.Value >= ProgressData.Maximum)
            {
                LStatus.Text = "Montando...";
                BTCancela.Visible = false;
                BTCancela.Enabled = false;
            }
            
            ProgressData.PerformStep();
            Device.SendCommandMessage(53);
        }

        /// <summary>
        /// Counts ticks and advances states 0, 1 and 3; the other states move only on device
        /// events.
        /// </summary>
        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            tempo++;

            if (StateOnOff == 0)
            {
                // Se StateOnOff = 0 ~> Tenta estabelecer comunicação com o dispositivo
                Device.Connect();

                // Conectado, inicia comunicação
                if (Device.IsDeviceConnected)
                {
                    StateOnOff = 2;
                    RotinaInicioUSB();
                }
                else
                {
                    // Replaces only the starting text, so a later status stays while searching.
                    if (LStatus.Text == "Iniciando...")
                    {
                        LStatus.Text = "Não encontrou USB";
                    }
                }

            }
            else
            {
                if (StateOnOff == 1)
                {
                    // Se StateOnOff = 1 ~> Aguarda passar 8 ciclos do timer para pergunta de tamanho
                    if (tempo > tempovolta + 8)
                    {
                        // Example: with tempovolta 20 this happens on tick 29.
                        StateOnOff = 3;
                    }
                }
                else
                {
                    if (StateOnOff == 3)
                    {
                        // Se StateOnOff = 3 ~> Pergunta tamanho
                        LStatus.Text = "Aguardando o tamanho...";
                        // Flags are set before 55 is sent and the state is 5, so the reply is
                        // handled as the size.
                        WaitSize = true;
                        ErrorChecksum = false;

                        StateOnOff = 5;
                        Device.SendCommandMessage(55);
                    }
                }
            }
        }
    }
}
