/*
 * Drives the program's main window through the Ui helper, one Fact for each job a user does:
 * starting, receiving from a Recorder, erasing, saving, loading, graph tools, judgement, settings,
 * printing, language and layout. The helpers at the top read the data file layout, name temp files
 * and repeat the click-then-answer steps that several tests share. The tests share the ini file,
 * the setting tables found through Ui.TablePath and the static DS10Constants settings, which last
 * from one window to the next. Parallel runs are turned off for this reason, and tests that change
 * a setting set it back before they end.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DS10.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DS10.Tests
{
    /// <summary>
    /// One test a job, through the program's own window and handlers, as a user works it.
    /// </summary>
    public class JobTests
    {
        /// <summary>The recorded run's rows as the data file holds them.</summary>
        public static string[] RunRows(string file)
        {
            // The third line of a data file holds the row count, and the rows start after six
            // header lines. In the saved file checked below, the header is "2", "100", "343", "",
            // the results line and "", so this takes the 343 lines that follow.
            string[] lines = File.ReadAllLines(file);
            // A file shorter than three lines, or a third line that is not a number, throws here.
            return lines.Skip(6).Take(int.Parse(lines[2])).ToArray();
        }

        public static string Temp(string name)
        {
            // The names are fixed, so each run overwrites the files the last run left.
            return Path.Combine(Path.GetTempPath(), "ds10-" + name);
        }

        public static void Load(Ui ui, string file)
        {
            // The file dialog is answered straight after the click, so this only fits when no
            // question comes first. The replace-data test answers that question itself.
            ui.Click("DataLoad");
            ui.FileDialog(file);
        }

        public static void Receive(Ui ui)
        {
            ui.Click("DataReceptionBt");
            // The assertion expects reception to end with its success message, so a Recorder must
            // be running when this is called.
            Assert.Equal(Resources.COMM_DS10_MSG1, ui.Message());
        }

        [Fact]
        public void Start_OpensTheWindowAndWritesTheDefaults()
        {
            // Deleting the ini and the judgement table makes the start below write them again with
            // their defaults.
            File.Delete(Ui.IniPath);
            File.Delete(Ui.TablePath("Analyze_SetTbl.csv"));
            using (Ui ui = new Ui())
            {
                Assert.Equal(Resources.Version, ui.Do(() => ui.Form.Text));
                // Seven rows, one for each result value the reception test lists.
                Assert.Equal(7, ui.Rows(ui.List("MeasureListView_UserControl")).Length);
                Assert.True(ui.Do(() => ui.Find<CtrlPanel_UserControl>("CtrlPanel_UserControl").Visible));
                // Count minus one equals zero: the first series of the profile holds a single
                // point before any data is loaded.
                Assert.Equal(0, ui.Do(() => ui.Find<Chart>("Prof", ui.Find<Graph_UserControl>("Graph_UserControl")).Series[0].Points.Count - 1));
            }
            // Checked after the window is gone, so the defaults must be on disk by then.
            Assert.Contains("X_MAX=300", File.ReadAllText(Ui.IniPath));
            Assert.Contains("1,Preheat,160.0,5.0,0,0", File.ReadAllText(Ui.TablePath("Analyze_SetTbl.csv")));

            // A table with a short row: one error, then the defaults.
            File.WriteAllText(Ui.TablePath("Analyze_SetTbl.csv"), "ID,Title,Value,Range,RangeType,Unit\n1,Preheat,160.0\n");
            // Collects the message texts, so the test can count how many errors the short row
            // raised.
            System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();
            using (Ui ui = new Ui(messages))
            {
                // A single message for the bad row. The value column then shows the default 160.0.
                Assert.Single(messages);
                ui.Tab(Resources.TabCtrl_Tab2);
                Assert.Equal("160.0", ui.Rows(ui.List("SetJudgmentValue_UserControl"))[0][1]);
            }

            // A table file that can't be written: the window still opens.
            string oven = Ui.TablePath("Oven_SetTbl.csv");
            File.Delete(oven);
            // A directory at the table's path makes writing that file fail. The window must still
            // open.
            Directory.CreateDirectory(oven);
            using (Ui ui = new Ui())
            {
                // Removed while the window is still open, so later tests find a plain path again.
                Directory.Delete(oven);
            }
        }

        [Fact]
        public void OneCopyOnly_SecondStartShowsTheMessage()
        {
            // The first copy holds the mutex on a thread of its own; Main runs as the second start.
            Mutex first = null;
            // A Mutex belongs to the thread that took it and must be released on that thread. The
            // two events keep that thread alive until the test is done.
            ManualResetEvent held = new ManualResetEvent(false), done = new ManualResetEvent(false);
            // Takes the mutex named by Application.ProductName. The assertion below expects Main
            // to find that name already held.
            new Thread(() => { first = new Mutex(true, Application.ProductName); held.Set(); done.WaitOne(); first.ReleaseMutex(); }).Start();
            held.WaitOne();

            using (Ui ui = new Ui())
            {
                // Main is static and not public, so it is found by reflection and called with no
                // arguments.
                MethodInfo main = typeof(MainForm).Assembly.GetType("DS10.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
                Thread second = new Thread(() => main.Invoke(null, null));
                // A Windows Forms message box needs a single-threaded apartment.
                second.SetApartmentState(ApartmentState.STA);
                second.Start();
                Assert.Equal(Resources.ProgramClass_Msg1, ui.Message());
                // Main must return within ten seconds once its message has been answered.
                Assert.True(second.Join(10000));
            }
            // Lets the first thread release its mutex. This runs only after the second start has
            // ended.
            done.Set();
        }

        [Fact]
        public void DataReception_ShowsTheResultsAndTheProfile()
        {
            using (Ui ui = new Ui())
            using (new Recorder(Ui.RecordedRun, 3))
            {
                ui.Click("DataReceptionBt");
                // Waits for the progress window, which shows while the reading runs.
                ui.Wait(f => f is Form_CommProgress);
                Assert.Equal(Resources.COMM_DS10_MSG1, ui.Message());

                string[][] rows = ui.Rows(ui.List("MeasureListView_UserControl"));
                // Column 1 of each row holds a received result. The same seven values make up the
                // saved results line.
                Assert.Equal(new[] { "0:34.50", "159.6", "232.6", "234.1", "2.0", "2.1", "4.0" }, rows.Select(r => r[1]).ToArray());
                Chart chart = ui.Find<Chart>("Prof", ui.Find<Graph_UserControl>("Graph_UserControl"));
                // The second series carries one point for each row of the recorded run.
                Assert.Equal(RunRows(Ui.RecordedRun).Length, ui.Do(() => chart.Series[1].Points.Count));
            }
        }

        [Fact]
        public void Abort_EndsAReceptionWithoutRefreshingTheList()
        {
            string[] lines = File.ReadAllLines(Ui.RecordedRun);
            string[] rows = RunRows(Ui.RecordedRun);
            string longRun = Temp("long.txt");
            // Keeps the first two header lines, puts in a count sixty times as large, keeps the
            // next three header lines and repeats the rows sixty times. The header stays six lines
            // long, so RunRows still reads the file. With 343 rows the count is 20580.
            File.WriteAllLines(longRun, lines.Take(2).Concat(new[] { (rows.Length * 60).ToString() }).Concat(lines.Skip(3).Take(3))
                .Concat(Enumerable.Repeat(rows, 60).SelectMany(r => r)));

            using (Ui ui = new Ui())
            using (Recorder recorder = new Recorder(longRun, 4))
            {
                ui.Click("DataReceptionBt");
                Form progress = ui.Wait(f => f is Form_CommProgress);
                // Gives the reading time to get under way before the abort.
                Thread.Sleep(1500);
                ui.Do(() => ui.Find<Button>("button_Abort", progress).PerformClick());
                Assert.Equal(Resources.COMM_DS10_MSG2, ui.Message());
                // Row 1 still has a single cell, so the aborted reception has left the list as it
                // was.
                Assert.Equal(1, ui.Rows(ui.List("MeasureListView_UserControl"))[1].Length);

                // Abort while the recorder is silent: nothing has come when the reading stops.
                recorder.Pause();
                ui.Click("DataReceptionBt");
                progress = ui.Wait(f => f is Form_CommProgress);
                ui.Do(() => ui.Find<Button>("button_Abort", progress).PerformClick());
                // With the recorder paused nothing has arrived, so an error comes first, within up
                // to ten seconds, and then the end-of-reception message.
                Assert.Equal(Resources.ErrorMessage5, ui.Message(DialogResult.OK, 10000));
                Assert.Equal(Resources.COMM_DS10_MSG2, ui.Message());
            }
        }

        [Fact]
        public void EraseTheMemory_LeavesTheRecorderEmpty()
        {
            using (Ui ui = new Ui())
            using (new Recorder(Ui.RecordedRun, 5))
            {
                Receive(ui);
                // Erases the recorder's memory after one good reception.
                ui.Click("MemAllClr");
                Assert.Equal(Resources.COMM_DS_MSG1, ui.Message());

                ui.Click("DataReceptionBt");
                // The next reception finds nothing: an error, then the end message.
                Assert.Equal(Resources.ErrorMessage2, ui.Message());
                Assert.Equal(Resources.COMM_DS10_MSG2, ui.Message());
                // Reads the form's private port field to check that the serial port was closed
                // after the failed reception.
                Assert.False(((System.IO.Ports.SerialPort)Ui.Field(ui.Form, "port")).IsOpen);
            }
        }

        [Fact]
        public void DataSave_WritesTheReceivedRunAndItsTables()
        {
            string saved = Temp("saved.txt");
            File.Delete(saved);
            using (Ui ui = new Ui())
            {
                ui.Click("DataSave");
                // Saving before any reception gives an error and no file dialog.
                Assert.Equal(Resources.ErrorMessage3, ui.Message());

                using (new Recorder(Ui.RecordedRun, 6))
                {
                    // The recorder is gone once the data is in, so saving needs only the received
                    // run.
                    Receive(ui);
                }
                ui.Click("DataSave");
                ui.FileDialog(saved);
                Assert.Equal(Resources.FileIO_Msg4, ui.Message());
            }
            string[] lines = File.ReadAllLines(saved);
            // The six header lines: the two first header values, the 343-row count, an empty line,
            // the seven results joined by commas, and an empty line.
            Assert.Equal(new[] { "2", "100", "343", "", "0:34.50,159.6,232.6,234.1,2.0,2.1,4.0", "" }, lines.Take(6).ToArray());
            Assert.Equal(RunRows(Ui.RecordedRun), RunRows(saved));
            // The three setting tables are written into the same file under their section names.
            Assert.Contains("[Analyze Data]", lines);
            Assert.Contains("[Reflow Data]", lines);
            Assert.Contains("[Oven Data]", lines);
        }

        [Fact]
        public void DataLoad_FillsListAndGraphAndAsksBeforeReplacingData()
        {
            string bad = Temp("bad.txt");
            // A file whose first line is not a version, used for the load error below.
            File.WriteAllText(bad, "no version\n100\n");
            using (Ui ui = new Ui())
            {
                Load(ui, Ui.RecordedRun);
                Assert.Equal("159.6", ui.Rows(ui.List("MeasureListView_UserControl"))[1][1]);
                Chart chart = ui.Find<Chart>("Prof", ui.Find<Graph_UserControl>("Graph_UserControl"));
                // After a load the first series holds all 343 rows.
                Assert.Equal(343, ui.Do(() => chart.Series[0].Points.Count));

                ui.Click("DataLoad");
                // With data already shown, loading first asks a question. The test answers No, and
                // the file dialog still follows.
                Assert.Equal(Resources.FileIO_Msg6, ui.Message(DialogResult.No));
                ui.FileDialog(bad);
                Assert.Equal(Resources.ErrorMessage4, ui.Message());
            }
        }

        [Fact]
        public void DualGraph_LoadsASecondRunIntoTheLowerGraph()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(Resources.TabCtrl_Tab2);
                CheckBox use = ui.Find<CheckBox>("checkBox_DualGraph", ui.Find<GraphSettings_UserControl>("GraphSettings_UserControl"));
                // OnClick is protected, so Ui.Call invokes it, as a user's click would. This turns
                // on the dual graph setting on the settings page.
                ui.Do(() => Ui.Call(use, "OnClick", EventArgs.Empty));
                ui.Tab(Resources.TabCtrl_Tab1);

                CheckBox dual = ui.Find<CheckBox>("checkBox_DualGraph", ui.Find<CtrlPanel_UserControl>("CtrlPanel_UserControl"));
                // With the setting on, the control panel shows its own dual graph box.
                Assert.True(ui.Do(() => dual.Visible));
                ui.Do(() => Ui.Call(dual, "OnClick", EventArgs.Empty));
                Graph_UserControl[] graphs = ui.Do(() => ui.Find<Tab1_Form>("Tab1_Form").Controls.OfType<Graph_UserControl>().ToArray());
                // Both graphs show and share the height equally.
                Assert.True(ui.Do(() => graphs[1].Visible && graphs[0].Height == graphs[1].Height));

                Load(ui, Ui.RecordedRun);
                // The first load fills the upper graph and the second load goes to the lower one.
                Load(ui, Ui.RecordedRun);
                Chart lower = ui.Find<Chart>("Prof", graphs[1]);
                Assert.Equal(343, ui.Do(() => lower.Series[0].Points.Count));
                // The lower graph takes the same X maximum as the upper one.
                Assert.Equal(ui.Do(() => ui.Find<Chart>("Prof", graphs[0]).ChartAreas[0].AxisX.Maximum), ui.Do(() => lower.ChartAreas[0].AxisX.Maximum));
            }
            // The setting is static and would carry over into later tests.
            DS10Constants.IS_DUAL_GRAPH_USE = false;
        }

        [Fact]
        public void GraphTools_FollowTheMouseAndToggleFromTheMenu()
        {
            using (Ui ui = new Ui())
            {
                Load(ui, Ui.RecordedRun);
                Graph_UserControl graph = ui.Find<Graph_UserControl>("Graph_UserControl");
                Chart chart = ui.Find<Chart>("Prof", graph);
                Axis x = ui.Do(() => chart.ChartAreas[0].AxisX), y = ui.Do(() => chart.ChartAreas[0].AxisY);
                // The pixel at X 30 and Y 100, worked out from the axes of the loaded chart.
                Point p = ui.Do(() => new Point((int)Math.Round(x.ValueToPixelPosition(30)), (int)Math.Round(y.ValueToPixelPosition(100))));

                // Menu handlers are private, so they are invoked with a null sender.
                ui.Do(() => Ui.Call(graph, "contextMenuStrip_CrossLineClick", null, EventArgs.Empty));
                ui.Do(() => Ui.Call(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0)));
                string status = ui.Do(() => ui.Find<StatusStrip>("statusStrip1", graph).Items[4].Text);
                // The fifth status item shows Y first and then X, both read back from the pixel.
                Assert.Equal(string.Format(Resources.Graph_Msg1, y.PixelPositionToValue(p.Y), x.PixelPositionToValue(p.X)), status);
                // The graph keeps the last mouse position in its private mPoint field.
                Assert.Equal(p, (Point)Ui.Field(graph, "mPoint"));

                ui.Do(() => Ui.Call(graph, "contextMenuStrip_ZoomClick", null, EventArgs.Empty));
                // The zoom item turns on both the axis zoom and the cursor selection. A second
                // click turns zoom off again.
                Assert.True(ui.Do(() => x.ScaleView.Zoomable && chart.ChartAreas[0].CursorX.IsUserSelectionEnabled));
                ui.Do(() => Ui.Call(graph, "contextMenuStrip_ZoomClick", null, EventArgs.Empty));
                Assert.False(ui.Do(() => x.ScaleView.Zoomable));

                ui.Do(() => Ui.Call(graph, "contextMenuStrip_AutoScaleClick", null, EventArgs.Empty));
                // The auto scale item sets the maxima to 300 and 350, the X_MAX default and the Y
                // maximum the settings tests restore.
                Assert.Equal(new[] { 300.0, 350.0 }, ui.Do(() => new[] { x.Maximum, y.Maximum }));
                // Turns auto scale back on, so the next load sizes the axis itself.
                DS10Constants.SetGraphAuto(true);

                // Auto scale with samples two seconds apart: 343 rows are 686 s.
                string slow = Temp("slow.txt");
                string[] lines = File.ReadAllLines(Ui.RecordedRun);
                // The second header line holds the sample spacing. It is 100 in the recorded run,
                // and 2000 spreads 343 rows over 686 s.
                lines[1] = "2000";
                File.WriteAllLines(slow, lines);
                ui.Click("DataLoad");
                // Data is already loaded, so the question comes before the file dialog.
                ui.Message(DialogResult.No);
                ui.FileDialog(slow);
                // The expected maximum is 720, the first multiple of 60 at or above 686.
                Assert.Equal(720.0, ui.Do(() => x.Maximum));
            }
        }

        [Fact]
        public void Judgement_ShowsRangesAndNgInRed()
        {
            using (Ui ui = new Ui())
            {
                Load(ui, Ui.RecordedRun);
                ListView list = ui.List("MeasureListView_UserControl");
                // The range shown is the set value plus and minus the range, 160 ± 5 by default.
                Assert.Equal("155 - 165", ui.Rows(list)[1][2]);
                Assert.True(DS10Constants.GetAnalyzeDataItem().IsJudgementOkAll());

                DS10Constants.GetAnalyzeDataItem().SetValue(0, "100.0");
                TabCtrl_UserControl tabs = ui.Find<TabCtrl_UserControl>("TabCtrl_UserControl");
                ui.Do(() => tabs.UpDateListView());
                // With the value set to 100 the range becomes 95 - 105, and 159.6 falls outside
                // it.
                Assert.Equal("95 - 105", ui.Rows(list)[1][2]);
                // A result outside its range is drawn in red.
                Assert.Equal(Color.Red, ui.Do(() => list.Items[1].SubItems[1].ForeColor));
                Assert.False(DS10Constants.GetAnalyzeDataItem().IsJudgementOkAll());
                // The judgement data is static, so the default comes back for later tests.
                DS10Constants.GetAnalyzeDataItem().SetValue(0, "160.0");
            }
        }

        /// <summary>Clicks a cell of the judgement value list, as the user does.</summary>
        public static void ClickCell(Ui ui, int row, int column)
        {
            // Clicks the middle of the cell's bounds and calls the list's private mouse handler
            // with the list as sender.
            SetJudgmentValue_UserControl values = ui.Find<SetJudgmentValue_UserControl>("SetJudgmentValue_UserControl");
            ListView list = ui.List("SetJudgmentValue_UserControl");
            Rectangle cell = ui.Do(() => list.Items[row].SubItems[column].Bounds);
            ui.Do(() => Ui.Call(values, "listView1_MouseClick", list, new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0)));
        }

        public static void TypeInCell(Ui ui, string text, Keys end)
        {
            ListView list = ui.List("SetJudgmentValue_UserControl");
            // Takes the last visible input box, the one the click has just opened.
            TextBox box = ui.Do(() => list.Controls.OfType<ListViewInputBox>().Last(b => b.Visible));
            // The end key, Return here, is sent after the text, so the box takes the typed value.
            ui.Do(() => { box.Text = text; Ui.Call(box, "OnKeyDown", new KeyEventArgs(end)); });
        }

        [Fact]
        public void SetJudgementValues_EditsInPlaceAndKeepsThem()
        {
            using (Ui ui = new Ui())
            {
                Load(ui, Ui.RecordedRun);
                ui.Tab(Resources.TabCtrl_Tab2);
                ClickCell(ui, 0, 1);
                TypeInCell(ui, "170", Keys.Return);
                ClickCell(ui, 0, 2);
                TypeInCell(ui, "3", Keys.Return);
                // Whole numbers come back with one decimal: 170 shows as 170.0 and 3 as 3.0.
                Assert.Equal(new[] { "170.0", "3.0" }, ui.Rows(ui.List("SetJudgmentValue_UserControl"))[0].Skip(1).Take(2).ToArray());
                ui.Tab(Resources.TabCtrl_Tab1);
                // The measurement list follows the new values: 170 ± 3 gives 167 - 173.
                Assert.Equal("167 - 173", ui.Rows(ui.List("MeasureListView_UserControl"))[1][2]);
            }
            // Once the window has closed, the table file holds the edited row.
            Assert.Contains("1,Preheat,170.0,3.0,0,0", File.ReadAllText(Ui.TablePath("Analyze_SetTbl.csv")));
            using (Ui ui = new Ui())
            {
                ui.Tab(Resources.TabCtrl_Tab2);
                // A new start reads the value back from the table.
                Assert.Equal("170.0", ui.Rows(ui.List("SetJudgmentValue_UserControl"))[0][1]);
                ClickCell(ui, 0, 1);
                // Sets the defaults 160 and 5 again, so the table file is as other tests expect.
                TypeInCell(ui, "160", Keys.Return);
                ClickCell(ui, 0, 2);
                TypeInCell(ui, "5", Keys.Return);
            }
        }

        [Fact]
        public void GraphSettings_SetTheMaximaWithinTheirRanges()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(Resources.TabCtrl_Tab2);
                NumericUpDown xMax = ui.Find<NumericUpDown>("numericUpDown_XAxis");
                NumericUpDown yMax = ui.Find<NumericUpDown>("numericUpDown_YAxis");
                // Two up steps from 540 stop at 600, the X maximum. One down step from Y's 350
                // gives 300.
                ui.Do(() => { xMax.Value = 540; xMax.UpButton(); xMax.UpButton(); yMax.DownButton(); });
                Assert.Equal(600, DS10Constants.GetGraphMaxX());
                Assert.Equal(300, DS10Constants.GetGraphMaxY());
                // A down step at 60 stays at the minimum. The last two settings restore the
                // defaults 350 and 300.
                ui.Do(() => { xMax.Value = 60; xMax.DownButton(); yMax.Value = 350; xMax.Value = 300; });
                // The allowed ranges: X from 60 to 600, Y from 50 to 350.
                Assert.Equal(new[] { 60m, 600m, 50m, 350m }, ui.Do(() => new[] { xMax.Minimum, xMax.Maximum, yMax.Minimum, yMax.Maximum }));
            }
        }

        /// <summary>The page the print preview of a button shows, as an image.</summary>
        public static Bitmap PreviewPage(Ui ui, string button)
        {
            // The preview setting makes the click open a preview instead of printing.
            DS10Constants.SetPrintPreview(true);
            ui.Click(button);
            PrintPreviewDialog preview = (PrintPreviewDialog)ui.Wait(f => f is PrintPreviewDialog);
            // Turned off again at once, so a later click of the same button prints.
            DS10Constants.SetPrintPreview(false);
            // Gives the preview time to render its page.
            Thread.Sleep(1000);
            Bitmap page = ui.Do(() =>
            {
                // Reads the private fields of the dialog and its control to reach the rendered
                // page image.
                PrintPreviewControl control = (PrintPreviewControl)Ui.Field(preview, "print_preview");
                System.Drawing.Printing.PreviewPageInfo[] pages = (System.Drawing.Printing.PreviewPageInfo[])Ui.Field(control, "page_infos");
                // Copies the image, so the page survives closing the preview.
                return new Bitmap(pages[0].Image);
            });
            ui.Do(() => preview.Close());
            return page;
        }

        /// <summary>The jobs the printer has finished.</summary>
        public static int PrintedJobs()
        {
            // lpstat with "-W completed -o" lists the finished print jobs, one for each line.
            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("lpstat", "-W completed -o");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            System.Diagnostics.Process lpstat = System.Diagnostics.Process.Start(info);
            string jobs = lpstat.StandardOutput.ReadToEnd();
            lpstat.WaitForExit();
            // Counts the non-empty lines, so a trailing newline adds no job.
            return jobs.Split('\n').Count(l => l.Length > 0);
        }

        /// <summary>How many pixels, of every other row and column, are near the colour.</summary>
        public static int Count(Bitmap image, Color color)
        {
            // Near means the red, green and blue differences add up to under 40. A difference of
            // 10, 10 and 10 counts, since the sum is 30.
            return Count(image, c => Math.Abs(c.R - color.R) + Math.Abs(c.G - color.G) + Math.Abs(c.B - color.B) < 40);
        }

        public static int Count(Bitmap image, Func<Color, bool> match)
        {
            int n = 0;
            // Stepping by two samples a quarter of the pixels, so the counts are about a quarter
            // of the real area.
            for (int x = 0; x < image.Width; x += 2)
            {
                for (int y = 0; y < image.Height; y += 2)
                {
                    if (match(image.GetPixel(x, y)))
                    {
                        n++;
                    }
                }
            }
            return n;
        }

        [Fact]
        public void DataPrint_PrintsTheChartAndTheResults()
        {
            using (Ui ui = new Ui())
            {
                Load(ui, Ui.RecordedRun);
                Bitmap page = PreviewPage(ui, "buDataPrint");
                // The profile chart with its channels is on the page.
                Assert.True(Count(page, Color.DarkSlateGray) > 1000);
                // Strongly green pixels, with G above both R and B by more than 100, stand for a
                // channel line.
                Assert.True(Count(page, c => c.G > c.R + 100 && c.G > c.B + 100) > 10);

                // Without the preview the page goes to the printer.
                int jobs = PrintedJobs();
                ui.Click("buDataPrint");
                ui.PrintDialogOk();
                // Polls every half second for up to 30 seconds until the job shows as finished.
                for (int i = 0; i < 60 && PrintedJobs() == jobs; i++)
                {
                    Thread.Sleep(500);
                }
                Assert.Equal(jobs + 1, PrintedJobs());
            }
        }

        [Fact]
        public void FormPrint_PrintsTheCapturedWindow()
        {
            using (Ui ui = new Ui())
            {
                ui.Click("buFormPrint");
                // Printing the window before any data gives the no-data error.
                Assert.Equal(Resources.ErrorMessage2, ui.Message());

                Load(ui, Ui.RecordedRun);
                Bitmap page = PreviewPage(ui, "buFormPrint");
                // The window's page colour and its graph are in the picture.
                Assert.True(Count(page, DS10Constants.TAB1_COLOR) > 1000);
                Assert.True(Count(page, Color.DarkSlateGray) > 1000);
            }
        }

        [Fact]
        public void SettingsKept_WrittenOnExitAndReadAtTheNextStart()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(Resources.TabCtrl_Tab2);
                // The values are set on the controls, as a user would set them, so the control
                // handlers store them.
                ui.Do(() => { ui.Find<NumericUpDown>("numericUpDown_XAxis").Value = 120; ui.Find<NumericUpDown>("numericUpDown_YAxis").Value = 250; });
                DS10Constants.SetNGDisplay(false);
                DS10Constants.SetPrintPreview(true);
            }
            string ini = File.ReadAllText(Ui.IniPath);
            Assert.Contains("X_MAX=120", ini);
            Assert.Contains("Y_MAX=250", ini);
            // The ini holds NG_DISPLAY=1 after SetNGDisplay(false).
            Assert.Contains("NG_DISPLAY=1", ini);
            Assert.Contains("PREVIEW=1", ini);

            // Changes the static settings before the next start, so the values checked below can
            // only come from the ini.
            DS10Constants.SetGraphMaxX(300);
            DS10Constants.SetPrintPreview(false);
            using (Ui ui = new Ui())
            {
                Assert.Equal(120, DS10Constants.GetGraphMaxX());
                Assert.True(DS10Constants.IsPrintPreview());
                Assert.False(DS10Constants.isNGDisplay());
                ui.Tab(Resources.TabCtrl_Tab2);
                Assert.Equal(250m, ui.Do(() => ui.Find<NumericUpDown>("numericUpDown_YAxis").Value));
                // Restores the default maxima and switches, so later tests start from them.
                ui.Do(() => { ui.Find<NumericUpDown>("numericUpDown_XAxis").Value = 300; ui.Find<NumericUpDown>("numericUpDown_YAxis").Value = 350; });
                DS10Constants.SetNGDisplay(true);
                DS10Constants.SetPrintPreview(false);
            }
        }

        [Fact]
        public void Language_TheIniChoosesTheTexts()
        {
            // Opens and closes a window once, so the ini exists with its LANGUAGE line.
            using (new Ui())
            {
            }
            File.WriteAllText(Ui.IniPath, File.ReadAllText(Ui.IniPath).Replace("LANGUAGE=0", "LANGUAGE=1"));
            try
            {
                using (Ui ui = new Ui())
                {
                    string japanese = Resources.ResourceManager.GetString("Version", new CultureInfo("ja-JP"));
                    // The Japanese and invariant texts differ, so the title check below can tell
                    // which one was chosen.
                    Assert.NotEqual(Resources.ResourceManager.GetString("Version", CultureInfo.InvariantCulture), japanese);
                    Assert.Equal(japanese, ui.Do(() => ui.Form.Text));
                    Assert.Equal(Resources.ResourceManager.GetString("CtrlPanel_Button1", new CultureInfo("ja-JP")), ui.Find<Button>("DataReceptionBt", ui.Find<CtrlPanel_UserControl>("CtrlPanel_UserControl")).Text);
                }
            }
            finally
            {
                // The language, the thread's UI culture and the ini line are all reset, even when
                // an assertion fails.
                DS10Constants.OS_LANG = 0;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                File.WriteAllText(Ui.IniPath, File.ReadAllText(Ui.IniPath).Replace("LANGUAGE=1", "LANGUAGE=0"));
            }
        }

        [Fact]
        public void TabsAndResize_ShowOnePageAndFollowTheWindow()
        {
            using (Ui ui = new Ui())
            {
                Tab1_Form tab1 = ui.Find<Tab1_Form>("Tab1_Form");
                Tab2_Form tab2 = ui.Find<Tab2_Form>("Tab2_Form");
                ui.Tab(Resources.TabCtrl_Tab2);
                // Only the chosen page is visible.
                Assert.Equal(new[] { false, true }, ui.Do(() => new[] { tab1.Visible, tab2.Visible }));
                // The settings page holds one judgement list (the values) and the graph settings.
                Assert.Equal(new[] { "SetJudgmentValue_UserControl", "GraphSettings_UserControl" }, ui.Do(() => tab2.Controls.Cast<Control>().Select(c => c.Name).ToArray()));
                ui.Tab(Resources.TabCtrl_Tab1);
                Assert.Equal(new[] { true, false }, ui.Do(() => new[] { tab1.Visible, tab2.Visible }));

                // Resizes the window. The short sleep lets the layout follow before the sizes are
                // read.
                ui.Do(() => { ui.Form.Size = new Size(1200, 800); });
                Thread.Sleep(500);
                // Both tab pages fill the client area of the window.
                Assert.Equal(ui.Do(() => ui.Form.ClientSize), ui.Do(() => tab1.Size));
                Assert.Equal(ui.Do(() => ui.Form.ClientSize), ui.Do(() => tab2.Size));
                Graph_UserControl graph = ui.Find<Graph_UserControl>("Graph_UserControl");
                MeasureListView_UserControl list = ui.Find<MeasureListView_UserControl>("MeasureListView_UserControl");
                // The graph takes the client width that the measurement list leaves.
                Assert.Equal(ui.Do(() => ui.Form.ClientSize.Width - list.Width), ui.Do(() => graph.Width));
            }
        }
    }
}
