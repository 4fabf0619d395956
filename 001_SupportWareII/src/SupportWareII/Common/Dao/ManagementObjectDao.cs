/*
 * Looks up management objects through System.Management, either with a WQL query in a scope or by
 * listing all instances of a class path. Both lookups hand their collection to
 * GetManagementObjects, which copies it into a List and disposes the collection. The filtered
 * overload applies its predicate over that list.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Linq;

namespace SupportWareII.Common.Dao
{
    public class ManagementObjectDao
    {
        public IEnumerable<ManagementObject> Get(string scope, string queryString)
        {
            // The searcher is disposed when Get returns, which is fine because the result is
            // already a finished list.
            using (var oSearcher = new ManagementObjectSearcher(scope, queryString))
                return GetManagementObjects(oSearcher.Get());
        }
        public IEnumerable<ManagementObject> Get(string scope, string queryString, Func<ManagementObject, bool> filter)
        {
            // Where is lazy, so the filter runs again each time the returned sequence is
            // enumerated.
            return Get(scope, queryString).Where(o => filter(o));
        }
        /// <summary>
        /// path names a management class; every instance of it is returned.
        /// </summary>
        public IEnumerable<ManagementObject> Get(string path)
        {
            using (var oClass = new ManagementClass(path))
                return GetManagementObjects(oClass.GetInstances());
        }
        private IEnumerable<ManagementObject> GetManagementObjects(ManagementObjectCollection managementObjectCollection)
        {
            // The collection is disposed here, so callers never hold it, only the copied objects.
            using (managementObjectCollection)
            {
                // Returns a new empty list rather than null when nothing matched.
                if (managementObjectCollection.Count == 0) return new List<ManagementObject>();
                // ToList copies the objects before the using block disposes the collection;
                // returning the Cast sequence unbuffered would enumerate a disposed collection.
                return managementObjectCollection.Cast<ManagementObject>().ToList();
            }
        }
    }
}
