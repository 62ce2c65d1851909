using System;
using System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        // Returns once MainForm closes; the Exit below ends the process outright.
        Application.Run(new MainForm());
        // Mono's RabbitMQ provider keeps its pooled broker connections, and their threads, open.
        Environment.Exit(0);
    }
}
