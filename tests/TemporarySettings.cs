using System;
using System.IO;

namespace Talrelor.ACQUITY.Tests
{
    /// <summary>
    /// A settings folder of one test's own (where the simulated column manager keeps its memory):
    /// a new temporary folder, deleted with all that the test left there on Dispose.
    /// </summary>
    internal sealed class TemporarySettings : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public TemporarySettings()
        {
            AcquitySettings.SettingsFilePath = Path.Combine(folder, "AcquitySettings.xml");
        }

        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }
    }
}
