/*
 * A launcher form that lists the game's maps and vehicles, lets the user show or hide them, and
 * then starts Omsi.exe. The constructor asks for a language and the game folder if none are
 * stored. It then fills allMaps from map folders and allBuses from .bus files, loads both check
 * lists in the same order, and runs the map-to-bus linking. Row n of each list therefore always
 * stands for element n of its list field. Checking a map checks the buses its AI and park lists
 * need, and marks their rows yellow through rowStatusBus. Commit hides or unhides the folders on
 * disk, and rows whose names are missing from the lists saved at the last launch are painted
 * green.
 */
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using MetroFramework.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Calrovik;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Reflection;
using log4net;
using System.Threading;
using System.Globalization;

namespace startOMSI
{
    public partial class startOMSI : MetroForm
    {
        /// <summary>
        /// Loaded from a path relative to the working directory; shown when a map folder has no
        /// picture.
        /// </summary>
        private Image noimg = new Bitmap(File.OpenRead(@"img\noimg.jpg"));
        private static string maps = @"\maps";
        /// <summary>
        /// Set in the constructor to a backslash plus the vehicles folder name as it is cased on
        /// disk, e.g. "\Vehicles".
        /// </summary>
        private static string vehicles = "";
        private static string path_OMSI;
        /// <summary>
        /// Index i here is row i of mapsLB; allBuses lines up with busesLB the same way.
        /// </summary>
        private List<maps> allMaps = new List<maps>();
        private List<buses> allBuses = new List<buses>();
        /// <summary>
        /// Per-row background colours read by the GetBackColor handlers when the lists draw a row.
        /// </summary>
        private Status[] rowStatusMap;
        private Status[] rowStatusBus;
        /// <summary>
        /// Bus row indices that mapSelected collects: those needed by a checked map, and those
        /// named only by unchecked maps.
        /// </summary>
        private List<int> bePipalni = new List<int>();
        private List<int> kiPipalni = new List<int>();
        /// <summary>
        /// False after any change in the lists, true after commit; btnStartOmsi_Click asks before
        /// launching when false.
        /// </summary>
        private bool saved = true;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public enum languages
        {
            en,
            de,
            hu
        };

        /// <summary>
        /// ChangeLanguage runs before InitializeComponent so that ApplyResources reads the
        /// resources of the chosen culture. settings must run before the vehicles lookup and the
        /// folder scans, because these all build paths from path_OMSI.
        /// </summary>
        public startOMSI()
        {
            lang(false);
            ChangeLanguage(Properties.Settings.Default.language);
            InitializeComponent();
            settings();
            vehicles = @"\" + getVehiclesUpperOrLower(path_OMSI);
            addMaps();
            addBuses();
            // initLB creates the rowStatus arrays, which mapSelected and checkMaps write into, so
            // it must come before them.
            initLB();
            mapSelected();
            checkMaps();
        }

        /// <summary>
        /// Returns the name of the first subfolder whose lower-case name is "vehicles", keeping its
        /// real case, so "Vehicles" on disk gives "Vehicles".
        /// </summary>
        private string getVehiclesUpperOrLower(string path)
        {
            DirectoryInfo actual = new DirectoryInfo(path);
            // Gives "vehicles" if the game folder or its vehicles folder is missing; addBuses then
            // logs the error and lists no vehicles.
            string returns = actual.Exists ? actual.GetDirectories().Select(d => d.Name).FirstOrDefault(n => n.ToLower() == "vehicles") : null;
            return returns ?? "vehicles";
        }

        /// <summary>
        /// Adds rows in list order, so row n matches allMaps[n] and allBuses[n]. A row is checked
        /// when its folder lacks the Hidden attribute.
        /// </summary>
        private void initLB()
        {
            try
            {
                int n = 0;
                foreach (maps m in allMaps)
                {
                    mapsLB.Items.Add(m.name);
                    if (m.hidden == false)
                    {
                        mapsLB.SetItemChecked(n, true);
                    }
                    n++;
                }
                // One status entry per row plus one spare; these arrays are indexed by row in the
                // draw handlers.
                rowStatusMap = new Status[n + 1];
                n = 0;
                foreach (buses b in allBuses)
                {
                    busesLB.Items.Add(b.name);
                    if (b.hidden == false)
                    {
                        busesLB.SetItemChecked(n, true);
                    }
                    n++;
                }
                rowStatusBus = new Status[n + 1];
            }
            catch (Exception ex)
            {
                log.Error("Error:", ex);
            }
        }

