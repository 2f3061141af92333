/*
 * Stand-in for the game client, not the real one: it writes the folder it was started in to
 * started.txt in that folder and exits. Built to system/L2.exe under the launcher's folder.
 */
using System;
using System.IO;
static class L2 {
    static void Main(){File.WriteAllText("started.txt",Environment.CurrentDirectory);}
}
