// The host: starts the game at the logo scene, runs frames and prints the labels on screen each
// time they change. It stops on Application.Quit or after a bound of frames; then it starts the
// game once more in the same process, as a returning player.
using System;
using System.IO;
using AssemblyCSharp;
using UnityEngine;

public static class Program
{
    const int FRAMES = 400;

    public static void Main()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-example");
        Directory.CreateDirectory(Application.persistentDataPath);
        File.Delete(TableMgr.GetSaveFilePath());
        Engine.sceneBuilder = Scenes.Build;

        for (int run = 1; run <= 2 && !Application.isQuitRequested; run++)
        {
            Console.WriteLine("=== run " + run + ": Logo");
            Application.LoadLevel("Logo");
            string shown = "";
            for (int frame = 0; frame < FRAMES && !Application.isQuitRequested; frame++)
            {
                Engine.Frame();
                string screen = Scenes.Screen();
                if (screen != shown && screen != "")
                    Console.Write("--- frame " + Time.frameCount + ", " + Application.loadedLevelName + "\n" + screen);
                shown = screen;
            }
            Constant cons = Constant.Instance;
            Console.Write("--- stopped at frame " + Time.frameCount + ", " + Application.loadedLevelName + "\n" + Scenes.Screen());
            Console.WriteLine("player " + cons.userName + " \"" + cons.userNick + "\": BP " + cons.userBP + ", money " + cons.userM + ", gold " + cons.userGold);
        }
    }
}
