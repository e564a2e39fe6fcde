/*
 * Reads lines from standard input, runs each as a handler action with an optional view state, and
 * prints the handler's answer followed by the current install command line.
 */
using System;
using GenericSetup.EventHandlers;
using H2OSciter;
using JDownloader.EventHandlers;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            var handler = new Setting1EventHandler();
            var callback = new SciterValue(answer => Console.WriteLine(answer));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Splitting at the first space only keeps spaces inside the view state.
                var parts = line.Split(' ', 2);
                handler.Run(new SenderArgs { Action = parts[0] }, parts.Length > 1 ? parts[1] : null, callback);
                Console.WriteLine(CarrierService.RuntimeInstallCommandLine);
            }
        }
    }
}