        /// <summary>
        /// With no stored folder, shows a folder dialog and saves the choice. A cancel shows a
        /// message and calls itself again, so the dialog repeats until a folder is picked.
        /// </summary>
        private void settings()
        {
            try
            {
                if (Properties.Settings.Default.folder_OMSI == "")
                {
                    FolderBrowserDialog fbd = new FolderBrowserDialog();
                    fbd.Description = strings.selectfolder;
                    fbd.ShowNewFolderButton = false;
                    DialogResult dresult = fbd.ShowDialog();
                    if (dresult == DialogResult.OK)
                    {
                        path_OMSI = fbd.SelectedPath;
                        Properties.Settings.Default.folder_OMSI = path_OMSI;
                        Properties.Settings.Default.Save();
                    }
                    else
                    {
                        MessageBox.Show(strings.folder);
                        settings();
                    }
                }
                else
                {
                    path_OMSI = Properties.Settings.Default.folder_OMSI;
                }
            }
            catch (Exception e)
            {
                log.Error("Error:", e);
            }
        }

        /// <summary>
        /// Shows the language selector when no language is stored, or whenever force is true. After
        /// a forced choice, redraw re-reads the stored language.
        /// </summary>
        private void lang(bool force)
        {
            try
            {
                if (Properties.Settings.Default.language == "")
                {
                    langSelector ls = new langSelector();
                    ls.ShowDialog();
                }
                else if (force)
                {
                    langSelector ls = new langSelector();
                    ls.ShowDialog();
                    redraw();
                }
            }
            catch (Exception ex)
            {
                log.Error("Error:", ex);
            }
        }

        /// <summary>
        /// Switches the thread cultures, then reapplies each top-level control's resources by its
        /// Name so its texts follow the new culture.
        /// </summary>
        private void redraw()
        {
            ComponentResourceManager rm = new ComponentResourceManager(this.GetType());
            ChangeLanguage(Properties.Settings.Default.language);
            foreach (Control c in this.Controls)
            {
                rm.ApplyResources(c, c.Name);
                c.Refresh();
            }
        }

