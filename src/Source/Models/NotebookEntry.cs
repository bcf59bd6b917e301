/*
 * Models one fill-up record and the notebook list that holds them; entries are identified by Id
 * and found by it when opened for editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuataRel.GasMileage.Models
{
    public class NotebookEntry
    {
        public Guid Id { get; set; }
        public DateTime Date { get; set; }
        public double Mileage { get; set; }
        public double Gallons { get; set; }
        public double Price { get; set; }

        public double MilesPerGallon
        {
            // Computed on each read: 300 miles over 12 gallons gives 25. Zero Gallons gives
            // infinity, or NaN when Mileage is also zero.
            get { return Mileage/Gallons; }
        }

        public bool PriceRecorded
        {
            // A zero price is taken to mean no price was entered.
            get { return Price != 0; }
        }
    }

    public class Notebook : List<NotebookEntry>
    {
        public NotebookEntry FindById(Guid guid)
        {
            // Returns the first match, or null when no entry has that Id.
            return this.Where(x => x.Id == guid).FirstOrDefault();
        }
    }
}
