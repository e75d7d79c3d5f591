using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DS10.Tests
{
    /// <summary>
    /// The recorder stand-in (stubs/recorder) serving a run on ./COM(port), for the program's
    /// manual port mode.
    /// </summary>
    public sealed class Recorder : IDisposable
    {
        private Process mProcess;

        public Recorder(string runFile, int port, string option = "")
        {
            string script = Path.Combine(Ui.Repo, "stubs", "recorder", "recorder.py");
            ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("-u \"{0}\" \"{1}\" --link COM{2} {3}", script, runFile, port, option));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            mProcess = Process.Start(info);
            Assert.StartsWith("serving", mProcess.StandardOutput.ReadLine());
            DS10Constants.CommPortManualIs(true);
            DS10Constants.SetCommNum(port);
        }

        /// <summary>The recorder stops answering, as one switched off in mid-transfer.</summary>
        public void Pause()
        {
            Process.Start("kill", "-STOP " + mProcess.Id).WaitForExit();
        }

        public void Dispose()
        {
            // TERM lets the stand-in remove its link; CONT first wakes a paused one.
            Process.Start("kill", "-CONT " + mProcess.Id).WaitForExit();
            Process.Start("kill", mProcess.Id.ToString()).WaitForExit();
            mProcess.WaitForExit(5000);
        }
    }
}