        /// <summary>
        /// A subfolder of the maps folder counts as a map only if it holds ailists.cfg.
        /// </summary>
        private void addMaps()
        {
            try
            {
                string allMapsPath = path_OMSI + maps;
                List<string> foldersList = Directory.GetDirectories(allMapsPath).ToList<string>();
                // The array keeps the full listing so foldersList can be cleared and reused for
                // the filtered result.
                string[] folders = foldersList.ToArray();

                foldersList.Clear();
                for (int i = 0; i < folders.Length; i++)
                {
                    if (File.Exists(folders[i] + @"\ailists.cfg"))
                    {
                        foldersList.Add(folders[i]);
                    }
                }

                foreach (string f in foldersList)
                {
                    // A map whose files can't be read is logged and left out; the others are
                    // still listed.
                    try
                    {
                        maps ma = new maps();

                        ma.folder = f;
                        ma.aiReq = getAI(f, "ai");
                        // parklist_p.txt is read too, so a map without it throws here and is left
                        // out.
                        ma.parkReq = getAI(f, "park");
                        ma.name = getNameFromGlob(f);
                        ma.hidden = getHidden(f);
                        allMaps.Add(ma);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Error:", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error:", ex);
            }
        }

        /// <summary>
        /// Takes each subfolder of the vehicles folder that holds at least one .bus file. Every
        /// remaining .bus file becomes its own row, so several rows can share one folder, and
        /// hidden is read from that shared folder.
        /// </summary>
        private void addBuses()
        {
            try
            {
                string allBusPath = path_OMSI + vehicles;
                List<string> foldersList = Directory.GetDirectories(allBusPath).ToList<string>();
                string[] folders = foldersList.ToArray();

                foldersList.Clear();
                for (int i = 0; i < folders.Length; i++)
                {
                    if (Directory.GetFiles(folders[i], "*.bus").Length != 0)
                    {
                        foldersList.Add(folders[i]);
                    }
                }

                foreach (string folder in foldersList)
                {
                    List<string> busFiles = Directory.GetFiles(folder, "*.bus").ToList<string>();
                    foreach (string bus in busFiles)
                    {
                        // Files whose name contains "trail" or "heck" (trailers and rear sections)
                        // are skipped.
                        if (!(Path.GetFileName(bus).Contains("trail") || Path.GetFileName(bus).Contains("heck")))
                        {
                            buses bu = new buses();

                            // A file without a friendly name section gives "" and gets no row.
                            if (getBusname(bus) != "")
                            {
                                bu.name = getBusname(bus);
                                bu.folder = folder;
                                bu.busFileName = bus;
                                bu.hidden = getHidden(folder);
                                allBuses.Add(bu);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error:", ex);
            }
        }

        /// <summary>
        /// True only when the folder itself carries the Hidden attribute.
        /// </summary>
        private bool getHidden(string fold)
        {
            bool hide = false;

            DirectoryInfo di = new DirectoryInfo(fold);
            if ((di.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
            {
                hide = true;
            }

            return hide;
        }

        /// <summary>
        /// Finds the line that is exactly "[friendlyname]" or "[[friendlyname]" and joins the next
        /// two lines with a space. For example, the lines "[friendlyname]", "MAN", "NL202" give
        /// "MAN NL202". With neither marker the result is "".
        /// </summary>
        private string getBusname(string bus)
        {
            List<string> busContent = File.ReadAllLines(bus, Encoding.Default).ToList<string>();
            StringBuilder text = new StringBuilder();

            if (busContent.Contains("[friendlyname]"))
            {
                text.Append(busContent[busContent.FindIndex(a => a == "[friendlyname]") + 1]);
                text.Append(" " + busContent[busContent.FindIndex(a => a == "[friendlyname]") + 2]);

                return text.ToString();
            }
            else if (busContent.Contains("[[friendlyname]"))
            {
                text.Append(busContent[busContent.FindIndex(w => w == "[[friendlyname]") + 1]);
                text.Append(" " + busContent[busContent.FindIndex(a => a == "[[friendlyname]") + 2]);

                return text.ToString();
            }

            return "";
        }

        /// <summary>
        /// Returns the line after the first line that is exactly "[name]", or "" when global.cfg
        /// has no such line.
        /// </summary>
        private string getNameFromGlob(string fold)
        {
            string mapname = "";

            string[] glob = File.ReadAllLines(fold + @"\global.cfg");
            for (int i = 0; i < glob.Length; i++)
            {
                if (glob[i] == "[name]")
                {
                    mapname = glob[i + 1];
                    break;
                }
            }
            return mapname;
        }

        /// <summary>
        /// Reads ailists.cfg for "ai" or parklist_p.txt for "park". Each line mentioning "vehicles"
        /// or "Vehicles" yields the game folder plus that line's first two path parts, with
        /// duplicates removed. For example, "Vehicles\SD202\SD202.bus" becomes path_OMSI +
        /// "\Vehicles\SD202".
        /// </summary>
        private List<string> getAI(string fold, string mode)
        {
            string fileMode = "";

            switch (mode)
            {
                case "ai":
                    fileMode = @"\ailists.cfg";
                    break;
                case "park":
                    fileMode = @"\parklist_p.txt";
                    break;
                default:
                    break;
            }

            string path = fold + fileMode;
            string[] contents = File.ReadAllLines(path);
            List<string> busesInPath = new List<string>();
            for (int i = 0; i < contents.Length; i++)
            {
                if (contents[i].Contains("vehicles"))
                {
                    busesInPath.Add(path_OMSI + @"\" + extractFolder(contents[i]));

                }
                else if (contents[i].Contains("Vehicles"))
                {
                    busesInPath.Add(path_OMSI + @"\" + extractFolder(contents[i]));

                }
            }
            busesInPath = busesInPath.Distinct().ToList<string>();
            return busesInPath;
        }

        /// <summary>
        /// Returns the text before the second backslash. The check runs after counting, so index
        /// lands on that backslash. In "vehicles\Bus\x.bus" it stops at 12 and gives
        /// "vehicles\Bus". With fewer than two backslashes index stays 0 and the result is "".
        /// </summary>
        private string extractFolder(string full)
        {
            string folder;
            int j = 0;
            int index = 0;
            for (int i = 0; i < full.Length; i++)
            {
                if (full[i] == '\\')
                {
                    j++;
                }
                if (j == 2)
                {
                    index = i;
                    break;
                }
            }
            folder = full.Substring(0, index).Replace('\\', Path.DirectorySeparatorChar);
            return folder;
        }

        /// <summary>
        /// Unchecks every row in both lists without writing to disk; only commit does that.
        /// </summary>
        private void btnDisAllMap_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < mapsLB.Items.Count; i++)
            {
                mapsLB.SetItemChecked(i, false);
            }
            for (int i = 0; i < busesLB.Items.Count; i++)
            {
                busesLB.SetItemChecked(i, false);
            }
            unsavedLabel();
        }

        private void btnEnAllMap_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < mapsLB.Items.Count; i++)
            {
                mapsLB.SetItemChecked(i, true);
            }
            for (int i = 0; i < busesLB.Items.Count; i++)
            {
                busesLB.SetItemChecked(i, true);
            }
            unsavedLabel();
        }

        /// <summary>
        /// Row num maps to allMaps[num] or allBuses[num]. Checked rows lose the Hidden attribute
        /// and unchecked rows gain it. Several bus rows can share a folder, so the last such row in
        /// list order decides that folder's attribute.
        /// </summary>
        private void btnCommitChanges_Click(object sender, EventArgs e)
        {
            savedLabel();
            for (int num = 0; num < mapsLB.Items.Count; num++)//maps
            {
                if (mapsLB.GetItemCheckState(num) == CheckState.Checked)
                {
                    changeHidOrVis(allMaps[num].folder, true);
                }
                else
                {
                    changeHidOrVis(allMaps[num].folder, false);
                }
            }
            for (int num2 = 0; num2 < busesLB.Items.Count; num2++)//buses
            {
                if (busesLB.GetItemCheckState(num2) == CheckState.Checked)
                {
                    changeHidOrVis(allBuses[num2].folder, true);
                }
                else
                {
                    changeHidOrVis(allBuses[num2].folder, false);
                }
            }
        }

        /// <summary>
        /// CreateDirectory returns the existing folder's DirectoryInfo. Only the Hidden bit is
        /// changed and other attributes are kept.
        /// </summary>
        private void changeHidOrVis(string fold, bool visible)
        {
            DirectoryInfo d = Directory.CreateDirectory(fold);
            if (visible)
            {
                d.Attributes &= ~FileAttributes.Hidden;
            }
            else
            {
                d.Attributes |= FileAttributes.Hidden;
            }
        }

        /// <summary>
        /// For every map row, joins its AI and park paths and adds case variants. aiSetter then
        /// sorts the matching bus rows into bePipalni when the map is checked, or kiPipalni when it
        /// is not.
        /// </summary>
        private void mapSelected()
        {
            try
            {
                bePipalni.Clear();
                kiPipalni.Clear();
                int[] mapsNum = new int[mapsLB.Items.Count];
                for (int j = 0; j < mapsLB.Items.Count; j++)
                {
                    mapsNum[j] = j;
                }
                foreach (int i in mapsNum)
                {
                    bool enabled = mapsLB.GetItemChecked(i);
                    List<string> links = allMaps[i].aiReq.ToList<string>();
                    links.AddRange(allMaps[i].parkReq);
                    links = links.Distinct().ToList<string>();
                    links = nagybetu(links);

                    foreach (string link in links)
                    {
                        aiSetter(link, enabled);
                    }
                }
                bePipalni = bePipalni.Distinct().ToList<int>();
                kiPipalni = kiPipalni.Distinct().ToList<int>();
                // Unchecks run first, so a bus listed by both a checked and an unchecked map ends
                // checked and yellow.
                aiKiPipa();
                aiBePipa();
            }
            catch (Exception e)
            {
                log.Error("Error:", e);
            }
        }

        /// <summary>
        /// For each path, adds a copy with "\vehicles" or "\Vehicles" swapped for the real folder
        /// name, because aiSetter compares paths by exact, case-sensitive equality. With the disk
        /// folder "Vehicles", "C:\OMSI\vehicles\X" also gives "C:\OMSI\Vehicles\X".
        /// </summary>
        private List<string> nagybetu(List<string> alap)
        {
            List<string> extra = new List<string>();
            foreach (string a in alap)
            {
                string ae = "";
                if (a.Contains("\\vehicles"))
                {
                    ae = a.Replace("\\vehicles", vehicles);
                }
                else if (a.Contains("\\Vehicles"))
                {
                    ae = a.Replace("\\Vehicles", vehicles);
                }
                extra.Add(ae);
            }
            alap.AddRange(extra);
            alap = alap.Distinct().ToList<string>();
            return alap;
        }

        /// <summary>
        /// Finds every bus row whose folder equals name exactly and queues it for checking or
        /// unchecking.
        /// </summary>
        private void aiSetter(string name, bool checkEd)
        {
            List<int> busesList = Enumerable.Range(0, allBuses.Count).Where(i => allBuses[i].folder == name).ToList<int>();
            foreach (int i in busesList)
            {
                if (checkEd)
                {
                    bePipalni.Add(i);
                }
                else
                {
                    kiPipalni.Add(i);
                }
            }
        }

        /// <summary>
        /// Checks each queued row and paints it yellow to mark it as required by a checked map.
        /// </summary>
        private void aiBePipa()
        {
            foreach (int i in bePipalni)
            {
                busesLB.SetItemChecked(i, true);
                rowStatusBus[i].background = Color.Yellow;
            }
        }

        private void aiKiPipa()
        {
            foreach (int i in kiPipalni)
            {
                busesLB.SetItemChecked(i, false);
                rowStatusBus[i].background = Color.Transparent;
            }
        }

        /// <summary>
        /// Launches Omsi.exe with the game folder as working directory, writes the name lists and
        /// closes the form. When there are unsaved edits it asks first, and No keeps the form open.
        /// Neither branch changes folder attributes; only btnCommitChanges_Click does that.
        /// </summary>
        private void btnStartOmsi_Click(object sender, EventArgs e)
        {
            if (saved)
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.WorkingDirectory = path_OMSI;
                processStartInfo.FileName = @"Omsi.exe";
                Process.Start(processStartInfo);
                saveMapsBuses();
                this.Close();
            }
            else
            {
                DialogResult dialogResult = MessageBox.Show(strings.wanttosave, "", MessageBoxButtons.YesNo);
                switch (dialogResult)
                {
                    case DialogResult.Yes:
                        ProcessStartInfo processStartInfo = new ProcessStartInfo();
                        processStartInfo.WorkingDirectory = path_OMSI;
                        processStartInfo.FileName = @"Omsi.exe";
                        Process.Start(processStartInfo);
                        saveMapsBuses();
                        this.Close();
                        break;
                    case DialogResult.No:
                        break;
                }
            }
        }

        /// <summary>
        /// Gives every row sharing the clicked row's folder the same check state. Rows in
        /// bePipalni, which a checked map needs, stay checked even when unchecked.
        /// </summary>
        private void busSetter(string name, bool cheked)
        {
            List<int> busesList = Enumerable.Range(0, allBuses.Count).Where(i => allBuses[i].folder == name).ToList<int>();
            foreach (int i in busesList)
            {
                if (cheked)
                {
                    busesLB.SetItemChecked(i, true);
                }
                else
                {
                    if (!bePipalni.Contains(i))
                    {
                        busesLB.SetItemChecked(i, false);
                    }
                    else
                    {
                        busesLB.SetItemChecked(i, true);
                    }
                }
            }
        }

        /// <summary>
        /// SelectedIndex is -1 when no row is selected, so nothing changes then.
        /// </summary>
        private void busSelected()
        {
            int i = busesLB.SelectedIndex;
            if (i != -1)
            {
                bool enabled = busesLB.GetItemChecked(i);
                busSetter(allBuses[i].folder, enabled);
            }
        }

        private void unsavedLabel()
        {
            labelLog.ForeColor = Color.Red;
            labelLog.Text = strings.unsaved;
            saved = false;
        }

        private void savedLabel()
        {
            labelLog.ForeColor = Color.Green;
            labelLog.Text = strings.saved;
            saved = true;
        }

        /// <summary>
        /// Same steps as mapsLB_SelectedIndexChanged, without the picture and the repaint.
        /// </summary>
        private void mapSelected_DClick(object sender, MouseEventArgs e)
        {
            unsavedLabel();
            mapSelected();
        }

        private void busSelected_DClick(object sender, MouseEventArgs e)
        {
            unsavedLabel();
            busSelected();
        }

        private void language_Click(object sender, EventArgs e)
        {
            lang(true);
        }

        /// <summary>
        /// The UI culture decides which strings and form resources are loaded; the culture sets
        /// number and date formats.
        /// </summary>
        private void ChangeLanguage(string lang)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(lang);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
        }

        /// <summary>
        /// Writes every map and bus name, checked or not, one per line, to maps.list and buses.list
        /// in the working directory; checkMaps compares against these on the next start.
        /// </summary>
        private void saveMapsBuses()
        {
            StreamWriter mapsList = new StreamWriter("maps.list");
            foreach (maps m in allMaps)
            {
                mapsList.WriteLine(m.name);
            }
            mapsList.Close();

            StreamWriter busesList = new StreamWriter("buses.list");
            foreach (buses b in allBuses)
            {
                busesList.WriteLine(b.name);
            }
            busesList.Close();
        }

        /// <summary>
        /// Paints green each row whose name is absent from the list saved at the last launch,
        /// marking it as new. A missing maps.list throws before the bus pass, so neither list is
        /// coloured. Running after mapSelected, green replaces yellow on new buses.
        /// </summary>
        private void checkMaps()
        {
            try
            {
                List<string> allMapsForMapCheck = File.ReadLines("maps.list").ToList<string>();
                List<string> allWritableMaps = allMaps.Select(x => x.name).ToList<string>();
                // Except also removes duplicates, so repeated names are compared once.
                List<string> availableMaps = allWritableMaps.Except(allMapsForMapCheck).ToList<string>();


                for (int i = 0; i < mapsLB.Items.Count; i++)
                {
                    foreach (string a in availableMaps)
                    {
                        if (mapsLB.Items[i].ToString() == a)
                        {
                            rowStatusMap[i].background = Color.Green;
                        }
                    }
                }
                mapsLB.Refresh();

                List<string> allBusesForMapCheck = File.ReadLines("buses.list").ToList<string>();
                List<string> allWritableBuses = allBuses.Select(x => x.name).ToList<string>();
                List<string> availableBuses = allWritableBuses.Except(allBusesForMapCheck).ToList<string>();


                for (int i = 0; i < busesLB.Items.Count; i++)
                {
                    foreach (string a in availableBuses)
                    {
                        if (busesLB.Items[i].ToString() == a)
                        {
                            rowStatusBus[i].background = Color.Green;
                        }
                    }
                }
                busesLB.Refresh();
            }
            catch (Exception e)
            {
                log.Error("Error:", e);
            }
        }

        /// <summary>
        /// e.Index is the row being drawn, which also indexes rowStatusMap.
        /// </summary>
        Color mapsLB_GetBackColor(CustomCheckedListBox listbox, DrawItemEventArgs e)
        {
            return rowStatusMap[e.Index].background;
        }

        Color busesLB_GetBackColor(CustomCheckedListBox listbox, DrawItemEventArgs e)
        {
            return rowStatusBus[e.Index].background;
        }

        /// <summary>
        /// A selection counts as an edit. Both lists are repainted so the new colours show.
        /// </summary>
        private void busesLB_SelectedIndexChanged(object sender, EventArgs e)
        {
            unsavedLabel();
            busSelected();
            busesLB.Refresh();
            mapsLB.Refresh();
        }

        /// <summary>
        /// Shows the picture first, then re-links buses to the new check states of all maps.
        /// </summary>
        private void mapsLB_SelectedIndexChanged(object sender, EventArgs e)
        {
            unsavedLabel();
            showImageOfMap();
            mapSelected();
            mapsLB.Refresh();
            busesLB.Refresh();
        }

        /// <summary>
        /// Looks for picture.jpg, then Picture.jpg, in the selected map's folder.
        /// </summary>
        private void showImageOfMap()
        {
            int i = mapsLB.SelectedIndex;
            Image old = mapImagePanel.BackgroundImage;
            if (File.Exists(allMaps[i].folder + @"\picture.jpg"))
            {
                // The picture is read into memory, so the file is not kept open.
                mapImagePanel.BackgroundImage = new Bitmap(new MemoryStream(File.ReadAllBytes(allMaps[i].folder + @"\picture.jpg")));
            }
            else if (File.Exists(allMaps[i].folder + @"\Picture.jpg"))
            {
                mapImagePanel.BackgroundImage = new Bitmap(new MemoryStream(File.ReadAllBytes(allMaps[i].folder + @"\Picture.jpg")));
            }
            else
            {
                mapImagePanel.BackgroundImage = noimg;
            }
            // The previous map's picture is released; noimg is kept for reuse.
            if (old != null && old != noimg)
            {
                old.Dispose();
            }
        }

        /// <summary>
        /// Repaints both lists on Activated so the row colours are drawn again.
        /// </summary>
        private void refreshOnEnter(object sender, EventArgs e)
        {
            mapsLB.Refresh();
            busesLB.Refresh();
        }
    }
}
