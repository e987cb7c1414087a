// The host example: plays Unity's part for the game in a console, and no more. It puts the game's Main on a
// GameObject, runs the frame loop at a fixed step in real time, and carries out the lines typed (or piped) in:
//   click PATH | toggle PATH on|off | type PATH TEXT | wait SECONDS | show | quit
// PATH names an object under the UI root by its path or the end of it, e.g. "LoginBtn" or "Bottom/hero".
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// One EngineHost.Step advances the game by 1/30 s, about 33.3 ms; the loop below sleeps so
        /// that these steps also line up with real time.
        /// </summary>
        const float fStep = 1f / 30f;

        public static int Main(string[] args)
        {
            // Reading the console blocks, so a background thread pushes each line into this queue
            // and marks it complete when input ends, for example when a piped file runs out;
            // IsBackground lets the process exit while that thread still waits in ReadLine.
            BlockingCollection<string> ltLine = new BlockingCollection<string>();
            Thread aReader = new Thread(() =>
            {
                string strLine;
                while ((strLine = Console.In.ReadLine()) != null)
                {
                    ltLine.Add(strLine);
                }
                ltLine.CompleteAdding();
            });
            aReader.IsBackground = true;
            aReader.Start();

            // Adding Main to a new GameObject is what starts the game; after this the host reaches
            // the game only through EngineHost.
            new GameObject("Main").AddComponent<global::Main>();

            Stopwatch aClock = Stopwatch.StartNew();
            double fNextMs = 0;
            float fWait = 0;
            while (!Application.bQuit)
            {
                // Input is read only while no wait is pending. "wait 1" sets fWait to 1, and
                // frames then run until it falls to zero or below, which is 30 steps of 1/30 s.
                if (fWait <= 0)
                {
                    string strLine;
                    if (ltLine.TryTake(out strLine))
                    {
                        if (!RunLine(strLine.Trim(), ref fWait))
                        {
                            break;
                        }
                        // The loop goes straight back for the next queued line without stepping a
                        // frame, so several commands in a row all act before the next frame.
                        continue;
                    }
                    // Input has ended and the queue is empty, so a piped script ends the run after
                    // its last line and any wait it set.
                    if (ltLine.IsCompleted)
                    {
                        break;
                    }
                }

                EngineHost.Step(fStep);
                fWait -= fStep;
                // fNextMs is when the next frame is due, counted from the start. If the loop falls
                // behind, fSleep is negative and frames run back to back until they catch up.
                fNextMs += fStep * 1000;
                double fSleep = fNextMs - aClock.Elapsed.TotalMilliseconds;
                if (fSleep > 0)
                {
                    Thread.Sleep((int)fSleep);
                }
            }
            Application.Quit();
            return 0;
        }

        static bool RunLine(string strLine, ref float fWait)
        {
            // Blank lines and lines starting with # are skipped without an echo, so scripts can
            // carry their own comments.
            if (strLine.Length == 0 || strLine.StartsWith("#"))
            {
                return true;
            }
            Console.WriteLine("> " + strLine);
            // The line splits into the command word and the rest. "type Login/name Bob Smith"
            // gives "type" and "Login/name Bob Smith".
            string[] arrWord = strLine.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string strRest = arrWord.Length > 1 ? arrWord[1].Trim() : "";
            switch (arrWord[0])
            {
                case "click":
                    Report(EngineHost.Click(strRest), strRest);
                    break;
                case "toggle":
                    {
                        // The last word is the state. "toggle Bottom/hero on" gives path
                        // "Bottom/hero" and on; any other ending means off, and a lone path with
                        // no state is also off.
                        int nSpace = strRest.LastIndexOf(' ');
                        string strPath = nSpace < 0 ? strRest : strRest.Substring(0, nSpace);
                        Report(EngineHost.SetToggle(strPath, strRest.EndsWith(" on")), strPath);
                    }
                    break;
                case "type":
                    {
                        // The first word is the path and everything after it, spaces included, is
                        // the text; a missing text types an empty string.
                        string[] arrPathText = strRest.Split(' ', 2);
                        Report(EngineHost.Type(arrPathText[0], arrPathText.Length > 1 ? arrPathText[1] : ""), arrPathText[0]);
                    }
                    break;
                case "wait":
                    // The invariant culture makes "0.5" parse the same on every system locale.
                    fWait = float.Parse(strRest, System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "show":
                    Console.Write(EngineHost.Dump());
                    break;
                case "quit":
                    // Returning false makes the main loop break and quit.
                    return false;
                default:
                    Console.WriteLine("unknown command: " + arrWord[0] + " (click, toggle, type, wait, show, quit)");
                    break;
            }
            return true;
        }

        /// <summary>
        /// Only a failed action prints anything; a success stays silent.
        /// </summary>
        static void Report(bool bDone, string strPath)
        {
            if (!bDone)
            {
                Console.WriteLine("nothing to act on at " + strPath);
            }
        }
    }
}
