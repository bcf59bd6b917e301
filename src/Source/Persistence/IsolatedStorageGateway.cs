/*
 * Reads and writes the notebook as XML in the application's isolated storage. The file is not
 * fixed per instance: each call looks up App.CurrentVehicleDataFile at that moment, so the same
 * gateway reads or writes whichever vehicle is current. App.SetCurrentVehicle therefore saves
 * before changing the file and loads after.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Xml.Serialization;
using QuataRel.GasMileage.Models;

namespace QuataRel.GasMileage.Persistence
{
    public class IsolatedStorageGateway
    {
        /// <summary>
        /// App starts with the first file and toggles between these two.
        /// </summary>
        public const string Vehicle1StorageFile = "data.txt";
        public const string Vehicle2StorageFile = "data_2.txt";

        readonly XmlSerializer _serializer;

        private static App CurrentApp
        {
            get { return (App) Application.Current; }
        }

        public IsolatedStorageGateway()
        {
            _serializer = new XmlSerializer(typeof (Notebook));
        }

        public Notebook LoadNotebook()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (var storage = GetStorageStreamForReading(store))
                {
                    using (var reader = new StreamReader(storage))
                    {
                        // OpenOrCreate leaves a new, empty file on first run; that empty stream
                        // yields a new Notebook instead of a deserialization error.
                        if (reader.EndOfStream)
                            return new Notebook();

                        return (Notebook) _serializer.Deserialize(reader);
                    }
                }
            }
        }

        public void Save(Notebook notebook)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (var storage = GetStorageStreamForWriting(store))
                {
                    _serializer.Serialize(storage, notebook);
                }
            }
        }

        private static IsolatedStorageFileStream GetStorageStreamForWriting(IsolatedStorageFile store)
        {
            // FileMode.Create truncates an existing file, so each save replaces the whole
            // notebook.
            return new IsolatedStorageFileStream(CurrentApp.CurrentVehicleDataFile, FileMode.Create, FileAccess.Write, store);
        }

        private static IsolatedStorageFileStream GetStorageStreamForReading(IsolatedStorageFile store)
        {
            return new IsolatedStorageFileStream(CurrentApp.CurrentVehicleDataFile, FileMode.OpenOrCreate, FileAccess.Read, store);
        }
    }
}
