// Runs the servers stand-in until it is stopped: the download server on 127.0.0.1:8642 serving
// stubs/downloads (or the folder given), and the mail sink on 127.0.0.1:2525.
using System;
using System.Threading;
using Servers;

string folder = args.Length > 0 ? args[0] : "stubs/downloads";
using (new DownloadServer(folder, 8642))
using (new MailSink(2525))
{
    Console.WriteLine("Download server on http://127.0.0.1:8642/ serving " + folder + "; mail sink on 127.0.0.1:2525.");
    Thread.Sleep(Timeout.Infinite);
}
