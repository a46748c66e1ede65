/*
 * xUnit tests that build a throwaway game folder under the temp directory, point the settings at
 * it, open the main window and drive it through its private fields, which they read by reflection.
 * xUnit makes a new instance per test, so each test gets its own root folder, which Dispose
 * deletes. maps.list and buses.list live in the working directory: the window reads them and the
 * start button writes them. The constructor and Dispose therefore clear them, and parallel test
 * runs are turned off for the assembly. Helpers find rows by their shown text, since several rows
 * can share one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Calrovik;
using log4net;
using log4net.Config;
using MetroFramework.Controls;
using Xunit;
using Window = startOMSI.startOMSI;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace startOMSI.Tests
{
    // Each test makes a game folder, creates the window as Program does and works it through its
    // controls.
    public class WindowTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each test instance gets its own
        /// folder name.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "startOMSI-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Last window opened; open disposes the previous one and Dispose disposes this one.
        /// </summary>
        private Window window;

        public WindowTests()
        {
            // File.Delete does nothing when the file is absent; clearing the lists keeps an
            // earlier test's start from colouring rows.
            File.Delete("maps.list");
            File.Delete("buses.list");
        }

        public void Dispose()
        {
            if (window != null)
            {
                window.Dispose();
            }
            File.Delete("maps.list");
            File.Delete("buses.list");
            Directory.Delete(root, true);
        }

        private static void write(string path, params string[] lines)
        {
            // Creates missing parent folders first, so the helpers can write into nested map and
            // vehicle folders in any order.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }

        private static void map(string game, string folder, string name, string ai, string park)
        {
            // global.cfg holds a [name] tag on one line and the shown map name on the next.
            write(Path.Combine(game, "maps", folder, "global.cfg"), "[name]", name);
            // The AI list line is a vehicle path, a tab and a number; the park list holds a bare
            // path or is empty.
            write(Path.Combine(game, "maps", folder, "ailists.cfg"), ai);
            write(Path.Combine(game, "maps", folder, "parklist_p.txt"), park);
        }

        private static void bus(string game, string folder, string file, string make, string model)
        {
            // Make and model follow the [friendlyname] tag; the list shows them joined by a space,
            // e.g. MAN and SD202 as MAN SD202.
            write(Path.Combine(game, "Vehicles", folder, file), "[friendlyname]", make, model);
        }

        // Grundorf and Spandau are ticked, "Hidden map" is a dot-folder; Old is listed only by the
        // hidden map, .Hidden is a hidden vehicle folder.
        private string game(string relative)
        {
            string g = Path.Combine(root, relative);
            map(g, "Grundorf", "Grundorf", "Vehicles\\MAN\\SD202.bus\t5", "vehicles\\Citaro\\c.bus");
            map(g, "Spandau", "Spandau", "vehicles\\Citaro\\c.bus\t3", "");
            map(g, ".Hidden", "Hidden map", "vehicles\\Old\\o1.bus\t1", "");
            // Nomap has no AI or park list, and the listing test expects it left out.
            write(Path.Combine(g, "maps", "Nomap", "global.cfg"), "[name]", "No map");
            // Only Grundorf gets a picture; the map test checks its 30x20 size, and Hidden map
            // falls back to noimg.
            using (Bitmap picture = new Bitmap(30, 20))
            {
                picture.Save(Path.Combine(g, "maps", "Grundorf", "picture.jpg"), ImageFormat.Jpeg);
            }
            bus(g, "MAN", "SD202.bus", "MAN", "SD202");
            // The _trail and _heck files add no rows: the listing expects only MAN SD202 from the
            // MAN folder.
            bus(g, "MAN", "SD202_trail.bus", "MAN", "Trailer");
            bus(g, "MAN", "SD202_heck.bus", "MAN", "Rear");
            bus(g, "Citaro", "c.bus", "Mercedes", "Citaro");
            bus(g, "Old", "o1.bus", "Old", "Bus");
            bus(g, "Old", "o2.bus", "Old", "Bus");
            bus(g, ".Hidden", "h.bus", "Hidden", "Bus");
            // An empty vehicle folder, which yields no row.
            Directory.CreateDirectory(Path.Combine(g, "Vehicles", "Empty"));
            return g;
        }

        private Window open(string game)
        {
            // Set in memory without saving, so the window opens in English on this game folder.
            Properties.Settings.Default.language = "en";
            Properties.Settings.Default.folder_OMSI = game;
            if (window != null)
            {
                window.Dispose();
            }
            window = new Window();
            window.Show();
            return window;
        }

        private T get<T>(string name)
        {
            // A wrong field name makes GetField return null and the call throw
            // NullReferenceException; a wrong T throws InvalidCastException.
            return (T)typeof(Window).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
        }

        private CustomCheckedListBox mapsLB { get { return get<CustomCheckedListBox>("mapsLB"); } }

        private CustomCheckedListBox busesLB { get { return get<CustomCheckedListBox>("busesLB"); } }

        private static int[] rows(CheckedListBox lb, string name)
        {
            // Two rows can share a name, e.g. both Old Bus rows, so every matching index is
            // returned.
            return Enumerable.Range(0, lb.Items.Count).Where(i => (string)lb.Items[i] == name).ToArray();
        }

        private static bool ticked(CheckedListBox lb, string name)
        {
            // At least one row must match, so a missing name gives false instead of a vacuous
            // true.
            return rows(lb, name).Length > 0 && rows(lb, name).All(i => lb.GetItemChecked(i));
        }

        private static bool unticked(CheckedListBox lb, string name)
        {
            return rows(lb, name).Length > 0 && rows(lb, name).All(i => !lb.GetItemChecked(i));
        }

        private Color colour(string statusField, CheckedListBox lb, string name)
        {
            // The Status array runs parallel to the rows; the first matching row's entry is used.
            return get<Status[]>(statusField)[rows(lb, name)[0]].background;
        }

        // Ticks or unticks the row and selects it, as a click on it does.
        private static void click(CheckedListBox lb, int row, bool tick)
        {
            lb.SetItemChecked(row, tick);
            lb.SelectedIndex = row;
        }

        [Fact]
        public void ListsMapsAndVehiclesOfTheGameFolder()
        {
            // Runs the same checks on a game folder one level and two levels below root.
            foreach (string folder in new[] { "game", Path.Combine("checker", "game") })
            {
                open(game(folder));
                // Both lists are sorted before comparing, so row order is not asserted; the
                // .Hidden map shows as Hidden map.
                Assert.Equal(new[] { "Grundorf", "Hidden map", "Spandau" }, mapsLB.Items.Cast<string>().OrderBy(n => n));
                Assert.Equal(new[] { "Hidden Bus", "MAN SD202", "Mercedes Citaro", "Old Bus", "Old Bus" }, busesLB.Items.Cast<string>().OrderBy(n => n));
                Assert.True(ticked(mapsLB, "Grundorf"));
                Assert.True(unticked(mapsLB, "Hidden map"));
                Assert.True(unticked(busesLB, "Hidden Bus"));
            }

            // A map without its park list is left out and the maps after it are listed; a game
            // folder without a vehicles folder opens with no vehicles, a missing one empty.
            string g = game("broken");
            File.Delete(Path.Combine(g, "maps", "Grundorf", "parklist_p.txt"));
            Directory.Delete(Path.Combine(g, "Vehicles"), true);
            open(g);
            Assert.Equal(new[] { "Hidden map", "Spandau" }, mapsLB.Items.Cast<string>().OrderBy(n => n));
            Assert.Empty(busesLB.Items);
            // root/missing is never created.
            open(Path.Combine(root, "missing"));
            Assert.Empty(mapsLB.Items);
        }

        [Fact]
        public void SelectingAMapTicksAndPaintsTheVehiclesThatTickedMapsNeed()
        {
            open(game("game"));
            // Counts of each map's aiReq taken before any click, to check at the end that
            // selections leave them unchanged.
            int[] aiReq = get<List<maps>>("allMaps").Select(m => m.aiReq.Count).ToArray();
            MetroPanel picture = get<MetroPanel>("mapImagePanel");
            MetroLabel label = get<MetroLabel>("labelLog");

            // Unticking Grundorf: MAN SD202 was needed only by its AI list, so it is unticked with
            // no colour; Citaro is still in ticked Spandau's AI list, so it stays ticked and
            // yellow.
            click(mapsLB, rows(mapsLB, "Grundorf")[0], false);
            Assert.Equal(new Size(30, 20), picture.BackgroundImage.Size);
            Assert.True(unticked(busesLB, "MAN SD202"));
            Assert.Equal(Color.Transparent, colour("rowStatusBus", busesLB, "MAN SD202"));
            Assert.True(ticked(busesLB, "Mercedes Citaro"));
            Assert.Equal(Color.Yellow, colour("rowStatusBus", busesLB, "Mercedes Citaro"));
            Assert.Equal(strings.unsaved, label.Text);
            Assert.Equal(Color.Red, label.ForeColor);

            // Hidden map has no picture.jpg, so the panel shows the very noimg instance; its AI
            // list ticks Old Bus and paints it yellow.
            click(mapsLB, rows(mapsLB, "Hidden map")[0], true);
            Assert.Same(get<Image>("noimg"), picture.BackgroundImage);
            Assert.True(ticked(busesLB, "Old Bus"));
            Assert.Equal(Color.Yellow, colour("rowStatusBus", busesLB, "Old Bus"));
            Assert.Equal(aiReq, get<List<maps>>("allMaps").Select(m => m.aiReq.Count));
        }

        [Fact]
        public void SelectingAVehicleTicksItsFolderUnlessATickedMapNeedsIt()
        {
            open(game("game"));
            // Both Old Bus rows come from the Old folder.
            int[] old = rows(busesLB, "Old Bus");

            // Ticking one Old Bus row ticks both, and unticking the other unticks both, as they
            // share a folder.
            click(busesLB, old[0], true);
            Assert.True(ticked(busesLB, "Old Bus"));
            click(busesLB, old[1], false);
            Assert.True(unticked(busesLB, "Old Bus"));
            // Unticking Citaro does not hold, because ticked Spandau's AI list needs it.
            click(busesLB, rows(busesLB, "Mercedes Citaro")[0], false);
            Assert.True(ticked(busesLB, "Mercedes Citaro"));
        }

        [Fact]
        public void EnableAllAndDisableAllSetEveryRow()
        {
            open(game("game"));
            get<MetroButton>("btnEnAllMap").PerformClick();
            // Three maps and five vehicle rows: enabling all maps ticks every vehicle row too, and
            // disabling unticks them all.
            Assert.Equal(3, mapsLB.CheckedItems.Count);
            Assert.Equal(5, busesLB.CheckedItems.Count);
            get<MetroButton>("btnDisAllMap").PerformClick();
            Assert.Empty(mapsLB.CheckedItems);
            Assert.Empty(busesLB.CheckedItems);
        }

        [Fact]
        public void CommitKeepsTheFlagsOfAFolderItHides()
        {
            string g = game("game");
            DirectoryInfo old = new DirectoryInfo(Path.Combine(g, "Vehicles", "Old"));
            // After commit the read-only flag must still be set, so hiding the folder has to add
            // to its attributes, not replace them.
            old.Attributes |= FileAttributes.ReadOnly;
            open(g);
            get<MetroTile>("btnCommitChanges").PerformClick();
            Assert.Equal(strings.saved, get<MetroLabel>("labelLog").Text);
            Assert.Equal(Color.Green, get<MetroLabel>("labelLog").ForeColor);
            // DirectoryInfo caches attributes, so they are reread before the check.
            old.Refresh();
            Assert.True((old.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
            // Cleared before Dispose deletes the folder tree.
            old.Attributes &= ~FileAttributes.ReadOnly;
        }

        [Fact]
        public void StartOmsiStartsTheGameInItsFolderWritesTheListsAndCloses()
        {
            string g = game("game");
            open(g);
            get<MetroTile>("btnStartOmsi").PerformClick();
            // Closing a form shown with Show disposes it.
            Assert.True(window.IsDisposed);
            Assert.Equal(new[] { "Grundorf", "Hidden map", "Spandau" }, File.ReadAllLines("maps.list").OrderBy(n => n));
            // Five vehicle rows give five lines, both Old Bus rows included.
            Assert.Equal(5, File.ReadAllLines("buses.list").Length);
            string log = Path.Combine(g, "Omsi.log");
            // Polls up to 100 times at 100 ms, about ten seconds, for Omsi.log to appear in the
            // game folder.
            for (int wait = 0; wait < 100 && !File.Exists(log); wait++)
            {
                Thread.Sleep(100);
            }
            // The log text shows the game ran with the game folder as its working directory.
            Assert.Contains("started in " + g, File.ReadAllText(log));
        }

        [Fact]
        public void NamesMissingFromTheListsOfTheLastStartArePaintedGreen()
        {
            string g = game("game");
            // Lists of a last start naming Grundorf, MAN SD202 and Citaro: Spandau and both Old
            // Bus rows are missing from them and turn green, while MAN SD202 keeps the yellow of a
            // vehicle a ticked map needs.
            File.WriteAllLines("maps.list", new[] { "Grundorf" });
            File.WriteAllLines("buses.list", new[] { "MAN SD202", "Mercedes Citaro" });
            open(g);
            Assert.Equal(Color.Green, colour("rowStatusMap", mapsLB, "Spandau"));
            Assert.NotEqual(Color.Green, colour("rowStatusMap", mapsLB, "Grundorf"));
            Assert.All(rows(busesLB, "Old Bus"), i => Assert.Equal(Color.Green, get<Status[]>("rowStatusBus")[i].background));
            Assert.Equal(Color.Yellow, colour("rowStatusBus", busesLB, "MAN SD202"));
        }

        [Fact]
        public void TheLanguageButtonSwitchesTheTexts()
        {
            open(game("game"));
            // PerformClick on the language button does not return until the selector closes, so
            // this Windows Forms timer, ticking in that message loop, finds the open langSelector
            // and picks a language.
            System.Windows.Forms.Timer choose = new System.Windows.Forms.Timer { Interval = 200 };
            choose.Tick += (sender, e) =>
            {
                langSelector ls = Application.OpenForms.OfType<langSelector>().FirstOrDefault();
                if (ls != null)
                {
                    // Stopped first so later ticks do nothing once the form is found.
                    choose.Stop();
                    // Setting SelectedItem raises SelectedIndexChanged, which saves the language
                    // and closes the selector.
                    ls.Controls.OfType<ListBox>().Single().SelectedItem = "de";
                }
            };
            choose.Start();
            get<MetroButton>("btnLanguage").PerformClick();
            Assert.Equal("de", Properties.Settings.Default.language);
            Assert.Equal("OMSI starten", get<MetroTile>("btnStartOmsi").Text);
            get<MetroTile>("btnCommitChanges").PerformClick();
            Assert.Equal("Änderungen gespeichert", get<MetroLabel>("labelLog").Text);
        }

        [Fact]
        public void AMissingMapsFolderIsLogged()
        {
            string g = game("game");
            Directory.Delete(Path.Combine(g, "maps"), true);
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "startOMSI.log");
            File.Delete(file);
            // Loads the log4net settings from startOMSI.exe.config in the working directory; the
            // test then reads startOMSI.log in the base directory.
            XmlConfigurator.Configure(LogManager.GetRepository(typeof(Window).Assembly), new FileInfo("startOMSI.exe.config"));
            open(g);
            // FileShare.ReadWrite lets the read succeed while the logger may still hold the file
            // open for writing.
            using (StreamReader log = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Contains("DirectoryNotFoundException", log.ReadToEnd());
            }
        }
    }
}
