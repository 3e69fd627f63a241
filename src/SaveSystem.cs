using System;
using System.IO;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Reads and writes whole save files in a per-user folder under the local application data.
    /// </summary>
    class SaveSystem
    {
        private string m_folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

        /// <summary>
        /// Returns false when the file could not be written.
        /// </summary>
        public bool saveToFile(string filename, SaveSystemBuffer buffer)
        {
            try
            {
                Directory.CreateDirectory(m_folder);
                File.WriteAllBytes(Path.Combine(m_folder, filename), buffer.toMemoryStream().ToArray());
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null when the file is absent or unreadable.
        /// </summary>
        public SaveSystemBuffer loadFile(string filename)
        {
            try
            {
                return new SaveSystemBuffer(new MemoryStream(File.ReadAllBytes(Path.Combine(m_folder, filename))));
            }
            catch
            {
                return null;
            }
        }
    }
}
