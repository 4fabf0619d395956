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
            return GetManagementObjects(new ManagementObjectSearcher(scope, queryString).Get());
        }
        public IEnumerable<ManagementObject> Get(string scope, string queryString, Func<ManagementObject, bool> filter)
        {
            return Get(scope, queryString).Where(o => filter(o));
        }
        public IEnumerable<ManagementObject> Get(string path)
        {
            return GetManagementObjects(new ManagementClass(path).GetInstances());
        }
        private IEnumerable<ManagementObject> GetManagementObjects(ManagementObjectCollection managementObjectCollection)
        {
            if (managementObjectCollection.Count == 0) return new List<ManagementObject>();
            return managementObjectCollection.Cast<ManagementObject>();
        }
    }
}
