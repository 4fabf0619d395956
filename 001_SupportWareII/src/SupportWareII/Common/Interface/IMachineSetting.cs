/*
 * Holds a device's text-creation and certificate settings, saved to and loaded from a folder, and
 * cloneable.
 */
using System;

namespace SupportWareII.Common.Interface
{
    public interface IMachineSetting
    {
        IMakeTextSetting MakeTextSetting { get; set; }
        ICertificateSetting CertificateSetting { get; set; }

        void Save(String sSaveFolder);
        void Load(string sSaveFolder);

        IMachineSetting Clone();
    }
}
