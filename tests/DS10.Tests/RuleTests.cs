/*
 * Checks the program's rules by driving its window the way a user would. Each test opens a fresh
 * `Ui` window, clicks buttons, tabs and list cells, and then reads back the list view rows, the
 * message box texts and `AnalyzeDataItem` judgements. Settings changed through `DS10Constants`
 * live outside what `Ui` resets, so the tests put them back before they end. The reception test
 * gets its data from the `Recorder` process on a COM port.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DS10.Properties;
using Xunit;

namespace DS10.Tests
{
    /// <summary>
    /// The rules, branches and error paths the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void Reception_NoAnswerAndTheShortSummaryLayout()
        {
            using (Ui ui = new Ui())
            {
                // Manual mode with nothing on the port.
                DS10Constants.CommPortManualIs(true);
                // No recorder serves port 9, so the reception fails with two boxes in a fixed
                // order: ErrorMessage5, then COMM_DS10_MSG2.
                DS10Constants.SetCommNum(9);
                ui.Click("DataReceptionBt");
                Assert.Equal(Resources.ErrorMessage5, ui.Message());
                Assert.Equal(Resources.COMM_DS10_MSG2, ui.Message());

                // `Recorder` switches the port to 7 and serves the recorded run; "--short" makes
                // it send the short summary layout, which fills column 1 with seven rows.
                using (new Recorder(Ui.RecordedRun, 7, "--short"))
                {
                    JobTests.Receive(ui);
                }
                string[][] rows = ui.Rows(ui.List("MeasureListView_UserControl"));
                Assert.Equal(new[] { "0:34.50", "160.0", "233.0", "234.0", "2.0", "2.1", "4.0" }, rows.Select(r => r[1]).ToArray());
            }
            // Manual port mode is not reset by `Ui`, so it is switched back after the window
            // closes; otherwise later tests would keep using the manual port.
            DS10Constants.CommPortManualIs(false);
        }

        [Fact]
        public void JudgementInput_EscapeKeepsTheValueAndEmptyIsZero()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(Resources.TabCtrl_Tab2);
                JobTests.ClickCell(ui, 1, 1);
                // Escape discards "999" and leaves the cell at 230.0; an empty entry confirmed
                // with Return becomes 0.0.
                JobTests.TypeInCell(ui, "999", Keys.Escape);
                JobTests.ClickCell(ui, 1, 2);
                JobTests.TypeInCell(ui, "", Keys.Return);
                Assert.Equal(new[] { "230.0", "0.0" }, ui.Rows(ui.List("SetJudgmentValue_UserControl"))[1].Skip(1).Take(2).ToArray());

                // Losing the focus ends the input once, with the typed text.
                JobTests.ClickCell(ui, 1, 2);
                ListView list = ui.List("SetJudgmentValue_UserControl");
                TextBox box = ui.Do(() => list.Controls.OfType<ListViewInputBox>().Last(b => b.Visible));
                // A second `OnLostFocus` must not end the input again; the cell still shows the
                // typed 5 as "5.0".
                ui.Do(() => { box.Text = "5"; Ui.Call(box, "OnLostFocus", EventArgs.Empty); Ui.Call(box, "OnLostFocus", EventArgs.Empty); });
                Assert.Equal("5.0", ui.Rows(list)[1][2]);
            }
        }

        [Fact]
        public void Judgement_RangeTypesBoundsAndNgDisplay()
        {
            using (Ui ui = new Ui())
            {
                JobTests.Load(ui, Ui.RecordedRun);
                AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
                // ± includes both ends.
                Assert.True(item.IsJudgement(0, "155.0") && item.IsJudgement(0, "165.0"));
                // With the centre 160.0 and range 5.0, the bounds are 155.0 and 165.0, so 165.1 is
                // just outside.
                Assert.False(item.IsJudgement(0, "165.1"));

                // The range type combo: a maximum resets the range and judges from above.
                ui.Tab(Resources.TabCtrl_Tab2);
                ListView values = ui.List("SetJudgmentValue_UserControl");
                JobTests.ClickCell(ui, 0, 3);
                ComboBox combo = ui.Do(() => values.Controls.OfType<ListViewInputComboBox>().Last(b => b.Visible));
                // Choosing maximum sets row 0's range to 0.0, so 160.0 itself becomes the upper
                // bound.
                ui.Do(() => combo.SelectedIndex = DS10Constants.RANGE_TYPE_MAX);
                Assert.Equal(new[] { "160.0", "0.0", Resources.RANGE_TYPE_MAX_STR }, ui.Rows(values)[0].Skip(1).ToArray());
                // Escape keeps the row's type.
                JobTests.ClickCell(ui, 0, 3);
                combo = ui.Do(() => values.Controls.OfType<ListViewInputComboBox>().Last(b => b.Visible));
                ui.Do(() => Ui.Call(combo, "OnKeyDown", new KeyEventArgs(Keys.Escape)));
                Assert.Equal(Resources.RANGE_TYPE_MAX_STR, ui.Rows(values)[0][3]);
                // The combo starts at the row's type, so leaving it keeps that type.
                JobTests.ClickCell(ui, 0, 3);
                combo = ui.Do(() => values.Controls.OfType<ListViewInputComboBox>().Last(b => b.Visible));
                ui.Do(() => Ui.Call(combo, "OnLostFocus", EventArgs.Empty));
                Assert.Equal(Resources.RANGE_TYPE_MAX_STR, ui.Rows(values)[0][3]);
                Assert.True(item.IsJudgement(0, "160.0"));
                Assert.False(item.IsJudgement(0, "160.1"));
                // Type "2" is shown as RANGE_TYPE_MIN_STR + "160", so it judges from below, and
                // 159.9 fails.
                item.SetRangeType(0, "2");
                Assert.False(item.IsJudgement(0, "159.9"));

                // NG shows red only with NG display on.
                DS10Constants.SetNGDisplay(false);
                ui.Tab(Resources.TabCtrl_Tab1);
                ListView list = ui.List("MeasureListView_UserControl");
                Assert.Equal(Resources.RANGE_TYPE_MIN_STR + "160", ui.Rows(list)[1][2]);
                Assert.NotEqual(Color.Red, ui.Do(() => list.Items[1].SubItems[1].ForeColor));
                // A value is NG, so not all values are OK, yet with NG display off the cell is not
                // painted red.
                Assert.False(item.IsJudgementOkAll());
                DS10Constants.SetNGDisplay(true);
                // NG display, and row 0's ± type with range 5.0, are put back as the test found
                // them.
                item.SetRangeType(0, "0");
                item.SetRange(0, "5.0");
            }
        }

        [Fact]
        public void DataFile_DecimalPointOffAndSaveBeforeLoading()
        {
            // The file is deleted first so that the comparison at the end can pass only on what
            // this test saves.
            string first = JobTests.Temp("first.txt");
            File.Delete(first);
            using (Ui ui = new Ui())
            {
                // Decimal point display is off only while loading, which fixes the shown values
                // without decimals.
                DS10Constants.SetDecimalPoint(false);
                JobTests.Load(ui, Ui.RecordedRun);
                DS10Constants.SetDecimalPoint(true);
                Assert.Equal(new[] { "160", "233", "234" }, ui.Rows(ui.List("MeasureListView_UserControl")).Skip(1).Take(3).Select(r => r[1]).ToArray());

                // Yes saves the shown data before the next file is opened.
                ui.Click("DataLoad");
                ui.Message(DialogResult.Yes);
                ui.FileDialog(first);
                Assert.Equal(Resources.FileIO_Msg4, ui.Message());
                ui.FileDialog(Ui.RecordedRun);
            }
            // The saved file must hold the same rows as the run it was loaded from.
            Assert.Equal(JobTests.RunRows(Ui.RecordedRun), JobTests.RunRows(first));
        }

        [Fact]
        public void DataPrint_WithoutDataSaysSo()
        {
            using (Ui ui = new Ui())
            {
                // A fresh window has no data, so printing stops with ErrorMessage2.
                ui.Click("buDataPrint");
                Assert.Equal(Resources.ErrorMessage2, ui.Message());
            }
        }
    }
}
