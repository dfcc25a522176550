using System;
using System.Net.Sockets;

namespace Updater
{
    enum SILENT_MODE { SILENT, NOSILENT, FROMFILE };

    public static class Updater
    {
        public static bool ConnectionExists()
        {
            try
            {
                TcpClient clnt = new TcpClient("lanrovex.example", 80);
                clnt.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string GetCommandLineArgs(int count) // argumenty z linii poleceń, z którymi Updater uruchamia się ponownie:
            // 0 - ścieżka samego programu, w przeciwnym razie wszystkie pozostałe argumenty w cudzysłowach
        {
            string result = string.Empty;
            String[] args = Environment.GetCommandLineArgs();

            if (count == 0)
            {
                return args[0];
            }

            for (int i = 1; i < args.Length; i++)
            {
                result += "\"" + args[i] + "\" ";
            }

            return result;
        }
    }
}
