// Stand-in for the mail server: a plain SMTP receiver on 127.0.0.1 that takes every session on its
// own (the game's SmtpClient keeps its session open after a send), reads each mail with MimeKit,
// prints it (from, to, subject, body) and keeps it in Mails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MimeKit;

namespace Servers
{
    public sealed class MailSink : IDisposable
    {
        readonly TcpListener listener;
        public readonly List<MimeMessage> Mails = new List<MimeMessage>();

        public MailSink(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(Accept);
        }

        async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Session(client));
            }
        }

        async Task Session(TcpClient client)
        {
            using (client)
            using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
            using (StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" })
            {
                await writer.WriteLineAsync("220 localhost mail sink");
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    if (verb == "QUIT")
                    {
                        await writer.WriteLineAsync("221 Bye");
                        return;
                    }
                    if (verb != "DATA")
                    {
                        await writer.WriteLineAsync("250 OK");
                        continue;
                    }
                    await writer.WriteLineAsync("354 End data with <CR><LF>.<CR><LF>");
                    StringBuilder data = new StringBuilder();
                    while ((line = await reader.ReadLineAsync()) != null && line != ".")
                        data.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                    Receive(MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(data.ToString()))));
                    await writer.WriteLineAsync("250 OK");
                }
            }
        }

        void Receive(MimeMessage mail)
        {
            // Printed before it is kept: reading a body moves the stream under it, so two threads
            // must not read the same mail at once.
            Console.WriteLine("Mail from " + mail.From + " to " + mail.To + "\nSubject: " + mail.Subject + "\n" + (mail.HtmlBody ?? mail.TextBody));
            lock (Mails) Mails.Add(mail);
        }

        public void Dispose() { listener.Stop(); }
    }
}
