/*
 * Keeps vehicle entries in one lock-guarded list and counts the images they carry against a cap.
 * Add places each entry newest first by creation time, while Insert and the indexer setter use the
 * given position instead. Entries carrying images are also tracked in a second list in the order
 * they were added. When an Add would push the count over MaxImagesStored, the images of the
 * earliest tracked entries are overwritten with nulls. RemoveObsolete drops old entries, and
 * GetYoungest reads the leading, newer ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almero.Utils.Time;

namespace Almero.DSRC.NCore.Communication.Models
{
    public class VehicleList : IList<Vehicle>
    {
        private readonly List<Vehicle> list = new List<Vehicle>();

        private readonly object mutex = new object();

        private readonly List<Vehicle> list_with_images = new List<Vehicle>();

        public int MaxImagesStored { get; set; }
        /// <summary>
        /// Only int.MaxValue turns the cap off. The default constructor sets it to 0, which still
        /// counts as limited.
        /// </summary>
        public bool IsLimited { get { return (this.MaxImagesStored != int.MaxValue); } }

        public int ImagesStored { get; private set; }

        public VehicleList(int maxImagesStored)
        {
            MaxImagesStored = maxImagesStored;
        }

        public VehicleList() : this(0) {}

        public Vehicle this[int index] {
            get { lock (this.mutex) { return list[index]; } }
            set { lock (this.mutex) { this.Set(value, index); } }
        }

        public int Count { get { lock (this.mutex) { return list.Count; } } }

        public bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Removes the images from an entry in the image list.
        /// </summary>
        /// <param name="entry"></param>
        /// <returns>Number of images removed</returns>
        private int RemoveImages(Vehicle entry)
        {
            // Only entries that are still tracked are touched, so an entry's images are stripped
            // and subtracted at most once.
            bool containsEntry = this.list_with_images.Remove(entry);
            int imagesRemovedCount = 0;

            if (containsEntry)
            {
                imagesRemovedCount = entry.NumberOfImages;
                this.ImagesStored -= imagesRemovedCount;
                // This changes the shared Vehicle object itself, so every holder sees nulls. The
                // new list is sized by the old list's Capacity. Afterwards NumberOfImages is 0
                // while HasImages stays true.
                entry.Images = Enumerable.Repeat((byte[])null, entry.Images.Capacity).ToList();
            }

            return imagesRemovedCount;
        }

        private void RemoveImages(int numberOfImagesToRemove)
        {
            // Strips whole entries, oldest tracked first, until enough images are gone, so it can
            // remove more than asked. Needing 1 when the first entry holds 3 removes all 3.
            while (this.list_with_images.Count > 0)
            {
                numberOfImagesToRemove -= RemoveImages(this.list_with_images.First());

                if (numberOfImagesToRemove <= 0) { break; }
            }
        }

        private void AddSorted(Vehicle item)
        {
            //the list is kept newest first: insert before the first older entry
            int sortedIndex = this.list.FindIndex(a => !item.IsObsolete(a.CreationTime));

            // The index is that of the first entry older than the item. Equal times are skipped,
            // so adding 20 to [30, 20, 10] gives index 2, after the existing 20.
            if(-1 != sortedIndex)
            {
                this.list.Insert(sortedIndex, item);
            }
            else
            {
                //no older entry, append at the end.
                this.list.Add(item);
            }

            if (item.HasImages && item.NumberOfImages > 0)
            {
                // Eviction runs before the item is tracked, so this Add never strips the item's
                // own images. The count can still exceed the cap if the item alone holds more.
                // With a cap of 0, only the latest added entry keeps its images.
                int estimatedNumOfImages = this.ImagesStored + item.NumberOfImages;

                if (this.IsLimited)
                {
                    if (estimatedNumOfImages > this.MaxImagesStored)
                    {
                        this.RemoveImages(estimatedNumOfImages - this.MaxImagesStored);
                    }
                }

                this.list_with_images.Add(item);
                this.ImagesStored += item.NumberOfImages;
            }
        }

        /// <summary>
        /// Writes a given entry to the given index 
        /// and removes the images of the entry previously at that index.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="index"></param>
        private void Set(Vehicle value, int index)
        {
            Vehicle entryToReplace = this.list[index];
            this.list[index] = value;

            // If the replaced entry was tracked, its own image list is overwritten with nulls.
            if (entryToReplace.HasImages)
            {
                RemoveImages(entryToReplace);
            }

            // Unlike Add, this neither checks the cap nor keeps the newest-first order.
            if (value.HasImages)
            {
                this.list_with_images.Add(value);
                this.ImagesStored += value.NumberOfImages;
            }
        }

        public void Add(Vehicle item)
        {
            lock (this.mutex)
            {
                AddSorted(item);
            }
        }

        public void Clear()
        {
            lock (this.mutex)
            {
                this.list.Clear();
                this.list_with_images.Clear();
                this.ImagesStored = 0;
            }
        }

        public bool Contains(Vehicle item)
        {
            lock (this.mutex) { return this.list.Contains(item); }
        }

        public void CopyTo(Vehicle[] array, int arrayIndex)
        {
            lock (this.mutex) { this.list.CopyTo(array, arrayIndex); }
        }

        public IEnumerator<Vehicle> GetEnumerator()
        {
            // Enumerates a copy taken under the lock, so later changes neither show up in nor
            // break a running enumeration.
            lock (this.mutex) { return this.list.ToList().GetEnumerator(); }
        }

        public int IndexOf(Vehicle item)
        {
            lock (this.mutex) { return this.list.IndexOf(item); }
        }

        public void Insert(int index, Vehicle item)
        {
            lock (this.mutex)
            {
                // No sorting and no cap check here; only Add keeps the order and the limit.
                this.list.Insert(index, item);

                if (item.HasImages)
                {
                    this.list_with_images.Add(item);
                    this.ImagesStored += item.NumberOfImages;
                }
            }
        }

        public bool Remove(Vehicle item)
        {
            lock (this.mutex)
            {
                bool removed = this.list.Remove(item);

                // The removed vehicle keeps its images, unlike in Set. An entry whose images were
                // already nulled subtracts 0.
                if (removed && item.HasImages)
                {
                    this.ImagesStored -= item.NumberOfImages;
                    this.list_with_images.Remove(item);
                }

                return removed;
            }
        }

        public void RemoveAt(int index)
        {
            lock (this.mutex)
            {
                Vehicle entry = this.list[index];
                this.list.RemoveAt(index);

                if (entry.HasImages)
                {
                    this.ImagesStored -= entry.NumberOfImages;
                    this.list_with_images.Remove(entry);
                }
            }
        }



        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

        public int RemoveObsolete(UnixTime ut)
        {
            lock (this.mutex)
            {
                // Entries are collected first because a List can't be changed while Where is still
                // enumerating it.
                List<Vehicle> obsoleteEntries = this.list.Where(entry => entry.IsObsolete(ut)).ToList();
                
                foreach (Vehicle entry in obsoleteEntries)
                {
                    if (entry.HasImages)
                    {
                        this.ImagesStored -= entry.NumberOfImages;
                        this.list_with_images.Remove(entry);
                    }

                    this.list.Remove(entry);
                }

                return obsoleteEntries.Count;
            }
        }
    }

    public static class VehicleListExtension
    {
        //get the leading entries that were created later than "unixtime",
        //  - the selection is reversed, so the oldest of them comes first.
        //  - if limit is > 0 the enumeration is limited to at most "limit" items.
        private static IEnumerable<Vehicle> SelectYoungest(this IList<Vehicle> vehicleList, UnixTime unixtime, int limit)
        {
            // TakeWhile stops at the first entry created at or before unixtime, relying on the
            // newest-first order that Add keeps. With times [50, 40, 30, 20] and unixtime 25 it
            // takes 50, 40, 30, reverses them to 30, 40, 50, and a limit of 2 yields 30, 40.
            IEnumerable<Vehicle> result = vehicleList.TakeWhile(vehicle => !(vehicle.IsObsolete(unixtime))).Reverse();

            if (limit > 0)
            {
                result = result.Take(limit);
            }

            return result;
        }

        public static IList<Vehicle> GetYoungest(this IList<Vehicle> vehicleList, UnixTime unixtime)
        {
            // A limit of 0 means no limit. ToList runs the query at once, so the result is a
            // separate list.
            return SelectYoungest(vehicleList, unixtime, 0).ToList();
        }

        public static IList<Vehicle> GetYoungest(this IList<Vehicle> vehicleList, UnixTime unixtime, int limit)
        {
            return SelectYoungest(vehicleList, unixtime, limit).ToList();
        }
    }
}
