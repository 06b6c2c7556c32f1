/*
 * Keeps a child executable running. Main sets up the console, prints a timestamped start line,
 * then hands over to StartNova. StartNova launches the process, waits for it to exit, logs a
 * timestamped restart notice with a beep, and launches it again. If launching throws, the error is
 * printed once and the thread spins so the window stays open.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
class Restarter 
{
    static void Main()
    {
        Console.CursorVisible = false;
        Console.Title = "NovaEMU Restarter";
        Console.ForegroundColor = ConsoleColor.Cyan;
        Console.WriteLine("NovaEMU Restarter par Jean Martin & Paul Durand");
        Console.WriteLine();
        Thread.Sleep(2000);
        Console.ForegroundColor = ConsoleColor.Gray;
        Console.Write("["); Console.Write(DateTime.Now.ToString()); Console.Write("] ");
        Console.ForegroundColor = ConsoleColor.Green; Console.Write("Démarrage de NovaEMU en cours..."); Console.WriteLine();
        StartNova();
    }

    static void StartNova()
    {
        start:
        try
        {
            Process p;
            p = new Process();
            p.StartInfo.FileName = "NovaEMU.exe";
            p.Start();
            // Blocks until the child exits for any reason, so even a normal exit is logged as a
            // crash and restarted.
            p.WaitForExit();
            p.Dispose();
            Console.ForegroundColor = ConsoleColor.Gray; Console.Write("["); Console.Write(DateTime.Now.ToString()); Console.Write("] ");
            Console.ForegroundColor = ConsoleColor.Red; Console.Write("NovaEMU a bugué ! Redémarrrage...\n");
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.Beep();
            // The restart jumps back to the start of this method, so restarts don't nest
            // and the try block never returns normally.
            goto start;
        }
        catch (Exception e)
        {
            Console.Beep();
            Console.ForegroundColor = ConsoleColor.Gray; Console.Write("["); Console.Write(DateTime.Now.ToString()); Console.Write("] ");
            // Native code 2 means file not found, so only that case gets the dedicated message;
            // other failures print the exception text.
            Console.ForegroundColor = ConsoleColor.Red; Console.Write(e is Win32Exception { NativeErrorCode: 2 } ? "Le fichier NovaEMU.exe n'a pas été trouvé !" : e.Message);
        }
        // Busy-waits forever so the error stays visible instead of the console closing.
        while (true) { }
    }

}
