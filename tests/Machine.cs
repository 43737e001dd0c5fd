using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvator.WizTeach.Licensing;
using Xunit;
using Trace = Lorvator.WizTeach.Logging.Trace;

namespace Lorvator.WizTeach.Tests
{
    /// <summary>
    /// Keeps the files that the program writes on this machine (its logs, settings, recorded data and tray
    /// commands) while the tests run, and puts them back as they were
    /// </summary>
    public class Machine : IDisposable
    {
        private readonly string[] paths =
        {
            Trace.LogFolder,
            Licence.SettingsFile,
            RecordingTests.storeFile,
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lorvator", "LorvatorCommand.tray")
        };
        private readonly Dictionary<string, byte[]> kept;

        public Machine()
        {
            kept = Files().ToDictionary(f => f, File.ReadAllBytes);
        }

        private string[] Files()
        {
            return paths.SelectMany(p => Directory.Exists(p) ? Directory.GetFiles(p) : File.Exists(p) ? new[] { p } : new string[0]).ToArray();
        }

        public void Dispose()
        {
            foreach (string file in Files().Where(f => !kept.ContainsKey(f)))
            {
                File.Delete(file);
            }
            foreach (KeyValuePair<string, byte[]> file in kept)
            {
                File.WriteAllBytes(file.Key, file.Value);
            }
        }
    }

    [CollectionDefinition("Machine")]
    public class MachineCollection : ICollectionFixture<Machine>
    {
    }
}
