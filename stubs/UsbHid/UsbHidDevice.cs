// STAND-IN: replaces both the USB HID library and the weld checker, which can't be had here.
// The log stored in the weld checker is the file named by the environment variable WELDCHECKER_LOG;
// the device is there, with an upload waiting, while that file exists, and writing the file again is
// pressing UPLOAD. Every byte sent comes from that file. Replies and events are raised from this
// class's own thread, as a real receive thread would.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace UsbHid
{
    public class UsbHidDevice
    {
        public event Action OnConnected;

        public event Action OnDisConnected;

        public event Action<byte[]> DataReceived;

        private readonly string caminhoLog = Environment.GetEnvironmentVariable("WELDCHECKER_LOG");

        private readonly BlockingCollection<Action> fila = new BlockingCollection<Action>();

        private readonly object trava = new object();

        private volatile bool conectado;

        // Carimbo (data e tamanho) do log desta sessão e do já enviado ou cancelado; outro é um UPLOAD novo.
        private string carimboSessao;

        private string carimboAtendido;

        private byte[] arquivo;

        private int posicao;

        public UsbHidDevice(int vendorId, int productId)
        {
            var thread = new Thread(Executa);
            thread.IsBackground = true;
            thread.Start();
        }

        public bool IsDeviceConnected
        {
            get { return conectado; }
        }

        public void Connect()
        {
            Chega();
        }

        public void Disconnect()
        {
            conectado = false;
        }

        public void SendCommandMessage(byte comando)
        {
            if (!conectado)
            {
                return;
            }

            switch (comando)
            {
                case 55:
                    // Tamanho do log, little-endian nos bytes 3 a 6
                    arquivo = File.ReadAllBytes(caminhoLog);
                    Envia(BitConverter.GetBytes(arquivo.Length));
                    break;
                case 52:
                    posicao = 0;
                    EnviaPacote();
                    break;
                case 53:
                    EnviaPacote();
                    break;
                case 54:
                case 50:
                    // Fim da sessão: o aparelho sai e espera o próximo UPLOAD
                    lock (trava)
                    {
                        conectado = false;
                        carimboAtendido = carimboSessao;
                    }
                    fila.Add(() => OnDisConnected?.Invoke());
                    break;
            }
        }

        // Pacotes de 62 bytes do log; o último leva o resto, o marcador de fim 0x5E e zeros
        private void EnviaPacote()
        {
            int tamanho = Math.Min(arquivo.Length - posicao, 62);
            var payload = new byte[62];
            Buffer.BlockCopy(arquivo, posicao, payload, 0, tamanho);
            if (tamanho < 62)
            {
                payload[tamanho] = 0x5E;
            }
            posicao += tamanho;
            Envia(payload);
        }

        // Monta o report de 65 bytes: [0] id, [1],[2] checksum big-endian, [3..64] payload
        private void Envia(byte[] payload)
        {
            var report = new byte[65];
            Buffer.BlockCopy(payload, 0, report, 3, payload.Length);

            int soma = 0;
            for (int i = 3; i < report.Length; i++)
            {
                soma += report[i] == 0x00 ? 0xAA : report[i];
            }
            int checksum = 0xFFFF - soma;
            report[1] = (byte)(checksum >> 8);
            report[2] = (byte)checksum;

            fila.Add(() => DataReceived?.Invoke(report));
        }

        // O aparelho chega quando há um UPLOAD aguardando
        private bool Chega()
        {
            lock (trava)
            {
                var info = caminhoLog == null ? null : new FileInfo(caminhoLog);
                string carimbo = info != null && info.Exists ? info.LastWriteTimeUtc.Ticks + "/" + info.Length : null;
                if (conectado || carimbo == null || carimbo == carimboAtendido)
                {
                    return false;
                }
                carimboSessao = carimbo;
                conectado = true;
                return true;
            }
        }

        private void Executa()
        {
            while (true)
            {
                Action acao;
                if (fila.TryTake(out acao, 100))
                {
                    // O aparelho responde no proximo ciclo de leitura do HID, como um aparelho real
                    Thread.Sleep(10);
                    acao();
                    continue;
                }

                if (Chega())
                {
                    OnConnected?.Invoke();
                }
            }
        }
    }
}
