/*
 * Test base that gives each test a fresh temporary prefs file and an English locale, then drives
 * the host with text commands, captures console output and reads game state through the game
 * manager singleton.
 */
using System;
using System.IO;
using Ocean.Example;
using UnityEngine;

namespace Ocean.Tests
{
    /// <summary>Each test starts from its own saves file on an English machine.</summary>
    public abstract class World
    {
        protected World()
        {
            Environment.SetEnvironmentVariable("OCEAN_PREFS", Path.GetTempFileName());
            Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
            // Reload comes after both variables are set, so prefs are read from the new empty
            // file.
            PlayerPrefs.Reload();
        }

        protected static void Do(params string[] commands)
        {
            foreach (string c in commands) Host.Do(c);
        }

        /// <summary>Writes what the output of the commands printed.</summary>
        protected static string Printed(params string[] commands)
        {
            TextWriter old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { Do(commands); }
            finally { Console.SetOut(old); }
            return sw.ToString();
        }

        protected static void NewGame()
        {
            Host.Start();
            Do("click NewGame", "wait 1");
        }

        protected static Inventory Backpack { get { return GameManager.Instance.inventory; } }
        protected static Player Player { get { return GameManager.Instance.player; } }
        /// <summary>
        /// Reads the text of the first Text component found under the mission panel.
        /// </summary>
        protected static string MissionText { get { return GameManager.Instance.missions.misPanel.GetComponentInChildren<UnityEngine.UI.Text>().text; } }

        protected static void Saves(int count)
        {
            PlayerPrefs.SetInt("maxSlot", count);
            // Saves(2) sets maxSlot to 2, date1 to "26-12-01" and date2 to "26-12-02".
            for (int i = 1; i <= count; i++) PlayerPrefs.SetString("date" + i, "26-12-0" + i);
        }
    }
}
