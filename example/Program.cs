// The game's start: the console host. It registers the scenes and resources, starts "AnaMenu",
// (or the scene named by the first argument), runs the frame loop at 60 frames a second and takes the player's input as typed lines (Konsol).
// Settings: PLAYERPREFS_FILE (the player's saved data), PHOTON_SERVER (host:port of the Photon
// server stand-in).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace OyunHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var satirlar = new BlockingCollection<string>();
            new Thread(() =>
            {
                string s;
                while ((s = Console.ReadLine()) != null) satirlar.Add(s);
                satirlar.CompleteAdding();
            }) { IsBackground = true }.Start();

            var saat = Stopwatch.StartNew();
            long kare = 0;
            void Kare()
            {
                kare++;
                long bekle = kare * 1000 / 60 - saat.ElapsedMilliseconds;
                if (bekle > 0) Thread.Sleep((int)bekle);
                Engine.Step();
            }

            var konsol = new Konsol(Console.Out, n => { for (int i = 0; i < n && !Engine.QuitRequested; i++) Kare(); });
            Konsol.SahneleriKaydet();
            Engine.LoadScene(args.Length > 0 ? args[0] : "AnaMenu");
            Kare();
            while (!Engine.QuitRequested)
            {
                if (satirlar.TryTake(out string satir))
                {
                    if (!konsol.Calistir(satir)) break;
                }
                else if (satirlar.IsCompleted) break;
                else Kare();
            }
            Console.Out.Flush();
            return 0;
        }
    }
}
