// Stand-in for the mail server: netDumbster's SMTP server on 127.0.0.1, printing each mail it
// receives (from, to, subject, body).
using System;
using System.Net;
using netDumbster.smtp;

namespace Servers
{
    public sealed class MailSink : IDisposable
    {
        public readonly SimpleSmtpServer Server;

        public MailSink(int port)
        {
            Server = Configuration.Configure().WithAddress(IPAddress.Loopback).WithPort(port).Build();
            Server.MessageReceived += (sender, args) =>
            {
                SmtpMessage mail = args.Message;
                Console.WriteLine("Mail from " + mail.FromAddress + " to " + string.Join(", ", (object[])mail.ToAddresses) +
                    "\nSubject: " + mail.Subject + "\n" + mail.MessageParts[0].BodyData);
            };
        }

        public void Dispose() { Server.Dispose(); }
    }
}
