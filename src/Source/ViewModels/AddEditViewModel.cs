/*
 * Holds the entry shown on the add/edit pivot: either a new entry dated today or an existing one
 * taken from the app's notebook by Id.
 */
using System;
using QuataRel.GasMileage.Models;

namespace QuataRel.GasMileage.ViewModels
{
    public class AddEditViewModel : ViewModel
    {
        public AddEditViewModel()
        {
            Entry = new NotebookEntry
                        {
                            Date = DateTime.Now.Date
                        };
        }

        public NotebookEntry Entry { get; set; }

        public void Save()
        {
            // An entry with an Id is the same object the notebook holds, so bound edits already
            // changed it in place and nothing is added.
            if (Entry.Id != Guid.Empty)
                return;

            Entry.Id = Guid.NewGuid();
            CurrentApp.UserNotebook.Add(Entry);
        }

        public void Delete()
        {
            // Removal matches this exact object, so for an unsaved entry nothing is removed.
            CurrentApp.UserNotebook.Remove(Entry);
        }

        public void LoadById(Guid guid)
        {
            // Null when no entry has this Id; the setter raises nothing, so bindings are told
            // below.
            Entry = CurrentApp.UserNotebook.FindById(guid);
            NotifyPropertyChanged("Entry");
        }
    }
}
