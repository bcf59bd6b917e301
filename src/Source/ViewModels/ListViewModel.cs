/*
 * Supplies the list pivot with the notebook's entries, newest date first.
 */
using System.Collections.Generic;
using System.Linq;
using QuataRel.GasMileage.Models;

namespace QuataRel.GasMileage.ViewModels
{
    public class ListViewModel : ViewModel
    {
        public Notebook Entries { get; set; }

        public ListViewModel()
        {
            Entries = new Notebook();
        }

        public void Load()
        {
            var entries = from x in CurrentApp.UserNotebook
                          orderby x.Date descending
                          select x;

            // AddRange appends without clearing, so each Load adds another copy; MainPage builds a
            // new view model before each call.
            Entries.AddRange(entries);
        }
    }
}
