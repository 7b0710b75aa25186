using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using IOPath = System.IO.Path;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OyunHost;
using UnityEngine;
using Xunit;

/// <summary>
/// A two-player game: the Photon server stand-in and the other player each in their own program,
/// started here; this test's player runs in the test's own process, in real time, so its scene can
/// be looked into.
/// </summary>
public abstract class CokOyunculuTesti : OyunTesti
{
    protected readonly string Adres;
    readonly Process sunucu;
    protected readonly Konsol GercekZamanli;

    protected CokOyunculuTesti()
    {
        // Binding port 0 makes the system pick a free loopback port, which is read back from
        // LocalEndpoint. The listener is stopped straight away so the server process can bind that
        // port itself.
        var dinleyici = new TcpListener(IPAddress.Loopback, 0);
        dinleyici.Start();
        Adres = "127.0.0.1:" + ((IPEndPoint)dinleyici.LocalEndpoint).Port;
        dinleyici.Stop();
        Environment.SetEnvironmentVariable("PHOTON_SERVER", Adres);
        sunucu = Baslat("PhotonServer.dll", Adres, null);
        // Reading the first output line blocks until the server prints its banner, so nothing
        // tries to connect before it is listening; any other first line fails the test here.
        Assert.StartsWith("Photon server stand-in listening", sunucu.StandardOutput.ReadLine());
        // A wait of n frames steps the engine n times with a 15 ms sleep after each step, close to
        // the 1/60 s frame, so network messages get real time to arrive between frames.
        GercekZamanli = new Konsol(Cikti, n => { for (int i = 0; i < n; i++) { Engine.Step(); Thread.Sleep(15); } });
    }

    static Process Baslat(string dll, string arg, string prefs)
    {
        var bilgi = new ProcessStartInfo("dotnet", IOPath.Combine(AppContext.BaseDirectory, dll) + " " + arg)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
        };
        // Only the other player's process gets its own PLAYERPREFS_FILE, so its saved values never
        // mix with this process's.
        if (prefs != null) bilgi.Environment["PLAYERPREFS_FILE"] = prefs;
        return Process.Start(bilgi);
    }

    /// <summary>Runs lines in this process's player, in real time; returns its screen.</summary>
    protected string Ben(params string[] satirlar)
    {
        foreach (var s in satirlar) GercekZamanli.Calistir(s);
        return Calistir();
    }

    /// <summary>Lets this player run until its screen shows the text (at most the given seconds).</summary>
    protected string BenBekle(string metin, float saniye = 10)
    {
        string ekran = Ben();
        // This polls in steps of 0.25 s of game time, so the default of 10 s allows at most 40
        // waits before the assert fails.
        for (float t = 0; t < saniye && !ekran.Contains(metin); t += 0.25f) ekran = Ben("wait 0.25");
        Assert.Contains(metin, ekran);
        return ekran;
    }

    protected sealed class Diger : IDisposable
    {
        readonly Process p;
        readonly BlockingCollection<string> satirlar = new BlockingCollection<string>();
        public readonly string Prefs = IOPath.Combine(IOPath.GetTempPath(), "oyun-diger-" + Guid.NewGuid().ToString("N") + ".txt");

        public Diger(params string[] prefs)
        {
            // Each argument becomes one "key=value" line, the form the PlayerPrefs file is read
            // in.
            File.WriteAllLines(Prefs, prefs);
            p = Baslat("Oyun.Host.dll", "", Prefs);
            // A background thread copies every output line into a blocking queue, so Ekran can
            // wait with a timeout instead of hanging on ReadLine. CompleteAdding at the end of the
            // stream makes TryTake return false once the queue is drained.
            new Thread(() =>
            {
                string s;
                while ((s = p.StandardOutput.ReadLine()) != null) satirlar.Add(s);
                satirlar.CompleteAdding();
            }) { IsBackground = true }.Start();
        }

        public void Yaz(params string[] komutlar) { foreach (var k in komutlar) p.StandardInput.WriteLine(k); }

        /// <summary>Its screen, once the lines sent before have run.</summary>
        public string Ekran()
        {
            Yaz("show");
            var ekran = new System.Text.StringBuilder();
            string s;
            while (satirlar.TryTake(out s, 30000) && s != "===") ekran.AppendLine(s.StartsWith("--- ") ? "" : s);
            return ekran.ToString();
        }

        public string Bekle(string metin, float saniye = 10)
        {
            string ekran = Ekran();
            // Each round sends "wait 0.25" and reads a fresh screen, so at most saniye / 0.25
            // rounds run before the assert.
            for (float t = 0; t < saniye && !ekran.Contains(metin); t += 0.25f) { Yaz("wait 0.25"); ekran = Ekran(); }
            Assert.Contains(metin, ekran);
            return ekran;
        }

        public void Dispose()
        {
            // Errors from a process that has already gone are swallowed so that the prefs file is
            // still deleted. A host that has not exited within 3 s is killed.
            try { Yaz("quit"); p.StandardInput.Close(); if (!p.WaitForExit(3000)) p.Kill(); } catch (Exception) { }
            File.Delete(Prefs);
        }
    }

    /// <summary>The other player creates a room of that name (with that map) and waits in its lobby.</summary>
    protected Diger OdaKuran(string oda, int harita = 0)
    {
        var diger = new Diger(HaritaYoneticisi.PREF_HARITADA_KALINAN_LEVEL + "0=6");
        diger.Yaz("wait 0.2", "tap UIAnaMenu.CokOyunculuAc", "wait 0.5", "tap UICokOyunculuMenu.OyunKurMenuAc");
        // Each HaritaSec tap advances the map choice by one, so harita taps starting from map 0
        // select map number harita, as the test with harita: 1 checks.
        for (int i = 0; i < harita; i++) diger.Yaz("tap UICokOyunculuMenu.HaritaSec 1");
        diger.Yaz("type OyunAdi " + oda, "tap UICokOyunculuMenu.OyunKur");
        // Waiting until the lobby shows ensures the room exists before this player tries to join
        // it.
        diger.Bekle("Menu_MultiplayerGiris");
        return diger;
    }

    protected string Katil(string oda)
    {
        Ben("tap UIAnaMenu.CokOyunculuAc", "wait 0.5", "tap UICokOyunculuMenu.OyunaKatilMenuAc", "type katinacakOda " + oda, "tap UICokOyunculuMenu.OyunaKatil");
        return BenBekle("Menu_MultiplayerGiris");
    }

    public override void Dispose()
    {
        PhotonNetwork.Disconnect();
        try { sunucu.Kill(); } catch (Exception) { }
        // Clearing the variable keeps later tests in this process from connecting to the server
        // that was just killed.
        Environment.SetEnvironmentVariable("PHOTON_SERVER", null);
        base.Dispose();
    }
}
